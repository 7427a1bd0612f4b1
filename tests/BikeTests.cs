/*
 * Drives the Bike scene through the host's load, run, click and key commands, then reads the scene
 * it leaves behind. The tests cover pooled road pieces, obstacles and coins, throttle speed, the
 * distance counter, traffic spawning and removal, coin pickup, rain and pause. Each test begins
 * with Game.Open or Game.Fresh, which clear saved prefs and set time running, so no test sees
 * another's saved state. Objects are found again by name or tag after each step, because a load
 * replaces the scene.
 */
using System.Linq;
using CompleteProject;
using UnityEngine;
using Xunit;

public class BikeTests
{
    /// <summary>
    /// Looked up afresh on each call, so after a reload it returns the new scene's component rather
    /// than a destroyed one.
    /// </summary>
    static ObjectPathCS Path() { return Game.Get<ObjectPathCS>("Path"); }

    /// <summary>
    /// Sorting ascending makes the result independent of pool order: pieces at 156, 0 and 78 give
    /// {0, 78, 156}.
    /// </summary>
    static float[] Zs(System.Collections.Generic.List<GameObject> pieces)
    {
        return pieces.Select(piece => piece.transform.position.z).OrderBy(z => z).ToArray();
    }

    static GameObject Place(GameObject prefab, float x, float y, float z)
    {
        // Instantiate returns Object, so the cast is needed; identity rotation keeps the clone
        // facing down the road.
        return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
    }

    /// <summary>
    /// Clones the first enemy prefab held by the scene's EnemyManager.
    /// </summary>
    static GameObject Car(float x, float y, float z) { return Place(Game.Get<EnemyManager>("EnemyManager").enemy[0], x, y, z); }

    /// <summary>
    /// Matches exact names, so "Coin(Clone)" counts only spawned copies and not the prefab or other
    /// coins.
    /// </summary>
    static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

    /// <summary>
    /// Splitting on n occurrences gives n + 1 parts, so a log with two "Car Created" lines yields 3
    /// - 1 = 2.
    /// </summary>
    static int Cars(string log) { return log.Split("Car Created").Length - 1; }

    [Fact]
    public void RouteRecyclesPassedPiecesAndLaysCoins()
    {
        Game.Fresh();
        // With "Player" saved as 2 the scene spawns Rider3, as the next assertion checks.
        PlayerPrefs.SetInt("Player", 2);
        Game.Run("load Bike");
        var path = Path();
        Assert.Equal("Rider3(Clone)", Game.Rider().name);
        // Eight pieces start 78 apart from z 0.
        Assert.Equal(new[] { 0f, 78, 156, 234, 312, 390, 468, 546 }, Zs(path.activated_holder));
        Assert.Equal(new[] { 539f, 656, 851, 1124 }, Zs(path.obstaclesObject_activated_holder));
        // Every piece's renderer returns the same material instance, drawn from myMaterials.
        var material = path.activated_holder[0].GetComponent<Renderer>().material;
        Assert.Contains(material, path.myMaterials);
        Assert.All(path.activated_holder, piece => Assert.Same(material, piece.GetComponent<Renderer>().material));
        Game.Run("run 30");
        float rider = Game.Rider().transform.position.z;
        // After 30 s every piece's far end (z + 78) is at or ahead of the rider, with 1 unit of
        // slack, so passed pieces were moved forward rather than left behind.
        Assert.All(Zs(path.activated_holder), z => Assert.True(z + 78 >= rider - 1));
        Assert.True(Zs(path.activated_holder).Last() > rider);
        // The coin count may vary between 10 and 20, but exactly one magnet is in play.
        Assert.InRange(Game.Find("CoinsPath").transform.childCount, 10, 20);
        Assert.True(path.isMagnetInGame);
        Assert.Equal(1, Count("Magnet"));
    }

    [Fact]
    public void SimpleRouteRecyclesAndPlacesBellsAndObstacles()
    {
        Game.Open("Bike");
        Game.Run("run 2.1");
        // This simpler route component sits on the rider itself.
        var route = Game.Rider().GetComponent<ObjectPathCS1>();
        Assert.Equal(4, route.activated_holder.Count);
        Assert.Equal(3, route.leftPath_activated_holder.Count);
        Assert.True(Zs(route.activated_holder).Last() > 6);
        int bells = Count("Coin(Clone)");
        // Either 8 to 14 bells were laid or a magnet stands in, so the test passes either way.
        Assert.True(bells >= 8 && bells <= 14 || Count("Magnet(Clone)") == 1, "bells " + bells);
        Game.Run("run 5");
        Assert.Equal(3, Count("Obstacles"));
        var path = Path();
        // An obstacle 1 unit ahead of the rider disables the path within 0.1 s, after which the
        // pieces stay put for the next 10 s.
        Place(path.obstaclesObject[0], 0, 0, Game.Rider().transform.position.z + 1);
        Game.Run("run 0.1");
        Assert.False(path.enabled);
        var pieces = Zs(path.activated_holder);
        Game.Run("run 10");
        Assert.Equal(pieces, Zs(path.activated_holder));
    }

    // ObjectPathCS1 lays every pooled piece at its own slot, one width apart.
    [Fact]
    public void SimpleRouteLaysItsFirstPiecesApart()
    {
        Game.Open("Bike");
        Game.Run("run 0.02");
        var route = Game.Rider().GetComponent<ObjectPathCS1>();
        Assert.Equal(new[] { 0f, 6, 12, 18 }, Zs(route.activated_holder));
        Assert.Equal(new[] { 0f, 6, 12 }, Zs(route.leftPath_activated_holder));
    }

    [Fact]
    public void ThrottleRaisesAndLowersTheSpeed()
    {
        Game.Open("Bike");
        var path = Path();
        float start = Game.Rider().transform.position.z;
        Game.Run("run 1");
        // At the base speed of 15 the rider covers 15 units in 1 s, checked to one decimal place.
        Assert.Equal(15, path.speed);
        Assert.Equal(start + 15, Game.Rider().transform.position.z, 1);
        // Accel adds 10 per second, so 15 reaches 65 after 5 s; another 10 s would reach 165 but
        // speed stops at 120. DeAccel takes 120 to 70 in 5 s and then stops at 15, not -30.
        Game.Run("click Accel", "run 5");
        Assert.Equal(65, path.speed, 0);
        Game.Run("run 10");
        Assert.Equal(120, path.speed);
        Game.Run("click DeAccel", "run 5");
        Assert.Equal(70, path.speed, 0);
        Game.Run("run 10");
        Assert.Equal(15, path.speed);
    }

    [Fact]
    public void DistanceMeasuresTheRider()
    {
        Game.Open("Bike");
        Game.Run("run 2");
        var distance = Game.Get<Distance>("DistanceScript");
        // The counted distance trails the rider's z by 0.3, and the spawn speed copies the path
        // speed of 15.
        Assert.Equal(Game.Rider().transform.position.z - 0.3f, distance.distanceTravelled, 2);
        Assert.Equal(15, distance.currentSpeedForEnemySpawn, 2);
    }

    [Fact]
    public void TrafficSpawnsAtTheRoutesEnd()
    {
        Game.Open("Bike");
        var path = Path();
        // The loop steps 0.02 s until a car exists, capped at 300 steps (6 s); short-circuiting
        // leaves frames equal to the number of steps run.
        int frames = 0;
        while (GameObject.FindWithTag("Car") == null && frames++ < 300) Game.Run("run 0.02");
        Assert.InRange(frames * 0.02f, 4.8f, 5f);
        var car = GameObject.FindWithTag("Car").transform.position;
        // The car appears at the path's end z, at height 2, within 5 units of the centre line.
        Assert.Equal(path.zPathPostion, car.z);
        Assert.Equal(2, car.y);
        Assert.InRange(car.x, -5, 5);
    }

    // The period is 5 s less a second per 100 of speed, set when the speed enters a band; no car
    // comes before the rider has covered 1 unit.
    [Fact]
    public void TrafficPeriodFollowsTheSpeedBand()
    {
        Game.Open("Bike");
        Path().speed = 80;
        // At speed 80 the period is 5 - 0.8 = 4.2 s: none by 4.1 s, one by 4.3 s, none by 8.3 s,
        // one by 8.5 s.
        Assert.Equal(0, Cars(Game.Run("run 4.1")));
        Assert.Equal(1, Cars(Game.Run("run 0.2")));
        Assert.Equal(0, Cars(Game.Run("run 4")));
        Assert.Equal(1, Cars(Game.Run("run 0.2")));
        Path().speed = 120;
        // At 120 the period becomes 3.8 s: none by 3.7 s, one by 3.9 s.
        Assert.Equal(0, Cars(Game.Run("run 3.7")));
        Assert.Equal(1, Cars(Game.Run("run 0.2")));

        Game.Open("Bike");
        Path().speed = 0;
        // At speed 0 the rider never covers 1 unit, so 6 s pass with no car; once the speed is 15,
        // one car comes within 4 s.
        Assert.Equal(0, Cars(Game.Run("run 6")));
        Path().speed = 15;
        Assert.Equal(1, Cars(Game.Run("run 4")));
    }

    [Fact]
    public void TrafficDrivesSteersAndIsRemoved()
    {
        Game.Open("Bike");
        float rider = Game.Rider().transform.position.z;
        var driver = Car(0, 2, rider + 100);
        var behind = Car(5, 2, rider - 30);
        var fallen = Car(-5, -2, rider + 50);
        Place(Path().obstaclesObject[0], -3, 0, rider + 110);
        // A car 30 behind and one that has dropped below the road are both gone after 0.1 s, and
        // the two removals take carCount from 0 to -2.
        Game.Run("run 0.1");
        Assert.False(behind);
        Assert.False(fallen);
        Assert.Equal(-2, Game.Get<EnemyManager>("EnemyManager").carCount);
        // The obstacle sits at x -3 ahead of the driver, so the driver steers toward positive x.
        Assert.True(driver.transform.forward.x > 0.01f, "turns away from the obstacle on its left");
        float z = driver.transform.position.z;
        Game.Run("run 1");
        Assert.InRange(driver.transform.position.z - z, 15, 60);
        // A car 1 unit ahead in the same lane is gone within one 0.02 s step.
        var other = Car(driver.transform.position.x, 2, driver.transform.position.z + 1);
        Game.Run("run 0.02");
        Assert.False(other);
    }

    [Fact]
    public void CarIsRemoved25BehindTheRiderButNot24()
    {
        Game.Open("Bike");
        float rider = Game.Rider().transform.position.z;
        // The removal distance includes 25, so 24 behind stays and 25 behind goes.
        var near = Car(5, 2, rider - 24);
        var far = Car(-5, 2, rider - 25);
        Game.Run("run 0.02");
        Assert.True(near);
        Assert.False(far);
    }

    // A coin within 2 units is taken; one outside is left and removed once passed.
    [Fact]
    public void CoinsAreTakenWithinTwoUnits()
    {
        Game.Open("Bike");
        var rider = Game.Rider().transform.position;
        var coin = Path().collectObject[0];
        // At speed 15 the rider moves about 6 units in 0.4 s and so passes both coins, 3 ahead at
        // x 1.9 and 2.1.
        var taken = Place(coin, 1.9f, rider.y, rider.z + 3);
        var missed = Place(coin, 2.1f, rider.y, rider.z + 3);
        Game.Run("run 0.4");
        Assert.False(taken);
        Assert.True(missed);
        // The one taken coin adds 50 to the score, leaves one particle and starts its sound; the
        // particle is gone a second later and the score stays at 50.
        Assert.Equal(50, Game.Get<ScoreManager>("ScoreScript").totalscore);
        Assert.Equal(1, Count("CoinParticle(Clone)"));
        Assert.True(Game.Find("CoinAudio(Clone)").GetComponent<AudioSource>().isPlaying);
        Game.Run("run 1");
        Assert.False(missed);
        Assert.Equal(0, Count("CoinParticle(Clone)"));
        Assert.Equal(50, Game.Get<ScoreManager>("ScoreScript").totalscore);
    }

    [Fact]
    public void RainFallsAtTheRiderOnce()
    {
        Game.Open("Bike");
        Assert.Equal("RainMusic", Game.Get<AudioSource>("RainSound").clip.name);
        Assert.True(Game.Get<AudioSource>("RainSound").isPlaying);
        // No rain exists at 1.9 s; by 2.1 s two drops are within 2 units behind the rider, and a
        // second later there are still only two.
        Game.Run("run 1.9");
        Assert.Equal(0, Count("Rain(Clone)"));
        Game.Run("run 0.2");
        var rain = Object.FindObjectsOfType<Transform>().Where(t => t.name == "Rain(Clone)").ToArray();
        Assert.Equal(2, rain.Length);
        float rider = Game.Rider().transform.position.z;
        Assert.All(rain, drop => Assert.InRange(drop.position.z, rider - 2, rider));
        Game.Run("run 1");
        Assert.Equal(2, Count("Rain(Clone)"));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Game.Open("Bike");
        Assert.Null(Game.Find("PauseMenu"));
        // Pause slides the menu in and sets timeScale to 0, so the rider doesn't move during the
        // next second.
        Game.Run("click Pause");
        Assert.Equal("PauseSlideIn", Game.Get<Animator>("PauseMenu").state);
        Assert.Equal(0, Time.timeScale);
        float z = Game.Rider().transform.position.z;
        Game.Run("run 1");
        Assert.Equal(z, Game.Rider().transform.position.z);
        var animator = Game.Get<Animator>("PauseMenu");
        Game.Run("click Resume", "run 1");
        Assert.Equal("PauseSlideOut", animator.state);
        Assert.Null(Game.Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        // After Resume the menu slides out and is gone within a second, time runs again, and at
        // speed 15 the rider gains more than 14 units.
        Assert.True(Game.Rider().transform.position.z > z + 14);
    }

    // A pause stops the traffic too.
    [Fact]
    public void TrafficStopsWhilePaused()
    {
        Game.Open("Bike");
        var car = Car(0, 2, Game.Rider().transform.position.z + 100);
        // The 0.1 s run sets the car moving before the pause, so a still z shows the pause stopped
        // it.
        Game.Run("run 0.1", "click Pause");
        float z = car.transform.position.z;
        Game.Run("run 1");
        Assert.Equal(z, car.transform.position.z);
    }
}
