/*
 * Spins a collectible star and pays it out when the player comes near. Start finds the
 * ScoreManager, the camera's path script and the player by tag, then schedules starCount every
 * 0.01 s if a player exists. Each tick removes the star once it is 10 units behind the player.
 * Within 2 units it spawns a one-second particle effect and a coin sound, adds 50 to the score
 * total and removes the star.
 */
using UnityEngine;
using System;

public class StarCollect : MonoBehaviour
{
    ScoreManager SM;

    public ObjectPathCS ObPathCS;
    float lerpSpeed = 20f;

    public float CountInterval = 0.05f;
    int Score = 500;

    float rotateValue;
    int nTurn;

    GameObject Player;

    float distance;
    bool isCoinSound;

    public GameObject coinAudio;
    public GameObject CoinParticle;

    void Start()
    {
        gameObject.SetActive(true);
      
        SM = GameObject.FindGameObjectWithTag("ScoreScript").GetComponent<ScoreManager>();
        ObPathCS = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ObjectPathCS>();
        Player = GameObject.FindGameObjectWithTag("Player");
        rotateValue = UnityEngine.Random.Range(60, 100);
        // Integer Random.Range excludes its upper bound, so this yields 0 or 1, which maps to -1
        // or 1. The star then spins one degree per tick in that direction.
        nTurn = UnityEngine.Random.Range(0, 2);
        if (nTurn <= 0)
        {
            nTurn = -1;
        }
        else
        {
            nTurn = 1;
        }

        Player = GameObject.FindGameObjectWithTag("Player");
        if (Player == null)
        {
           
            return;
        }


        InvokeRepeating("starCount", 0.01f, 0.01f);
        previousScore = PlayerPrefs.GetInt("PlayerTotalCoin", 0);
    }

    void starCount()
    {
        //destroy when already passed player
        if (transform.position.z + 10 < Player.transform.position.z)
        {
            Destroy(gameObject);
        }

        distance = Vector3.Distance(transform.position, Player.transform.position);
        if (distance < 2)
        {
            jumpScore = 50;
            GameObject obj_label_display = (GameObject)Instantiate(CoinParticle, transform.position, transform.rotation);
            Destroy(obj_label_display, 1);
            SoundCoin();
          
            // Destroy takes effect later in the frame, so the score line below still runs in this
            // call.
            Destroy(gameObject);

            SM.totalscore = SM.totalscore + 50;
        }
        transform.Rotate(0, nTurn, 0, Space.World);
    }

    private float LerpSpeed;

    private int previousScore;
    private int jumpScore;
    public float timer;
    int i;

    void SoundCoin()
    {

        Instantiate(coinAudio, Player.transform.position, transform.rotation);
    }
}
