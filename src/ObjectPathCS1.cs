/*
 * Recycles ground tiles and left-path pieces as the player runs along z. Start pools them in
 * deactivated and activated lists and lays both rows out from z 0. Each frame, findClosestBall
 * checks one piece of each kind in turn and moves it past the newest piece once the player has
 * passed it. Invoked spawners put a coin row or a magnet, and obstacles, at zPostion, which
 * relocation keeps moving to the z of the newest placed piece.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectPathCS1 : MonoBehaviour
{
    GUIText array_status_deactivate;
    GUIText array_status_activate;

    public GameObject[] prefabPlatform;
    public GameObject[] prefabPlatformLeftPath;

    int postionMultiplier;
    public List<GameObject>  deactivated_holder = new List<GameObject>();
    public List<GameObject>  activated_holder = new List<GameObject>();

    public List<GameObject>  leftPath_deactivated_holder = new List<GameObject>();
    public List<GameObject>  leftPath_activated_holder = new List<GameObject>();

    public List<GameObject>  obstaclesObject = new List<GameObject>();

    /// <summary>
    /// With the default of 6, tiles sit at z 0, 6, 12 and so on, and a tile is recycled once the
    /// player is 6 past its start.
    /// </summary>
    public  float prefabwidth = 6;
    /// <summary>
    /// Written by both relocate methods and read by the coin and obstacle spawners, so new spawns
    /// appear at whichever piece was placed most recently.
    /// </summary>
    public   float  zPostion;
    public GameObject Player;
    GameObject new_prefab;

    public GameObject bellObject;
    public GameObject magnetObject;

    public GameObject pathWay;

    public float maxSpeed;
    public float minSpeed;
    public float speed;
    private int ball;
    private int sideAsset;

    public AudioClip m_coinAudio;
    public AudioClip m_fallAudio;
    public AudioClip m_stumbleAudio;
    public AudioClip m_turnAudio;
    public AudioClip m_jumpAudio;
    public AudioClip m_chingAudio;
    public AudioClip m_explodeAudio;

    void Start()
    {
        deactivated_holder.Clear();
        activated_holder.Clear();

        pathWay = GameObject.FindWithTag("PathWay");
        float zPosition = 0;

        // A scene object with the matching name is reused; otherwise the prefab is instantiated
        // hidden under pathWay.
        for (int i = 0; i < prefabPlatform.Length; i++)
        {
            string path = "Platform_" + i.ToString();
            GameObject gO_Path = GameObject.Find(path );

            if (gO_Path == null)
            {

                new_prefab = Instantiate(prefabPlatform[i], new Vector3(0, 0, i * prefabwidth), Quaternion.identity) as GameObject;

                new_prefab.name = "Platform_" + i.ToString();

                new_prefab.gameObject.SetActive(false);
                deactivated_holder.Add(new_prefab.transform.gameObject);

                new_prefab.transform.parent = pathWay.transform;
            }
            else deactivated_holder.Add(gO_Path);

        }


        for (int i = 0; i < prefabPlatformLeftPath.Length; i++)
        {
            string path = "leftPath" + i.ToString();
            GameObject gO_Path = GameObject.Find(path);

            if (gO_Path == null)
            {

                new_prefab = Instantiate(prefabPlatformLeftPath[i], new Vector3(0, 0, i * prefabwidth), Quaternion.identity) as GameObject;

                new_prefab.name = "leftPath" + i.ToString();

                new_prefab.gameObject.SetActive(false);
                leftPath_deactivated_holder.Add(new_prefab.transform.gameObject);

                new_prefab.transform.parent = pathWay.transform;

            }
            else leftPath_deactivated_holder.Add(gO_Path);
        }

        alocate_prefab();

        // CoinStraight cancels its own repeat, so it runs once, two seconds in. Obstacles runs at
        // once and then every three seconds.
        InvokeRepeating("CoinStraight", 2f, 5f);
        InvokeRepeating("Obstacles", 0f, 3f);
    }

    void Update()
    {


        GameObject Coin = GameObject.FindGameObjectWithTag("Coin");

        // Caches the player once it has been found; each frame returns early while either the
        // player or pathWay is missing.
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");

        }
        if (Player == null)
        {
            return;
        }

        if (pathWay == null)
        {
            return;
        }

        findClosestBall(Player);
    }

    GameObject findClosestBall(GameObject player)
    {
        GameObject coinsCount = GameObject.FindGameObjectWithTag("Coin");
        


        if (coinsCount == null)
        {

        }

        // ball and sideAsset advance one per frame and wrap at their list sizes, so with five
        // active tiles each tile is checked every fifth frame.
        ball++;

        if (ball >= activated_holder.Count)
        {
            ball = 0;
        }

        GameObject gO_Path = activated_holder[ball];
        if (player.transform.position.z > gO_Path.transform.position.z + prefabwidth)
        {
            gO_Path.gameObject.SetActive(false);
            deactivated_holder.Add(gO_Path);
            activated_holder.RemoveAt(ball);
            relocate_prefab();
        }

        //-------------------------------- Left Path Assets -------------------------
        sideAsset++;


        if (sideAsset >= leftPath_activated_holder.Count)
        {
            sideAsset = 0;
        }

        // This check has no count guard, so it relies on Start having placed at least one
        // left-path piece.
        GameObject gOleftPath = leftPath_activated_holder[sideAsset];
        if (player.transform.position.z > gOleftPath.transform.position.z + prefabwidth)
        {
            gOleftPath.gameObject.SetActive(false);
            leftPath_deactivated_holder.Add(gOleftPath);
            leftPath_activated_holder.RemoveAt(sideAsset);
            relocate_sideAssetprefab();
        }

        return player;
    }

    /// <summary>
    /// Places the spare one tile past the last entry of activated_holder; a last tile at z 24 puts
    /// it at 30. At least one tile must still be active after the removal.
    /// </summary>
    void relocate_prefab()
    {
        int index = UnityEngine.Random.Range(0, deactivated_holder.Count);
        GameObject obj = deactivated_holder[index];
        deactivated_holder.RemoveAt(index);

        GameObject latestObj = activated_holder[activated_holder.Count - 1];
        zPostion = latestObj.transform.position.z + prefabwidth;

        activated_holder.Add(obj);

        obj.gameObject.SetActive(true);
        Vector3 v = new Vector3(0, 0, zPostion);
        obj.transform.position = v;
    }

    void relocate_sideAssetprefab()
    {
        int index = UnityEngine.Random.Range(0, leftPath_deactivated_holder.Count);
        GameObject obj = leftPath_deactivated_holder[index];
        leftPath_deactivated_holder.RemoveAt(index);

        GameObject latestObj = leftPath_activated_holder[leftPath_activated_holder.Count - 1];
        zPostion = latestObj.transform.position.z + prefabwidth;

        leftPath_activated_holder.Add(obj);

        obj.gameObject.SetActive(true);
        Vector3 v = new Vector3(0, 0, zPostion);
        obj.transform.position = v;
    }

    /// <summary>
    /// Both rows start at z 0. zPostion is reset between the two loops and ends at the last
    /// left-path piece's z.
    /// </summary>
    void alocate_prefab()
    {
        int count = deactivated_holder.Count;
        for (int i = 0; i < count; i++)
        {
            float newZ = i * prefabwidth;
            int index = UnityEngine.Random.Range(0, deactivated_holder.Count);
            GameObject obj = deactivated_holder[index];
            deactivated_holder.RemoveAt(index);

            activated_holder.Add(obj);

            obj.SetActive(true);
            Vector3 v = new Vector3(0, 0, newZ);
            obj.transform.position = v;
            zPostion = newZ;
        }
        zPostion = 0;

        count = leftPath_deactivated_holder.Count;
        for (int i = 0; i < count; i++)
        {
            float newZ = i * prefabwidth;
            int index = UnityEngine.Random.Range(0, leftPath_deactivated_holder.Count);
            print("P O S I T I O N : " + newZ);
            GameObject obj = leftPath_deactivated_holder[index];
            leftPath_deactivated_holder.RemoveAt(index);

            leftPath_activated_holder.Add(obj);

            obj.SetActive(true);
            Vector3 v = new Vector3(0, 0, newZ);
            obj.transform.position = v;
            zPostion = newZ;
        }

    }



    /// <summary>
    /// A draw of 16 to 19 (4 in 20) spawns a magnet at zPostion and height 6, but only if no
    /// Magnet-tagged object exists. Otherwise, 8 to 14 bellObject copies are placed 5 apart.
    /// </summary>
    void CoinStraight()
    {
        CancelInvoke("CoinStraight");

        Vector3 position;
        position.z = zPostion;
        position.y = 6;
        position.x = UnityEngine.Random.Range(-7f, 7f);

        GameObject magnetCoin = GameObject.FindWithTag("Magnet");
        int RandomIndex = UnityEngine.Random.Range(0, 20);

        if (RandomIndex > 15)
        {

            if (magnetCoin == null) new_prefab = Instantiate(magnetObject, position, Quaternion.identity) as GameObject;
        }
        else
        {
            int n1 = UnityEngine.Random.Range(8, 15);

            for (int i = 0; i < n1; i++)
            {
                new_prefab = Instantiate(bellObject, position, Quaternion.identity) as GameObject;
                position.z = position.z + 5;
            }
        }

    }

    /// <summary>
    /// Clones a random entry of obstaclesObject at x 0 and z zPostion, keeping the source's own y,
    /// so the list must not be empty.
    /// </summary>
    void Obstacles()
    {
        print("OBSTACLES");
        Vector3 position;
        position.z = zPostion;
        position.x = 0;

        int randIndex = UnityEngine.Random.Range(0, obstaclesObject.Count);

        GameObject gomO = obstaclesObject[randIndex];

        position.y = gomO.transform.position.y;

        new_prefab = Instantiate(gomO, position, Quaternion.identity) as GameObject;
        new_prefab.name = "Obstacles";

        print("OBSTACLES");

    }


    /// <summary>
    /// On hitting an Obstacle-tagged object, disables the ObjectPathCS component on the scene
    /// object named Path, which stops its Update. Invokes it already scheduled keep running,
    /// because disabling a behaviour does not cancel them.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Obstacle")
        {
            GameObject go_pT = GameObject.Find("Path");
            go_pT.GetComponent<ObjectPathCS>().enabled = false;
        }
    }

}
