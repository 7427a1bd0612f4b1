/*
 * Builds an endless track along the z axis and recycles its pieces as the player runs. Start
 * instantiates the ground tiles, the left-path pieces and the obstacles once, hides them, and
 * parks them in paired deactivated and activated lists, which the alocate methods then lay out
 * ahead of the player. Each frame, Update finds the tagged player and findClosestBall checks
 * whether the player has moved a full prefabwidth past a tracked piece. If so, that piece is
 * hidden and returned to its spare list, and a random spare is moved to the front. Ground and
 * left-path pieces share zPathPostion as their running front edge, obstacles chain off the newest
 * active obstacle, and coins or one magnet are spawned every three seconds by
 * alocate_collectables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ObjectPathCS : MonoBehaviour 
{

	public enum BlockType 
	{
		Bridge_1,
		Bridge_2,
	}

	Distance					getPlayerDistance;
	TimerCountDown				TM;
	public List<GameObject>		PlayerList = new List<GameObject>();

    GUIText						array_status_deactivate;
    GUIText						array_status_activate;
    public Material[]			myMaterials;

    public GameObject[]			prefabPlatformLeftPath;
    public GameObject[]			obstaclesObject;
    public GameObject[]			collectObject;
    public GameObject[]			easyObject;

	public List<GameObject>		prefabPlatformPath = new List<GameObject> ();
	public List<GameObject>		GroundList = new List<GameObject> ();
	public GameObject[]			prefabPlatform = new GameObject[8];

	int postionMultiplier;

	Vector3 newPos	= new Vector3(0f,2.1f,0);
	Vector3 PosCoin = new Vector3(0f,0f,0f);


    /// <summary>
    /// Length of one track tile along z. Every spacing and recycling threshold below is built from
    /// it, such as the half-tile offset of 39 that puts the first obstacle at 500 + 39 = 539.
    /// </summary>
    private float 				prefabwidth = 78;
    public  float               zPostion;
	/// <summary>
	/// Front edge shared by ground tiles and left-path pieces. Both relocate methods add
	/// prefabwidth to it, so a left-path piece takes the next slot in the same row as the ground
	/// tiles.
	/// </summary>
	public  float				zPathPostion;
	private float				obsPosition;
	private float				zPostionObstacles;
	
	public GameObject			Player;
	GameObject					new_prefab;

	GameObject					bellObject;
	
	GameObject					pathWay;
	GameObject					CoinsPath;
	
	public float				maxSpeed;
	public float				minSpeed;
	public float				speed;
	
	private	int					ball;
	private	int					sideAsset;
	private	int					obstacleCount;
	public  int					obstacleActiveCount;
	private	bool				hardObstacles;
	private int					collectCount;
	private float				seconds;
	
	/// <summary>
	/// Each recyclable piece sits in one list of its pair at a time, and moving it between them
	/// goes together with SetActive(false) or SetActive(true).
	/// </summary>
	public List<GameObject>		deactivated_holder = new List<GameObject>();
	public List<GameObject>		activated_holder = new List<GameObject>();
	
	public List<GameObject>		leftPath_deactivated_holder = new List<GameObject>();
	public List<GameObject> 	leftPath_activated_holder = new List<GameObject>();
	
	public List<GameObject>		obstaclesObject_deactivated_holder = new List<GameObject>();
	public List<GameObject> 	obstaclesObject_activated_holder = new List<GameObject>();
	
	public List<GameObject>		collectObject_deactivated_holder = new List<GameObject>();
	public List<GameObject> 	collectObject_activated_holder = new List<GameObject>();
	
	public List<GameObject>		obstaclesObjectHard_deactivated_holder = new List<GameObject>();

	public int 					LapNumber;
	public int 					CoinCount;
	/// <summary>
	/// Set when alocate_collectables spawns a magnet; while it is true, that method makes coin rows
	/// instead of another magnet.
	/// </summary>
	public bool 				isMagnetInGame;
	
	private		GameObject      Coin;
	private		GameObject      levelObstacles;
	private		int				BlockCount;
	private		bool			AchievementLap;
	private		int				AchievementCount;
	
	public		AudioClip		m_coinAudio;
	public		AudioClip		m_fallAudio;
	public		AudioClip		m_stumbleAudio;
	public		AudioClip		m_turnAudio;
	public		AudioClip		m_jumpAudio;
	public		AudioClip		m_chingAudio;
	public		AudioClip		m_explodeAudio;
	
	private     string			DCO;
	private		bool 			objDestroy;
	
	void Awake() 
	{
		TM 					= TimerCountDown.Instance;
		getPlayerDistance 	= GameObject.FindGameObjectWithTag("DistanceScript").GetComponent<Distance>();
		Debug.Log("Get Player Distance : " + getPlayerDistance);
		
		// One index is drawn per run, so every Ground-tagged child of every platform and left-path
		// prefab gets the same random material.
		int randomIndexSpawn = UnityEngine.Random.Range ( 0 ,myMaterials.Length );
		
		// Copies the first prefabPlatform.Length entries of prefabPlatformPath into
		// prefabPlatform, which is eight slots unless the serialized array was resized, so
		// prefabPlatformPath must hold at least that many.
		for(int i = 0; i < prefabPlatform.Length; i++)
		{
			GameObject U = prefabPlatformPath[i];
			Debug.Log(">>>>>>>>>>>>>>>>> : " + i);
			Transform[] prefabChild =  U.transform.GetComponentsInChildren<Transform>();			

			prefabPlatform[i] = prefabPlatformPath[i];
			
			foreach (Transform child in prefabChild)
			{ 
				if(child.transform.tag == "Ground"){
					child.GetComponent<Renderer>().material = myMaterials[randomIndexSpawn];
				}
			}
		}
		for(int i = 0; i < prefabPlatformLeftPath.Length; i++)
		{
			GameObject U = prefabPlatformLeftPath[i];
			Transform[] prefabChild =  U.transform.GetComponentsInChildren<Transform>();			
			
			foreach (Transform child in prefabChild)
			{ 
				if(child.transform.tag == "Ground"){
					child.GetComponent<Renderer>().material = myMaterials[randomIndexSpawn];
				}
			}
		}
	}
	
	void Start () 
	{
		// The saved Player preference picks the prefab from PlayerList. GetInt returns 0 when
		// nothing was saved, and the value must be a valid index into the list.
		int charIndex = PlayerPrefs.GetInt("Player");
		
		GameObject PlayerPrefab = PlayerList [charIndex];
		
		GameObject.Instantiate (PlayerPrefab, newPos, transform.rotation);

		deactivated_holder.Clear ();
		activated_holder.Clear ();
		
		pathWay 	= GameObject.FindGameObjectWithTag ("PathWay");
		CoinsPath 	= GameObject.Find ("CoinsPath");
		// The player is found by tag after instantiation, so the chosen prefab must carry the
		// Player tag. The first coin row is then set 500 units ahead of it.
		Player = GameObject.FindGameObjectWithTag ("Player");

		PosCoin.z = Player.transform.position.z + 500f;

		// For each slot an object already in the scene with the looked-up name is reused;
		// otherwise the prefab is instantiated hidden under pathWay and added to the spare list.
		for (int i = 0; i < prefabPlatform.Length; i++) 
		{				
			string path = "Platform_" + i.ToString ();
			GameObject gOPath = GameObject.Find (path);
			
			if (gOPath == null)
			{
				
				new_prefab = Instantiate (prefabPlatform [i], new Vector3 (0, 0, i * prefabwidth), Quaternion.identity) as GameObject;
				
				new_prefab.name = "Platform" + i.ToString ();
				
				new_prefab.gameObject.SetActive (false);
				deactivated_holder.Add (new_prefab.transform.gameObject);
				
				new_prefab.transform.parent = pathWay.transform;

			} else 
			{
				deactivated_holder.Add (gOPath);
			}
		}
		
		for (int i=0; i < prefabPlatformLeftPath.Length; i++)
		{				
			string path 		= "leftPath" + i.ToString ();
			GameObject gOPath 	= GameObject.Find (path);
			
			if (gOPath == null) {
				// A VillageTunnel-tagged prefab is skipped when no matching scene object exists,
				// so the left-path pool can be shorter than its array.
				if (prefabPlatformLeftPath [i].tag != "VillageTunnel") 
				{
					new_prefab	= Instantiate (prefabPlatformLeftPath [i], new Vector3 (0, 0, i * prefabwidth), Quaternion.identity) as GameObject;
				
					new_prefab.name = "leftPath" + i.ToString ();
					new_prefab.gameObject.SetActive (false);
					leftPath_deactivated_holder.Add (new_prefab.transform.gameObject);
				
					new_prefab.transform.parent = pathWay.transform;
				}
			} else 
			{
				leftPath_deactivated_holder.Add (gOPath);
			}
		}
		
		for (int i=0; i < obstaclesObject.Length; i++) 
		{				
			string path = "Obstacles" + i.ToString ();
			GameObject gOPath = GameObject.Find (path);
			
			if (gOPath == null) 
			{
				// Obstacles are offset by half a tile so that they sit mid-tile. Block-tagged ones
				// keep their default clone name.
				new_prefab = Instantiate (obstaclesObject [i], new Vector3 (0, 0, (i * prefabwidth) + (prefabwidth / 2)), Quaternion.identity) as GameObject;
				
				if (obstaclesObject [i].tag != "Block") {
					new_prefab.name = "Obstacles" + i.ToString ();
				}
				
				new_prefab.gameObject.SetActive (false);
				obstaclesObject_deactivated_holder.Add (new_prefab.transform.gameObject);
				
				new_prefab.transform.parent = pathWay.transform;
			} else 
			{
				obstaclesObject_deactivated_holder.Add (gOPath);
			}
		}
		
		// alocate_prefab runs second and overwrites zPostion, so afterwards zPostion holds the z
		// of the last ground tile rather than the obstacle front.
		alocate_obstacles();
		alocate_prefab ();
		
		InvokeRepeating ("alocate_collectables", 3f, 3f);		
	}
	
	/// <summary>
	/// The player is looked up again every frame, so recycling simply pauses whenever no object
	/// carries the Player tag.
	/// </summary>
	void Update (){
		Player = GameObject.FindGameObjectWithTag ("Player");
		
		if (!Player) {
			return;
		}
		
		
		if (Player == null)
		{
			TM.CancelInvoke();
			return;
		}
		findClosestBall (Player);		
	}
	
	/// <summary>
	/// Moves at most one piece of each kind per frame. The ground check reads
	/// activated_holder[ball], and ball is not changed in this class, so it looks at the oldest
	/// tile. With prefabwidth 78, a tile at z 0 is recycled once the player passes z 78, and a
	/// spare tile goes to zPathPostion + 78.
	/// </summary>
	GameObject findClosestBall (GameObject player)
	{
		GameObject gOPath = activated_holder [ball];
		
		if (player.transform.position.z > gOPath.transform.position.z + prefabwidth) {
			objDestroy = true;
			deactivated_holder.Add (gOPath);
			gOPath.gameObject.SetActive (false);
			activated_holder.RemoveAt (ball);
			relocate_prefab ();
		}
		
		//-------------------------------- Left Path Assets -------------------------
		if(leftPath_activated_holder.Count > 0)
		{
			GameObject gOleftPath = leftPath_activated_holder [0];

			if(gOleftPath != null)
			{
				if (player.transform.position.z > gOleftPath.transform.position.z + prefabwidth) 
				{
					leftPath_deactivated_holder.Add (gOleftPath);
					gOleftPath.gameObject.SetActive (false);
					leftPath_activated_holder.RemoveAt (0);
				}
			}
		}
		
		//--------------- Block Gates --------------------------
		BlockCount++;
		// Integer Range(10, 20) yields 10 to 19, so blockIndex >= 17 is a 3 in 10 chance. A side
		// piece therefore appears at the earliest 31 frames after the last one, and only while
		// none is active.
		int blockIndex = UnityEngine.Random.Range (10, 20);

		if(BlockCount > 30 && blockIndex >= 17 && leftPath_activated_holder.Count == 0)
		{
			BlockCount = 0;
			Debug.Log ("B L O C K  C O U N T : " + BlockCount);
			
			relocate_sideAssetprefab(); 
		}
		
		// Steps through the active obstacle indexes one per frame and wraps to 0, so each frame
		// checks a different obstacle rather than only the oldest.
		obstacleCount++; 
		
		if(obstacleCount >= obstaclesObject_activated_holder.Count  )
		{ 
			obstacleCount = 0; 
		}
		//-------------------------------- Obstavle Assets -------------------------
		
		if(obstaclesObject_activated_holder.Count > 0)
		{
			GameObject gOobstaclesObject = obstaclesObject_activated_holder [obstacleCount];
			
			if (player.transform.position.z > gOobstaclesObject.transform.position.z + prefabwidth) 
			{
				gOobstaclesObject.gameObject.SetActive (false);
				obstaclesObject_deactivated_holder.Add (gOobstaclesObject);
				obstaclesObject_activated_holder.RemoveAt (obstacleCount);
			
				relocate_obstaclesAssetprefab ();
			}
		}
		
		return player;		
	}
	
	/// <summary>
	/// Takes a random spare collectable and places it at a random x between -7 and 7, one and a
	/// half tiles past zPostion; with zPostion 0 that is z 117.
	/// </summary>
	void relocate_collectables ()
	{
		
		Vector3 position;
		position.z = 0;
		position.y = 0;
		position.x = UnityEngine.Random.Range (-7f, 7f);
		
		int index = UnityEngine.Random.Range(0,collectObject_deactivated_holder.Count);
		GameObject obj = collectObject_deactivated_holder[index];
		
		collectObject_deactivated_holder.RemoveAt(index);
		
		obsPosition = zPostion + prefabwidth + (prefabwidth / 2);
		
		collectObject_activated_holder.Add(obj);
		
		obj.gameObject.SetActive(true);
		obj.SetActive(obj.gameObject);
		
		Vector3 v = new Vector3(position.x, 0f, obsPosition);
		obj.transform.position = v;
	}
	
	/// <summary>
	/// Places a random spare ground tile one tile beyond zPathPostion and advances that front, so
	/// tiles stay end to end.
	/// </summary>
	void relocate_prefab ()
	{
		int index = UnityEngine.Random.Range(0,deactivated_holder.Count);
		GameObject obj = deactivated_holder[index];
		deactivated_holder.RemoveAt(index);
		
		zPathPostion = zPathPostion + prefabwidth;
		
		activated_holder.Add(obj);
		
		obj.gameObject.SetActive(true);
		Vector3 v = new Vector3(0, 0, zPathPostion);
		obj.transform.position = v;
	}
	
	/// <summary>
	/// Uses the same front as ground tiles, so the next ground tile placed after a left-path piece
	/// lands one tile further on.
	/// </summary>
	void relocate_sideAssetprefab ()
	{
		int index = UnityEngine.Random.Range(0,leftPath_deactivated_holder.Count);
		GameObject obj = leftPath_deactivated_holder[index];
		leftPath_deactivated_holder.RemoveAt(index);
		
		zPathPostion = zPathPostion + prefabwidth;
		
		leftPath_activated_holder.Add(obj);
		
		obj.gameObject.SetActive(true);
		Vector3 v = new Vector3(0, 0, zPathPostion);
		obj.transform.position = v;
	}

	/// <summary>
	/// The new obstacle goes three tiles past the newest active one; if the newest sits at z 851,
	/// the next lands at 1085. Only Block-tagged obstacles get a random x between -13 and 13, and
	/// EasyObstacle ones get a random yaw from -90 to 89 on about half of calls.
	/// </summary>
	void relocate_obstaclesAssetprefab ()
	{
		int index = UnityEngine.Random.Range(0,obstaclesObject_deactivated_holder.Count);
		GameObject obj = obstaclesObject_deactivated_holder[index];
		obstaclesObject_deactivated_holder.RemoveAt(index);
		
		GameObject latestObj = obstaclesObject_activated_holder[obstaclesObject_activated_holder.Count-1];
		zPostionObstacles = latestObj.transform.position.z + ( prefabwidth * 3) ; 
		
		obstaclesObject_activated_holder.Add(obj);
		
		obj.gameObject.SetActive(true);
		
		float randomPosX = 0;
		
		if(obj.gameObject.tag == "Block")
		{ 
			randomPosX = UnityEngine.Random.Range(-13f,13f);
		}

		Vector3 v = new Vector3(randomPosX, 0, zPostionObstacles); 
		obj.transform.position = v;
		
		if (obj.tag == "EasyObstacle" )
		{
			if(UnityEngine.Random.Range(0,2)>0)
			{
				int Axisrotation = UnityEngine.Random.Range (-90, 90);
				obj.transform.rotation =  Quaternion.Euler (0, Axisrotation, 0);
			}
		}

	}
	
	/// <summary>
	/// The count is read first because the loop shrinks the list. Tiles come out in random order at
	/// z 0, 78, 156 and so on, and zPathPostion ends at the last tile so relocation continues the
	/// row.
	/// </summary>
	void alocate_prefab ()
	{
		int count = deactivated_holder.Count;
		for (int i = 0; i < count; i++) {
			float newZ = i * prefabwidth;
			
			int index = UnityEngine.Random.Range (0, deactivated_holder.Count);
			GameObject obj = deactivated_holder [index];
			deactivated_holder.RemoveAt (index);
			
			activated_holder.Add (obj);

			obj.SetActive (true);
			Vector3 v = new Vector3 (0, 0, newZ);
			obj.transform.position = v;
			
			zPostion = newZ;
			zPathPostion = newZ;
		}
	}
	
	/// <summary>
	/// zPostion is fed back into each step, so the gaps grow: with prefabwidth 78 the obstacles
	/// land at 539, 656 and 851 for the first three.
	/// </summary>
	void alocate_obstacles ()
	{
		zPostion = 500;
		
		int count = obstaclesObject_deactivated_holder.Count;
		for (int i = 0; i < count; i++) 
		{
			float newZ = zPostion + (i * prefabwidth) + (prefabwidth / 2);
			
			int index = UnityEngine.Random.Range (0, obstaclesObject_deactivated_holder.Count);
			
			GameObject obj = obstaclesObject_deactivated_holder [index];
		
			obstaclesObject_deactivated_holder.RemoveAt (index);
			
			obstaclesObject_activated_holder.Add (obj);
			
			obj.SetActive (true);
			Vector3 v = new Vector3 (0, 0, newZ);
			obj.transform.position = v;
			
			zPostion = newZ;
		}
	}
	
	
	/// <summary>
	/// Each call moves PosCoin 100 further along z, at height 2 and a random x between -7 and 7.
	/// </summary>
	public void alocate_collectables ()
	{
		PosCoin.z = PosCoin.z + 100f;
		PosCoin.y = 2f;
		PosCoin.x = UnityEngine.Random.Range (-7f, 7f);
		
		GameObject collectable = collectObject [0];
		
		int RandomIndex = UnityEngine.Random.Range (0, 20);
		
		// A RandomIndex from 6 to 19 (14 in 20) allows a magnet from collectObject[1], but only
		// once distanceTravelled exceeds 1 and isMagnetInGame is false.
		if (RandomIndex > 5) 
		{
			if(getPlayerDistance.distanceTravelled > 1 && ! isMagnetInGame)
			{
				
				collectable	= collectObject [1];
				isMagnetInGame = true;
				
				new_prefab = Instantiate (collectable, PosCoin, Quaternion.identity) as GameObject;
				new_prefab.name = "Magnet";
			}
			else 
			{
				// Coin rows are added only while CoinsPath holds fewer than 20 children. Each row
				// is ten coins from collectObject[0], 30 apart, and PosCoin advances 300 per row,
				// so later rows start past earlier ones.
				if(CoinsPath.transform.childCount < 20)
				{
					int r		= 10;
					int RandomInd = UnityEngine.Random.Range (0, 3);
					
					for (int i = 0; i < r; i++) 
					{
						new_prefab	= Instantiate (collectable, PosCoin, Quaternion.identity) as GameObject;
						new_prefab.name = "Coin";
						
						PosCoin.z 	= PosCoin.z + 30;
						CoinCount	= CoinCount + 1;
						
						new_prefab.transform.parent = CoinsPath.transform;
					}
				}
			}

		} 

		else 
		{
			if(CoinsPath.transform.childCount < 20)
			{
				for (int i = 0; i < 10; i++) 
				{
					new_prefab	= Instantiate (collectable, PosCoin, Quaternion.identity) as GameObject;
					new_prefab.name = "Coin";
					
					PosCoin.z 	= PosCoin.z + 30;
					CoinCount	= CoinCount + 1;
					
					new_prefab.transform.parent = CoinsPath.transform;
				}
			}
		}
	}
	
	/// <summary>
	/// A RandomIndex from 16 to 19 spawns nothing. Otherwise, 8 to 11 copies of one collectObject
	/// entry at index 0 to 2 are placed 30 apart from zPostion, which needs at least three entries
	/// in collectObject.
	/// </summary>
	void CoinStraight ()
	{
		CancelInvoke ("CoinStraight");
		
		Vector3 position;
		position.z = zPostion;
		position.y = 0;
		position.x = UnityEngine.Random.Range (-7f, 7f);
		
		GameObject magnetCoin = GameObject.FindWithTag ("Magnet");
		int RandomIndex = UnityEngine.Random.Range (0, 20);
		
		if (RandomIndex > 15) {
			
			if (magnetCoin == null) 
			{
			}
		} else {
			int n1 = UnityEngine.Random.Range (8, 12);
			
			int RandomInd = UnityEngine.Random.Range (0, 3);
			print("Random COINS : " + RandomInd);
			for (int i = 0; i < n1; i++) {
				
				new_prefab = Instantiate (collectObject[RandomInd], position, Quaternion.identity) as GameObject;
				position.z = position.z + 30;
				
			}
		}
	}
}
