// The host's scenes, built in code in place of Unity's scene files: the objects, names, tags,
// prefabs, assets and Inspector wiring that the game's scripts look up or are given.
using System;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine's scene load, after the old scene is cleared. It sets the fields
/// and listeners that the Inspector would set, and scripts are woken only after the builder
/// returns.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first load, because LoadScene logs an error and loads nothing for a name
    /// not registered here. The three empty builders let their buttons work and leave an empty
    /// scene.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["BikeSelection"] = BikeSelection;
        Engine.Scenes["Bike"] = Bike;
        // Their content is not in src/.
        foreach (var name in new[] { "LevelSelection", "credits", "Help" }) Engine.Scenes[name] = () => { };
    }

    static void MainMenu()
    {
        var ui = Script<UIManager>("UIManager");
        ui.buttonSound = Clip("ButtonSound");
        ui.CoinSound = Clip("CoinSound");
        ui.PlayerScoreText = Label("PlayerScore", "0");
        ui.pathWay = Obj("Showcase");
        ui.Show_Images = new GameObject[5];
        // Each image is taken out of the scene as a prefab, so only copies that a script makes
        // appear.
        for (int i = 0; i < ui.Show_Images.Length; i++) ui.Show_Images[i] = Engine.Prefab(Obj("BikeImage" + (i + 1)));
        // Three slots, at x -10, 0 and 10.
        for (int i = 0; i < 3; i++) ui.Images_Position.Add(Obj("ImagePosition" + i, new Vector3(10 * i - 10, 0, 0)));
        Label("Loading", "Loading...");
        Obj("ADB").AddComponent<AdmobBanner>();
        Script<MusicManager>("MusicManager").RainMusic = Clip("BackgroundMusic");
        var sound = Script<SoundUI>("SoundUI");
        sound.buttonSound = ui.buttonSound;
        Button("SoundOn", sound.SoundOn);
        Button("SoundOff", sound.SoundOff);
        var share = Script<ShareApp>("ShareApp");
        share.buttonSound = ui.buttonSound;
        Button("Share", share.shareText);
        Button("Play", ui.PlayGame);
        Button("SelectBike", ui.SelectBike);
        Button("LevelSelection", ui.LevelSelection);
        Button("MainMenu", ui.MainMenu);
        Button("Reset", ui.Reset);
        Button("Credits", ui.Credits);
        Button("Help", ui.Helps);
        Button("MoreGames", ui.MoreGames);
        Button("RateIt", ui.RateIT);
        // The Blink object holds BlinkText, while the text it works on is the separate TAP TO PLAY
        // label.
        Label("Blink", "").gameObject.AddComponent<BlinkText>().textToFlash = Label("TapToPlay", "TAP TO PLAY");
        Obj("Coin").AddComponent<CoinRotateUI>();
    }

    static void BikeSelection()
    {
        var ui = Script<UIScript>("UIScript");
        ui.buttonSound = Clip("ButtonSound");
        ui.coinAddSound = Clip("CoinAddSound");
        Label("Score", "0").gameObject.AddComponent<displayScore>();
        ui.bikeTexture = Obj("Bike1Texture");
        ui.playerTexture = Obj("PlayerTexture");
        for (int i = 0; i < 3; i++)
        {
            // Makes a copy on each pass; otherwise the lambdas would all share the loop variable
            // and see 3 once the loop ends.
            int index = i;
            // The skin buttons sit under the texture objects, so they follow those objects' active
            // state.
            Button("BikeSkin" + (i + 1), () => ui.changeMaterial(index), ui.bikeTexture);
            Button("RiderSkin" + (i + 1), () => ui.change_Player_Material(index), ui.playerTexture);
            // Slots at x -20, 0 and 20, one per bike.
            ui.BikePos.Add(Obj("BikePos" + i, new Vector3(20 * i - 20, 0, 0)));
            var bike = Obj("Bike" + (i + 1));
            ui.BikeList.Add(bike);
            // Model and rider are children of the bike, named for example Bike1Model and
            // Bike1Rider. The rider goes into both BikePlayer and BikePlayerAnimate.
            var model = Obj(bike.name + "Model", parent: bike);
            model.AddComponent<Renderer>();
            ui.BikeModel.Add(model);
            var rider = Obj(bike.name + "Rider", parent: bike);
            rider.AddComponent<Renderer>();
            rider.AddComponent<Animation>();
            var animate = rider.AddComponent<BikeSelectionAnimation>();
            animate.StandAnimation = new AnimationClip { name = "Stand" };
            animate.StartAnimation = new AnimationClip { name = "Start" };
            animate.AccelAnimation = new AnimationClip { name = "Accel" };
            ui.BikePlayer.Add(rider);
            ui.BikePlayerAnimate.Add(rider);
        }
        // Lock2 and Lock3 are bare named objects with nothing attached.
        Obj("Lock2");
        Obj("Lock3");
        // The labels start with the prices 5000 and 7500.
        ui.BikePriceText = Label("Bike2Price", "5000");
        ui.BikePriceText2 = Label("Bike3Price", "7500");
        ui.SelectedText = Label("Selected", "");
        Label("CoinInSufficient", "Not enough coins");
        Button("Next", ui.NextBike);
        Button("Previous", ui.PrevBike);
        Button("Unlock", ui.buyBike);
        Button("BikeSelect", ui.selectBike);
        Button("Play", ui.PlayGame);
        Button("MainMenu", ui.MainMenu);
        Button("LevelSelection", ui.LevelSelection);
        Button("SelectBike", () => ui.SelectBike(0));
        Button("Coin", ui.Coin);
    }

    // Path's route recycles before the rider meets Path's first Obstacle (at z 539 or later); the
    // Obstacle prefab stands high, so the rider passes under the copies that ObjectPathCS1 places.
    static void Bike()
    {
        Obj("TimerCountDown").AddComponent<TimerCountDown>();
        Obj("DistanceScript", tag: "DistanceScript").AddComponent<Distance>();
        Obj("ScoreScript", tag: "ScoreScript").AddComponent<ScoreManager>();
        Obj("PathWay", tag: "PathWay");
        Obj("CoinsPath");

        // Each prefab is built once and shared by the route and all three riders, which are given
        // the originals rather than copies.
        var road = Piece("Road");
        var roadside = Piece("Roadside");
        var obstacle = Obstacle("Obstacle", "Obstacle");
        var block = Obstacle("Block", "Block");
        var magnet = Engine.Prefab(Obj("Magnet", tag: "Magnet"));
        var coin = Obj("Coin", tag: "Coin");
        var star = coin.AddComponent<StarCollect>();
        var coinAudio = Obj("CoinAudio");
        var coinSound = coinAudio.AddComponent<AudioSource>();
        coinSound.clip = Clip("CoinSound");
        coinSound.Play();
        // The coin's sound and particle are prefabs handed to StarCollect, and the coin itself
        // leaves the scene only after that wiring.
        star.coinAudio = Engine.Prefab(coinAudio);
        star.CoinParticle = Engine.Prefab(Obj("CoinParticle"));
        Engine.Prefab(coin);

        // Tagged MainCamera because SpeedManager finds ObjectPathCS by that tag.
        var path = Obj("Path", tag: "MainCamera").AddComponent<ObjectPathCS>();
        path.myMaterials = new Material[3];
        for (int i = 0; i < path.myMaterials.Length; i++)
            path.myMaterials[i] = new Material { name = "Road" + (i + 1), mainTexture = new Texture2D { name = "road" + (i + 1) } };
        // Adds one road piece for each slot of prefabPlatform, whose length the script sets.
        for (int i = 0; i < path.prefabPlatform.Length; i++) path.prefabPlatformPath.Add(road);
        path.prefabPlatformLeftPath = new[] { roadside, roadside, roadside };
        path.obstaclesObject = new[] { obstacle, block, obstacle, block };
        path.collectObject = new[] { coin, magnet };
        // SpeedManager starts the ride at 15, and at 10 units per second each second it takes 10.5
        // seconds of Accel to reach 120.
        path.minSpeed = 15;
        path.maxSpeed = 120;
        for (int i = 1; i <= 3; i++)
        {
            // Tagged Player, the tag that Distance and SpeedManager look for. As prefabs, the
            // riders themselves stay out of the scene.
            var rider = Obj("Rider" + i, tag: "Player");
            rider.AddComponent<BoxCollider>().size = new Vector3(1, 2, 2);
            var route = rider.AddComponent<ObjectPathCS1>();
            route.prefabPlatform = new[] { road, road, road, road };
            route.prefabPlatformLeftPath = new[] { roadside, roadside, roadside };
            route.obstaclesObject.Add(obstacle);
            route.bellObject = coin;
            route.magnetObject = magnet;
            path.PlayerList.Add(Engine.Prefab(rider));
        }

        var pause = Script<PauseMenuScript>("PauseMenuScript");
        pause.buttonSound = Clip("ButtonSound");
        // Tagged PauseMenu. The four menu buttons below are its children, so they follow its
        // active state.
        pause.pauseMenuPanel = Obj("PauseMenu", tag: "PauseMenu");
        pause.pauseMenuPanel.AddComponent<Animator>();
        Button("Resume", pause.UnpauseGame, pause.pauseMenuPanel);
        Button("Play", pause.PlayGame, pause.pauseMenuPanel);
        Button("SelectBike", pause.SelectBike, pause.pauseMenuPanel);
        Button("MainMenu", pause.MainMenu, pause.pauseMenuPanel);
        // Pause, Accel and DeAccel stand at the root, outside the menu.
        Button("Pause", pause.PauseGame);
        Button("Accel", pause.Accel);
        Button("DeAccel", pause.DeAccel);
        var speed = Obj("SpeedManager").AddComponent<SpeedManager>();
        // SpeedManager reads Accelarate and DeAccelarate from this script on every Update, so this
        // link must be set before the first frame.
        speed.pauseMenuScript = pause;

        var enemies = Obj("EnemyManager").AddComponent<EnemyManager>();
        // Two car prefabs, each tagged Car.
        enemies.enemy = new[] { Car("Car1"), Car("Car2") };
        enemies.spawnPoints = Obj("SpawnPoint").transform;
        enemies.TargetSpawn = Obj("TargetSpawn").transform;
        enemies.speed = speed;

        // The rain effect is a prefab; only RainParticle stays in the scene.
        Obj("RainParticle").AddComponent<RainParticle>().rainParticle = Engine.Prefab(Obj("Rain"));
        Script<RainSound>("RainSound").RainMusic = Clip("RainMusic");
    }

    /// <summary>
    /// With the defaults, the object is at the root, at the origin and tagged Untagged.
    /// </summary>
    static GameObject Obj(string name, Vector3 position = default(Vector3), string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    // A script on an object of its own, with the AudioSource that its sounds play from.
    static T Script<T>(string name) where T : MonoBehaviour, new()
    {
        // The AudioSource is added first, so the object has one whatever T is.
        var go = Obj(name);
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    static Text Label(string name, string text)
    {
        var label = Obj(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Button(string name, Action onClick, GameObject parent = null)
    {
        // The listener is the script's own method; Host's click invokes it and then plays a frame.
        Obj(name, parent: parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    /// <summary>
    /// The clip carries only a name and no sound data.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    // A route piece: being tagged Ground, it takes the route's material.
    static GameObject Piece(string name)
    {
        var piece = Obj(name, tag: "Ground");
        piece.AddComponent<Renderer>();
        return Engine.Prefab(piece);
    }

    static GameObject Obstacle(string name, string tag)
    {
        // Stands at y 6 with a 4 by 5 by 2 box.
        var obstacle = Obj(name, new Vector3(0, 6, 0), tag);
        obstacle.AddComponent<BoxCollider>().size = new Vector3(4, 5, 2);
        return Engine.Prefab(obstacle);
    }

    static GameObject Car(string name)
    {
        // Box of 2 by 2 by 4, long along z.
        var car = Obj(name, tag: "Car");
        car.AddComponent<EnemyAI_Final>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        return Engine.Prefab(car);
    }
}
