/*
 * Drives a bike-selection menu that shows one of three bikes, each with a rider, and lets the
 * player move between them, buy locked bikes with saved coins, pick textures and choose which bike
 * to ride. Lock flags, prices, coins, textures and the chosen bike are all kept in PlayerPrefs.
 * Start builds LockList from those flags, places the bikes and starts a repeating poll. That poll
 * shows or hides the price, lock, buy and select controls for whichever bike Counter points at.
 * NextBike and PrevBike tween the bikes, change Counter at once and let an iTween completion
 * callback switch the rider animations. buyBike starts a repeating countdown that moves coins off
 * the total ten at a time and marks the bike unlocked when the price reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;

public class UIScript : MonoBehaviour
{
    MusicManager musicManager;
    BikeSelectionAnimation bikeSelectionAnimate;

    public AudioClip buttonSound;
    public AudioClip coinAddSound;
    string music;

    public AudioClip CoinSound;
    string isMusicOn;

    public GameObject bikeTexture;
    public GameObject playerTexture;
    /// <summary>
    /// Bike objects by index 0..2; Counter indexes into this list to pick the bike being shown or
    /// moved.
    /// </summary>
    public List<GameObject> BikeList = new List<GameObject>();
    public List<GameObject> BikeModel = new List<GameObject>();
    public List<GameObject> BikePlayer = new List<GameObject>();
    /// <summary>
    /// Rider objects whose scene namesakes carry BikeSelectionAnimation; index matches the bike
    /// index.
    /// </summary>
    public List<GameObject> BikePlayerAnimate = new List<GameObject>();
    /// <summary>
    /// Screen slots: index 1 is where the shown bike sits, 0 is where a bike goes when Next moves
    /// it off, 2 is where it goes when Prev moves it off and where hidden bikes start.
    /// </summary>
    public List<GameObject> BikePos = new List<GameObject>();
    int tNumber;

    public Text PlayerScoreText;
    public Text BikePriceText;
    public Text BikePriceText2;
    /// <summary>
    /// Seconds each iTween move takes; the rider callbacks fire after this delay.
    /// </summary>
    float animSpeed = 0.2f;
    /// <summary>
    /// Index of the bike on screen, kept in 0..2 by the clamps in NextBike and PrevBike.
    /// </summary>
    public int Counter;
    /// <summary>
    /// Scratch target shared between calls: NextBike at Counter 1 moves whatever bike the previous
    /// NextBike or PrevBike left here, which is BikeList[1] on both paths.
    /// </summary>
    GameObject BikeObj;
    GameObject currentBike;
    GameObject PosObj;
    GameObject NextArrow;
    GameObject PreviousArrow;
    /// <summary>
    /// 1 means the bike at that index is unlocked, 0 locked; only indices 0..2 are read.
    /// </summary>
    public List<int> LockList = new List<int>();
    private string Locked;
    private string Unlocked;
    private GameObject LockObj;
    private GameObject PriceBike2;
    private GameObject PriceBike3;
    private GameObject BuyButton;
    private GameObject BikeSelectButton;

    int BikePrice;
    int PlayerCoin;
    private GameObject Bike1Unlocked;
    private GameObject Bike2Unlocked;
    private GameObject SelectButton;
    private GameObject InSufficientMessage;
    /// <summary>
    /// Remaining coins after the bike 2 purchase; only written to the log.
    /// </summary>
    int balanceCoin;

    public Text SelectedText;
    int Current_Player_Number;

    string GetBikeTexture;

    Texture SelectedTexture;

    public bool AnimateComplete;

    GameObject Current_Player;
    GameObject BikeSelected;

    GameObject TempObject1;
    GameObject TempObject2;
    GameObject TempObject3;
    GameObject TempObject4;
    private void Awake()
    {

    }


    /// <summary>
    /// Reads PlayerTotalCoin and writes the same value back, which stores 0 if the key was absent,
    /// since GetInt defaults to 0.
    /// </summary>
    public void Coin()
    {
        int num = PlayerPrefs.GetInt("PlayerTotalCoin");
        PlayerPrefs.SetInt("PlayerTotalCoin", num);
        int num1 = PlayerPrefs.GetInt("PlayerTotalCoin");
        Debug.Log("T O T A L  C O I N : " + num1);
    }

    void Start()
    {

        PlayerScoreText = GameObject.Find("Score").GetComponent<Text>();


        // The first bike is always unlocked.
        LockList.Add(1);


        // A saved "False" means the bike was bought; a missing key or "True" gives 0. The two
        // entries added further down land at indices 3 and 4, so Counter lookups only see these
        // first three.
        Locked = PlayerPrefs.GetString("Bike2Locked");
        if (Locked == "False")
        {
            LockList.Add(1);
        }
        else
        {
            LockList.Add(0);
        }
        Locked = PlayerPrefs.GetString("Bike3Locked");
        if (Locked == "False")
        {
            LockList.Add(1);
        }
        else
        {
            LockList.Add(0);
        }


        // These objects are found while still active and kept in fields, because GameObject.Find
        // returns no inactive objects and the poll below hides and shows them.
        InSufficientMessage = GameObject.Find("CoinInSufficient");
        BuyButton = GameObject.Find("Unlock");
        BikeSelectButton = GameObject.Find("BikeSelect");
        SelectButton = GameObject.Find("Play");

        // Prices are rewritten on every Start, so the countdown that ScoreUpdate stores in these
        // keys lasts only until the scene loads again.
        PlayerPrefs.SetInt("Bike2Price", 5000);
        PlayerPrefs.SetInt("Bike3Price", 7500);

        LockObj = GameObject.Find("Lock2");
        Locked = PlayerPrefs.GetString("Bike2Locked");

        // A missing key marks a first run: the bike is saved as locked and its lock icon is shown.
        if (Locked == string.Empty || Locked == null)
        {
            PlayerPrefs.SetString("Bike2Locked", "True");
            LockObj.SetActive(true);
            bikeTexture.SetActive(false);
            playerTexture.SetActive(false);
            LockList.Add(0);
        }
        else
        {
            LockList.Add(1);
        }
        Debug.Log("....................... >>>>>>>>>>  LOCKED >>>>>>>>>>>>> " + Locked);

        LockObj = GameObject.Find("Lock3");
        Locked = PlayerPrefs.GetString("Bike3Locked");

        if (Locked == string.Empty || Locked == null)
        {
            PlayerPrefs.SetString("Bike3Locked", "True");
            LockObj.SetActive(true);
            bikeTexture.SetActive(false);
            playerTexture.SetActive(false);
            LockList.Add(0);
        }
        else
        {
            LockList.Add(1);
        }


        // The coin label is filled once here; during a purchase ScoreUpdate keeps it current.
        PlayerCoin = PlayerPrefs.GetInt("PlayerTotalCoin");
        Debug.Log("P L A Y E R C O I N :" + PlayerCoin);

        PlayerScoreText.text = PlayerCoin.ToString();



        Current_Player_Number = PlayerPrefs.GetInt("Counter");
        Debug.Log("C O U N T E R     >>>>>>>>>>>>>>>>>>>> : " + Current_Player_Number);
        // Applies saved bike and rider textures to all three models before they are placed.
        setMaterial(0);
        Counter = 0;

        PriceBike2 = GameObject.Find("Bike2Price");
        PriceBike2.SetActive(false);
        PriceBike3 = GameObject.Find("Bike3Price");
        PriceBike3.SetActive(false);

        NextArrow = GameObject.Find("Next");
        NextArrow.SetActive(false);
        PreviousArrow = GameObject.Find("Previous");

        // Bike 0 goes to the shown slot and bikes 1 and 2 wait together in slot 2.
        currentBike = BikeList[0];
        BikeObj = BikeList[0];
        PosObj = BikePos[1];
        BikeObj.transform.position = PosObj.transform.position;

        BikeObj = BikeList[1];
        PosObj = BikePos[2];
        BikeObj.transform.position = PosObj.transform.position;

        BikeObj = BikeList[2];
        PosObj = BikePos[2];
        BikeObj.transform.position = PosObj.transform.position;

        GameObject CurrentPlayer = BikePlayerAnimate[0];
        // Looks up the scene object with the rider's name to reach its BikeSelectionAnimation, a
        // pattern the rider callbacks repeat.
        bikeSelectionAnimate = GameObject.Find(CurrentPlayer.name).GetComponent<BikeSelectionAnimation>();
        Debug.Log("&&&&&&&&&&&&&&&&&&&&&  :" + CurrentPlayer.name);
        bikeSelectionAnimate.PlayerAnimate(CurrentPlayer);
        // Polls every 0.01 s after 0.1 s, so the controls follow Counter and the saved lock flags
        // without being refreshed by hand.
        InvokeRepeating("ButtonEnabledDisabled", 0.1f, 0.01f);
    }

    /// <summary>
    /// Recomputes which controls are visible from Counter and the "Bike2Locked"/"Bike3Locked" flags
    /// on each poll. A flag of "True" shows that bike's price, lock and buy button and hides the
    /// select controls and textures; any other value shows the select controls. The arrow state is
    /// set last from Counter alone.
    /// </summary>
    void ButtonEnabledDisabled()
    {

        // Lock2 is searched on every poll; Find returns null once it has been hidden, so the
        // unlocked branch checks for null.
        Locked = PlayerPrefs.GetString("Bike2Locked");
        LockObj = GameObject.Find("Lock2");



        if (Counter == 1)
        {
            if (Locked == "True")
            {
                Debug.Log("Bike 1 Locked : ");
                PriceBike3.SetActive(false);
                PriceBike2.SetActive(true);
                LockObj.SetActive(true);
                BuyButton.SetActive(true);
                SelectButton.SetActive(false);
                bikeTexture.SetActive(false);
                playerTexture.SetActive(false);
                BikeSelectButton.SetActive(false);
            }
            else
            {
                PriceBike2.SetActive(false);
                PriceBike3.SetActive(false);
                if (LockObj != null)
                {
                    LockObj.SetActive(false);
                }
                BuyButton.SetActive(false);
                InSufficientMessage.SetActive(false);
                SelectButton.SetActive(true);
                bikeTexture.SetActive(true);
                playerTexture.SetActive(true);
                BikeSelectButton.SetActive(true);
            }
        }

        Locked = PlayerPrefs.GetString("Bike3Locked");
        LockObj = GameObject.Find("Lock3");
        if (Counter == 2)
        {
            if (Locked == "True")
            {
                LockObj.SetActive(true);
                PriceBike2.SetActive(false);

                PriceBike3.SetActive(true);
                BuyButton.SetActive(true);
                SelectButton.SetActive(false);
                bikeTexture.SetActive(false);
                playerTexture.SetActive(false);
                BikeSelectButton.SetActive(false);
            }
            else
            {
                if (LockObj != null)
                {
                    LockObj.SetActive(false);
                }
                PriceBike2.SetActive(false);
                PriceBike3.SetActive(false);
                BuyButton.SetActive(false);
                InSufficientMessage.SetActive(false);
                SelectButton.SetActive(true);
                bikeTexture.SetActive(true);
                playerTexture.SetActive(true);
                BikeSelectButton.SetActive(true);
            }
        }


        // Initial Stage 
        if (Counter == 0)
        {
            // Bike 0 has no price or lock, so only the select controls and the Next arrow remain.
            PriceBike2.SetActive(false);
            PriceBike3.SetActive(false);
            BuyButton.SetActive(false);
            PreviousArrow.SetActive(false);
            NextArrow.SetActive(true);
            InSufficientMessage.SetActive(false);
            SelectButton.SetActive(true);
            bikeTexture.SetActive(true);
            playerTexture.SetActive(true);
            BikeSelectButton.SetActive(true);
        }
        else if (Counter == 2)
        {
            // At the last bike Next is hidden and Previous shown; any middle index shows both.
            PreviousArrow.SetActive(true);
            NextArrow.SetActive(false);
        }
        else
        {
            PreviousArrow.SetActive(true);
            NextArrow.SetActive(true);
        }
    }

    /// <summary>
    /// Tweens the shown bike to slot 0 and the next one into slot 1, then increments Counter
    /// straight away. The completion callback therefore runs about 0.2 s later with the new
    /// Counter. Example: from 0, bike 0 moves to slot 0, bike 1 moves to slot 1, Counter becomes 1
    /// and setPosAndSpeedNext then updates riders 1 and 0.
    /// </summary>
    public void NextBike()
    {
        AnimateComplete = false;
        PlayButtonSound();
        InSufficientMessage.SetActive(false);
        if (Counter == 0)
        {
            BikeObj = BikeList[Counter];
            PosObj = BikePos[0];
            // iTween calls the named method on the oncompletetarget object when the move ends; an
            // empty name means no callback for the second bike.
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", "setPosAndSpeedNext", "oncompletetarget", this.gameObject));
            BikeObj = BikeList[Counter + 1];
            PosObj = BikePos[1];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", string.Empty, "oncompletetarget", this.gameObject));

        }
        // Uses BikeObj as left by the previous call instead of reassigning it.
        if (Counter == 1)
        {
            PosObj = BikePos[0];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", "setPosAndSpeedNext", "oncompletetarget", this.gameObject));
            BikeObj = BikeList[Counter + 1];
            PosObj = BikePos[1];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
        }
        if (Counter == 2)
        {
            BikeObj = BikeList[Counter];
            PosObj = BikePos[0];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", "setPosAndSpeedNext", "oncompletetarget", this.gameObject));
            BikeObj = BikeList[Counter + 1];
            PosObj = BikePos[1];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", "setPosAndSpeedNext", "oncompletetarget", this.gameObject));
        }


        Counter++;
        int SelectedPlayerNumber = PlayerPrefs.GetInt("Player");
        // Each pass writes the same text, so the result is just whether the saved "Player" index
        // equals the new Counter.
        for (int i = 0; i < BikeList.Count; i++)
        {
            if (SelectedPlayerNumber == Counter)
            {
                SelectedText.text = "Selected";
            }
            else
            {
                SelectedText.text = string.Empty;
            }
        }
        // The clamp comes after the label update, so the label is tested against the unclamped
        // value.
        if (Counter > 2)
        {
            Counter = 2;
        }
    }

    /// <summary>
    /// Mirror of NextBike: the shown bike tweens to slot 2, the previous one into slot 1, Counter
    /// drops by one and setPosAndSpeedPrev runs when the first move ends. Example: from 2, bike 2
    /// goes to slot 2, bike 1 comes in and Counter becomes 1.
    /// </summary>
    public void PrevBike()
    {
        AnimateComplete = false;
        PlayButtonSound();
        InSufficientMessage.SetActive(false);
        if (Counter == 2)
        {
            BikeObj = BikeList[Counter];
            PosObj = BikePos[2];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", "setPosAndSpeedPrev", "oncompletetarget", this.gameObject));
            BikeObj = BikeList[Counter - 1];
            PosObj = BikePos[1];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
        }
        if (Counter == 1)
        {
            BikeObj = BikeList[Counter];
            PosObj = BikePos[2];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", "setPosAndSpeedPrev", "oncompletetarget", this.gameObject));
            BikeObj = BikeList[Counter - 1];
            PosObj = BikePos[1];
            iTween.MoveTo(BikeObj, iTween.Hash("position", PosObj.transform.position, "time", animSpeed, "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
        }

        Counter--;
        int SelectedPlayerNumber = PlayerPrefs.GetInt("Player");
        for (int i = 0; i < BikeList.Count; i++)
        {
            if (SelectedPlayerNumber == Counter)
            {
                SelectedText.text = "Selected";
            }
            else
            {
                SelectedText.text = string.Empty;
            }
        }
        if (Counter < 0)
        {
            Counter = 0;
        }
        // PlayerCoin holds the value last read in Start or buyBike.
        if (PlayerCoin == 0)
        {
            GameObject SelectTextObject = GameObject.Find("Selected");
            SelectTextObject.SetActive(true);
        }
    }



    /// <summary>
    /// Makes the rider of the current bike animate and the previous one stand, provided the current
    /// bike is unlocked; at Counter 0 rider 1 stands and rider 0 animates.
    /// </summary>
    void setPosAndSpeed()
    {
        if (Counter > 0 && LockList[Counter] == 1)
        {
            Current_Player = BikePlayerAnimate[Counter - 1];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerStand(Current_Player);

            Current_Player = BikePlayerAnimate[Counter];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerAnimate(Current_Player);
        }

        if (Counter == 0)
        {
            Current_Player = BikePlayerAnimate[Counter + 1];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerStand(Current_Player);

            Current_Player = BikePlayerAnimate[Counter];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerAnimate(Current_Player);
        }
    }



    /// <summary>
    /// Completion callback for NextBike, reading Counter after the increment. The newly shown rider
    /// animates if its bike is unlocked and stands otherwise.
    /// </summary>
    void setPosAndSpeedNext()
    {
        Current_Player = BikePlayerAnimate[Counter];
        Debug.Log("Current Player 1 : " + Current_Player.name);
        bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
        if (Counter > 0 && LockList[Counter] == 1)
        {
            bikeSelectionAnimate.PlayerAnimate(Current_Player);
        }
        else
        {
            bikeSelectionAnimate.PlayerStand(Current_Player);
        }
        // The rider whose bike just left is stopped only when that bike is unlocked. Example: with
        // Counter 2 and LockList[1] 1, rider 1 stands.
        Current_Player = BikePlayerAnimate[Counter - 1];
        Debug.Log("Current Player 2 : " + Current_Player.name);
        bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
        if (Counter > 0 && LockList[Counter - 1] == 1)
        {
            bikeSelectionAnimate.PlayerStand(Current_Player);
        }

        if (Counter == 0)
        {
            Current_Player = BikePlayerAnimate[Counter + 1];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerStand(Current_Player);

            Current_Player = BikePlayerAnimate[Counter];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerAnimate(Current_Player);
        }
    }

    /// <summary>
    /// Completion callback for PrevBike, reading Counter after the decrement. Example: back to 1
    /// with bike 1 unlocked gives rider 1 animating and rider 2 standing; back to 0 gives rider 1
    /// standing and rider 0 animating.
    /// </summary>
    void setPosAndSpeedPrev()
    {
        if (Counter > 0 && LockList[Counter] == 1)
        {
            Current_Player = BikePlayerAnimate[Counter];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerAnimate(Current_Player);

            Current_Player = BikePlayerAnimate[Counter + 1];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerStand(Current_Player);
        }

        if (Counter == 0)
        {
            Current_Player = BikePlayerAnimate[Counter + 1];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerStand(Current_Player);

            Current_Player = BikePlayerAnimate[Counter];
            bikeSelectionAnimate = GameObject.Find(Current_Player.name).GetComponent<BikeSelectionAnimation>();
            bikeSelectionAnimate.PlayerAnimate(Current_Player);
        }
    }

    /// <summary>
    /// Saves Counter (0, 1 or 2) as the chosen bike under "Player" and refreshes the "Selected"
    /// label.
    /// </summary>
    public void selectBike()
    {
        PlayButtonSound();
        if (Counter == 0)
        {
            PlayerPrefs.SetInt("Player", 0);
        }
        if (Counter == 1)
        {
            PlayerPrefs.SetInt("Player", 1);
        }
        if (Counter == 2)
        {
            PlayerPrefs.SetInt("Player", 2);
        }
        int SelectedPlayerNumber = PlayerPrefs.GetInt("Player");

        for (int i = 0; i < BikeList.Count; i++)
        {
            if (SelectedPlayerNumber == Counter)
            {
                SelectedText.text = "Selected";
            }
            else
            {
                SelectedText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Freezes navigation, menu and unlock buttons during the coin countdown so Counter cannot
    /// change while ScoreUpdate uses it to pick keys.
    /// </summary>
    void setInteractable_False()
    {
        // Previous or Next may be hidden by the poll, and Find then returns null.
        TempObject1 = GameObject.Find("Previous");
        if (TempObject1 != null)
        {
            TempObject1.GetComponent<Button>().interactable = false;
        }

        TempObject2 = GameObject.Find("Next");
        if (TempObject2 != null)
        {
            TempObject2.GetComponent<Button>().interactable = false;
        }

        TempObject3 = GameObject.Find("MainMenu");
        TempObject3.GetComponent<Button>().interactable = false;

        TempObject4 = GameObject.Find("Unlock");
        TempObject4.GetComponent<Button>().interactable = false;
    }

    void setInteractable_True()
    {
        TempObject1 = GameObject.Find("Previous");
        if (TempObject1 != null)
        {
            TempObject1.GetComponent<Button>().interactable = true;
        }

        TempObject2 = GameObject.Find("Next");
        if (TempObject2 != null)
        {
            TempObject2.GetComponent<Button>().interactable = true;
        }

        TempObject3 = GameObject.Find("MainMenu");
        TempObject3.GetComponent<Button>().interactable = true;

        TempObject4 = GameObject.Find("Unlock");
        TempObject4.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Buys the shown bike if the saved coin total covers its saved price; at Counter 0 nothing
    /// happens. Success starts a looping coin sound and the countdown, otherwise the shortfall
    /// message is shown.
    /// </summary>
    public void buyBike()
    {
        PlayButtonSound();
        Debug.Log("C O U N T E R ............ : " + Counter);
        PlayerCoin = PlayerPrefs.GetInt("PlayerTotalCoin");
        if (Counter == 1)
        {
            BikePrice = PlayerPrefs.GetInt("Bike2Price");
            if (PlayerCoin >= BikePrice)
            {
                // The coin sound shares this AudioSource with the button click and plays whatever
                // the "isMusic" setting is.
                GetComponent<AudioSource>().clip = coinAddSound;
                GetComponent<AudioSource>().volume = 0.5f;
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().Play();
                // Computed only on the bike 2 path and used only in the log.
                balanceCoin = PlayerCoin - BikePrice;
                setInteractable_False();
                UnlockBike();
            }
            else
            {
                InSufficientMessage.SetActive(true);
            }
        }

        if (Counter == 2)
        {
            BikePrice = PlayerPrefs.GetInt("Bike3Price");
            if (PlayerCoin >= BikePrice)
            {
                GetComponent<AudioSource>().clip = coinAddSound;
                GetComponent<AudioSource>().volume = 0.5f;
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().Play();
                setInteractable_False();
                UnlockBike();
            }
            else
            {
                InSufficientMessage.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Starts ScoreUpdate on a very short repeat when a positive price was loaded.
    /// </summary>
    void UnlockBike()
    {
        if (BikePrice > 0)
        {
            InvokeRepeating("ScoreUpdate", 0.0001f, 0.0001f);
        }
    }
    /// <summary>
    /// One countdown step: takes 10 off the price and off the saved coin total and shows both.
    /// Example: a price of 5000 needs 500 steps and takes 5000 coins in all. Once the price reaches
    /// 0 the next call ends the countdown.
    /// </summary>
    void ScoreUpdate()
    {
        if (BikePrice > 0)
        {
            // The lowered price is saved so the price label and key track the countdown.
            BikePrice = BikePrice - 10;
            if (Counter == 1)
            {
                PlayerPrefs.SetInt("Bike2Price", BikePrice);
            }
            else if (Counter == 2)
            {
                PlayerPrefs.SetInt("Bike3Price", BikePrice);
            }
            // Coins are re-read from PlayerPrefs on each step, so the label and saved total stay
            // equal.
            PlayerCoin = PlayerPrefs.GetInt("PlayerTotalCoin");
            PlayerScoreText.text = (PlayerCoin - 10).ToString();
            PlayerPrefs.SetInt("PlayerTotalCoin", (PlayerCoin - 10));
            if (Counter == 1)
            {
                BikePriceText.text = BikePrice.ToString();
            }
            else
            {
                BikePriceText2.text = BikePrice.ToString();
            }
        }
        else
        {
            // Ending the countdown stops the coin loop and re-enables the buttons frozen in
            // buyBike.
            GetComponent<AudioSource>().clip = coinAddSound;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().Stop();
            setInteractable_True();


            CancelInvoke("ScoreUpdate");
            // Marks the bike unlocked in memory and in PlayerPrefs; the poll then switches the
            // controls to the select state on its next run.
            LockList[Counter] = 1;
            Debug.Log("......... B A L A N C E ....................." + balanceCoin);
            if (Counter == 1)
            {
                PlayerPrefs.SetString("Bike2Locked", "False");
                LockObj = GameObject.Find("Lock2");
                LockObj.SetActive(false);

            }
            if (Counter == 2)
            {
                PlayerPrefs.SetString("Bike3Locked", "False");
                LockObj = GameObject.Find("Lock3");
                LockObj.SetActive(false);
            }
            InSufficientMessage.SetActive(false);

            GameObject Bike1Texture;
            // Shows the texture objects only if Find can reach them.
            Bike1Texture = GameObject.Find("Bike1Texture");
            if (Bike1Texture != null)
            {
                Bike1Texture.SetActive(true);
            }

            GameObject Player1Texture;
            Player1Texture = GameObject.Find("PlayerTexture");
            if (Player1Texture != null)
            {
                Player1Texture.SetActive(true);
            }
            Debug.Log("......... U N L O C K E D ....................." + PlayerCoin);
        }
    }
    /// <summary>
    /// Plays the click and reloads the selection scene, so Start rebuilds all state from
    /// PlayerPrefs.
    /// </summary>
    void Reload()
    {
        PlayButtonSound();
        SceneManager.LoadScene("BikeSelection");
    }

    public void SelectBike(int nBike)
    {
        PlayButtonSound();
        SceneManager.LoadScene("BikeSelection");
    }

    /// <summary>
    /// Loads the riding scene; the chosen bike is whatever selectBike last saved under "Player".
    /// </summary>
    public void PlayGame()
    {
        PlayButtonSound();
        SceneManager.LoadScene("Bike");
    }

    public void MainMenu()
    {
        PlayButtonSound();
        SceneManager.LoadScene("MainMenu");
    }

    public void LevelSelection()
    {
        PlayButtonSound();
        SceneManager.LoadScene("LevelSelection");
    }

    /// <summary>
    /// For each of the three bikes, loads the saved bike texture and rider costume from Resources
    /// and puts them on every renderer of that bike and rider. Bike keys "bike1".."bike3" fall back
    /// to "bikeN_texture1" and costume keys "Player_Costume1".."Player_Costume3" fall back to
    /// "bikerTexture1". Example: bike 2 with no saved value loads "BikeTexture/bike2_texture1".
    /// </summary>
    void setMaterial(int indexTexture)
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject bikeSelection = BikeModel[i];

            string bikeTexture = "bike" + (i + 1).ToString();
            GetBikeTexture = PlayerPrefs.GetString(bikeTexture);
            Debug.Log("texture Bike >...>>>>>>>>>>>>>>>>>>>................... : " + GetBikeTexture);


            Debug.Log("Bike Texture : " + GetBikeTexture);

            if (GetBikeTexture == null || GetBikeTexture == string.Empty)
            {
                Debug.Log("Bike Texture NULLLLLLLLLLLLL: " + GetBikeTexture);
                GetBikeTexture = "bike" + (i + 1).ToString() + "_texture1";
            }
            else
            {

            }
            Renderer[] rens = bikeSelection.transform.GetComponentsInChildren<Renderer>();



            string BikeTexturePath = "BikeTexture/" + GetBikeTexture;
            Texture2D BikeTextureObj = Resources.Load(BikeTexturePath) as Texture2D;
            foreach (Renderer go in rens)
            {
                // Renderer.material gives each renderer its own material instance, so only these
                // models change.
                go.material.mainTexture = BikeTextureObj;

            }


            GameObject bikeObject = BikePlayer[i];
            Debug.Log("Bike Object Material Name" + bikeObject.transform.GetComponentInChildren<Transform>());



            string PlayerTextureNumber = "Player_Costume" + (i + 1).ToString();
            string GetTexture = "bikerTexture" + (indexTexture + 1).ToString();
            Renderer[] renders = bikeObject.transform.GetComponentsInChildren<Renderer>();
            // The saved value is a bare texture name; the folder prefix is added below.
            string loadMaterial = PlayerPrefs.GetString(PlayerTextureNumber);


            if (loadMaterial == null || loadMaterial == string.Empty)
            {
                loadMaterial = "bikerTexture1";
            }
            string TexturePath = "BikerTexture/" + loadMaterial;

            Texture2D NewTexture = Resources.Load(TexturePath) as Texture2D;
            foreach (Renderer hren in renders)
            {
                Debug.Log(">>>>>>>>>>>>>>>> : " + hren.name);
                hren.material.mainTexture = NewTexture;
            }
        }
        GetBikeTexture = string.Empty;
    }

    /// <summary>
    /// Puts texture indexTexture+1 on the shown bike and saves the name under the key setMaterial
    /// reads. Example: Counter 2 and index 0 give "bike3_texture1" saved under "bike3".
    /// </summary>
    public void changeMaterial(int indexTexture)
    {

        GameObject bikeSelection = BikeModel[Counter];
        string bikeTexture = "bike" + (indexTexture + 1).ToString();
        string alterBikeTexture = "bike" + (Counter + 1).ToString() + "_texture" + (indexTexture + 1).ToString();
        Debug.Log("texture Bike >...>>>>>>>>>>>>>>>>>>>................... : " + GetBikeTexture);

        Renderer[] rens = bikeSelection.transform.GetComponentsInChildren<Renderer>();



        string BikeTexturePath = "BikeTexture/" + alterBikeTexture;
        Texture2D BikeTextureObj = Resources.Load(BikeTexturePath) as Texture2D;
        foreach (Renderer go in rens)
        {
            go.material.mainTexture = BikeTextureObj;

        }

        string bikeTypeName = "bike" + (Counter + 1).ToString();
        PlayerPrefs.SetString(bikeTypeName, alterBikeTexture);
        Debug.Log("Texture Name : " + alterBikeTexture);
        Debug.Log(("Bike Number  : " + PlayerPrefs.GetString(bikeTypeName)));
    }

    /// <summary>
    /// Applies costume "bikerTexture{indexTexture+1}" to the rider of the shown bike and saves that
    /// name under "Player_Costume{Counter+1}", so setMaterial restores it on the next Start.
    /// </summary>
    public void change_Player_Material(int indexTexture)
    {
        GameObject bikeObject = BikePlayer[Counter];
        Debug.Log("Bike Object Material Name" + bikeObject.transform.GetComponentInChildren<Transform>());
        string PlayerTextureNumber = "Player_Costume" + (Counter + 1).ToString();
        string GetTexture = "bikerTexture" + (indexTexture + 1).ToString();
        Renderer[] renders = bikeObject.transform.GetComponentsInChildren<Renderer>();

        string TexturePath = "BikerTexture/" + GetTexture;
        Texture2D NewTexture = Resources.Load(TexturePath) as Texture2D;
        foreach (Renderer hren in renders)
        {
            Debug.Log(">>>>>>>>>>>>>>>> : " + hren.name);
            hren.material.mainTexture = NewTexture;
        }
        PlayerPrefs.SetString(PlayerTextureNumber, GetTexture);
    }


    /// <summary>
    /// Plays the click once at full volume when "isMusic" is "True". Otherwise it loads the clip
    /// and pauses, which also pauses anything the shared AudioSource was playing, such as the coin
    /// loop.
    /// </summary>
    public void PlayButtonSound()
    {


        isMusicOn = PlayerPrefs.GetString("isMusic");
        if (isMusicOn == "True")
        {


            GetComponent<AudioSource>().clip = buttonSound;
            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().volume = 1.0f;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = buttonSound;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().volume = 1.0f;
            GetComponent<AudioSource>().Pause();

        }
    }





}
