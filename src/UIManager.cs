/*
 * Drives a menu screen: it shows the saved coin total, seeds default bike and costume choices in
 * PlayerPrefs, and routes button presses to scene loads or store pages with a click sound. It also
 * runs a looping image display: Start fills a pool of hidden images, moves a random few into three
 * single-image lanes, and InvokeRepeating plus iTween move each lane's image through the waypoints
 * in Images_Position. Each tween's completion callback advances that lane's waypoint counter.
 * After the last waypoint it swaps the lane's image with the front of the hidden pool and sends
 * the old image to the back. Start must run first, because the callbacks index the lanes and the
 * pool that it fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIManager : MonoBehaviour {

	private string lName;
	public GameObject[] Show_Images;
	/// <summary>
	/// Read and rotated only by disableCollectableObject, which needs at least three entries here.
	/// </summary>
	public List<GameObject> Images_activated_holder = new List<GameObject> ();
	/// <summary>
	/// Pool of inactive images used as a queue: swaps take from index 0 and append the retired
	/// image at the end, so images cycle in order.
	/// </summary>
	public List<GameObject> Images_deactivated_holder = new List<GameObject> ();
	/// <summary>
	/// Each of the three lane lists holds the one image that its AnimateImage method moves, so
	/// index 0 must exist whenever that method fires.
	/// </summary>
	public List<GameObject> Images_activated_holder0 = new List<GameObject> ();
	public List<GameObject> Images_activated_holder1 = new List<GameObject> ();
	public List<GameObject> Images_activated_holder2 = new List<GameObject> ();
	/// <summary>
	/// Waypoints: Start places the i-th picked image on entry i, and the lane counters index
	/// entries 0 to 2.
	/// </summary>
	public List<GameObject> Images_Position = new List<GameObject> ();
	int nCount = 1;

	public AudioClip buttonSound;
	private string music;
	public AudioClip CoinSound;
	private string isMusicOn;
	private GameObject new_prefab;
	public GameObject pathWay;
	/// <summary>
	/// Per-lane waypoint counters start at 0, 1 and 2, so each lane begins at a different step of
	/// the 0, 1, 2 cycle.
	/// </summary>
	int Image_0 = 0;
	int Image_1 = 1;
	int Image_2 = 2;
	private float zRotate;
	private GameObject IMG0;
	private float speed;
	private GameObject Loadingtext;
	public Text PlayerScoreText;
	public int pCoin;

	// Use this for initialization
	void Start () {
		pCoin = PlayerPrefs.GetInt ("PlayerTotalCoin");
		PlayerScoreText.text = pCoin.ToString ();
		// Reuses a scene object named Platform_i when present, and otherwise instantiates prefab i
		// hidden under pathWay; either way each slot of Show_Images adds one pool entry.
		for (int i = 0; i < Show_Images.Length; i++) {
			string objName = "Platform_" + i.ToString ();
			GameObject newObl = GameObject.Find (objName);
			if (newObl == null) {
				new_prefab = Instantiate (Show_Images [i], new Vector3 (0f, 0f, 0f), Quaternion.identity) as GameObject;
				new_prefab.name = "Image" + i.ToString ();
				new_prefab.gameObject.SetActive (false);
				Images_deactivated_holder.Add (new_prefab.transform.gameObject);
				new_prefab.transform.parent = pathWay.transform;
			} else {
				//EXISTING PLATFORM
				Images_deactivated_holder.Add (newObl.transform.gameObject);
			}
		}
		// Count shrinks with each removal and is re-read on every pass, so with 6 images the loop
		// runs for i = 0, 1, 2 and stops at 3 < 3. Five or more images are needed for all three
		// lanes to get one; with 4, only lanes 0 and 1 are filled and AnimateImage3 would index an
		// empty list.
		for (int i = 0; i < Images_deactivated_holder.Count; i++) {
			// The int overload of Random.Range excludes the upper bound, so rand is always a valid
			// index.
			int rand = UnityEngine.Random.Range (0, Images_deactivated_holder.Count);
			GameObject tempGO = Images_deactivated_holder [rand];
			Images_deactivated_holder.RemoveAt (rand);
			if (i == 0) {
				Images_activated_holder0.Add (tempGO);
			}
			if (i == 1) {
				Images_activated_holder1.Add (tempGO);
			}
			if (i == 2) {
				Images_activated_holder2.Add (tempGO);
			}
			// Images picked after i = 2 are shown and placed but join no lane; Images_Position
			// needs an entry for each i reached.
			tempGO.SetActive (true);
			tempGO.transform.position = Images_Position [i].transform.position;
		}
		zRotate = UnityEngine.Random.Range (25, -25);
		// All three lanes start after 0.1 s and fire again every 0.1 s, and each call starts a
		// MoveTo toward that lane's current waypoint.
		InvokeRepeating ("AnimateImage1", 0.1f, 0.1f);
		InvokeRepeating ("AnimateImage2", 0.1f, 0.1f);
		InvokeRepeating ("AnimateImage3", 0.1f, 0.1f);
		// GameObject.Find returns only active objects, so the reference is taken while Loading is
		// visible and then kept so that the scene-change buttons can show it again.
		Loadingtext = GameObject.Find ("Loading");
		if (Loadingtext != null) {
			Loadingtext.SetActive (false);
		}
		//Bike Texture
		string bike1 = PlayerPrefs.GetString ("bike1");
		// GetString yields an empty string for a missing key, so these defaults are written on
		// first run or after Reset.
		if (bike1 == null || bike1 == string.Empty) {
			PlayerPrefs.SetString ("bike1", "bike1_texture1");
		}

		bike1 = PlayerPrefs.GetString ("bike2");
		if (bike1 == null || bike1 == string.Empty) {
			PlayerPrefs.SetString ("bike2", "bike2_texture1");
		}
		bike1 = PlayerPrefs.GetString ("bike3");
		if (bike1 == null || bike1 == string.Empty) {
			PlayerPrefs.SetString ("bike3", "bike3_texture1");
		}


		//Player Model Skin
		string skin = PlayerPrefs.GetString ("Player_Costume1");
		if (skin == null || skin == string.Empty) {
			PlayerPrefs.SetString ("Player_Costume1", "bikerTexture1");
		}
		skin = PlayerPrefs.GetString ("Player_Costume2");
		if (skin == null || skin == string.Empty) {
			PlayerPrefs.SetString ("Player_Costume2", "bikerTexture1");
		}

		skin = PlayerPrefs.GetString ("Player_Costume3");
		if (skin == null || skin == string.Empty) {
			PlayerPrefs.SetString ("Player_Costume3", "bikerTexture1");
		}
		// Assumes an object named ADB carrying the banner component exists; if Find returns null,
		// this line throws.
		GameObject.Find("ADB").GetComponent<AdmobBanner>().hideBanner();
	}

	/// <summary>
	/// Fades the camera in from half cover, then after a 4 s delay fades to clear and calls Reload
	/// on this object through iTween's completion callback.
	/// </summary>
	void SceneToChange(){
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(iTween.Hash("amount",0.5));
		iTween.CameraFadeTo(iTween.Hash("amount",0,"delay",4,"onComplete","Reload","onCompleteTarget",this.gameObject));
	}

	/// <summary>
	/// DeleteAll also erases the bike and costume defaults and the isMusic flag, so PlayButtonSound
	/// takes its paused branch until isMusic is written again.
	/// </summary>
	public void Reset(){
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt ("PlayerTotalCoin", 17500);
		pCoin = PlayerPrefs.GetInt ("PlayerTotalCoin");
		PlayerScoreText.text = pCoin.ToString ();
	}
	/// <summary>
	/// Loads whatever scene lName names; within this class only PlayGame assigns it, setting it to
	/// Bike.
	/// </summary>
	void Reload(){
		PlayButtonSound ();
		UnityEngine.SceneManagement.SceneManager.LoadScene (lName);
	}

	public void SelectBike(){
		// Shows the Loading object, if Start found it, before the scene load begins.
		if (Loadingtext != null) {
			Loadingtext.SetActive (true);
		}
		PlayButtonSound();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("BikeSelection");
	}

	public void PlayGame(){
		if (Loadingtext != null) {
			Loadingtext.SetActive (true);
		}
		PlayButtonSound();
		lName = "Bike";
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Bike");
	}

	public void MainMenu(){
		PlayButtonSound();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
	}
	public void LevelSelection() {
		PlayButtonSound ();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelSelection");
	}

	public void Credits(){
		PlayButtonSound();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("credits");

	}

	public void Helps(){
		PlayButtonSound();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Help");
	}

	public void MoreGames(){
		PlayButtonSound();
		// Opens the store page in the device's browser or store app.
		Application.OpenURL ("https://play.google.com/store/search?q=AlmeVel&hl=en");
	}

	public void RateIT(){
		PlayButtonSound();
		Application.OpenURL ("http://play.google.com/store/apps/details?id=com.AlmeVel.Xtreme_Moto_HIghway");
	}

	void AnimateImage1(){
		zRotate = UnityEngine.Random.Range (25, -25);
		// Retargets lane 0's image at waypoint Image_0 at speed 30; iTween calls Image1 on this
		// object when the move completes.
		IMG0 = Images_activated_holder0 [0];
		speed = UnityEngine.Random.Range (10, 15);
		iTween.MoveTo (IMG0.gameObject, iTween.Hash ("position", Images_Position [Image_0].transform.position, "speed", 30f, "oncomplete", "Image1", "oncompletetarget", this.gameObject));
	}
	void AnimateImage2(){
		zRotate = UnityEngine.Random.Range (25, -25);
		speed = UnityEngine.Random.Range (5, 10);
		GameObject IMG0_1 = Images_activated_holder1 [0];
		iTween.MoveTo (IMG0_1.gameObject, iTween.Hash ("position", Images_Position [Image_1].transform.position,  "speed", 30f, "oncomplete", "Image2", "oncompletetarget", this.gameObject));
	}
	void AnimateImage3(){
		zRotate = UnityEngine.Random.Range (25, -25);
		speed = UnityEngine.Random.Range (20, 25);
		GameObject IMG0_2 = Images_activated_holder2 [0];
		iTween.MoveTo (IMG0_2.gameObject, iTween.Hash ("position", Images_Position [Image_2].transform.position,  "speed", 30f, "oncomplete", "Image3", "oncompletetarget", this.gameObject));
	}
	/// <summary>
	/// Completion callback for lane 0 that counts waypoints 0, 1 and 2. After waypoint 2 it resets
	/// the counter and swaps the lane's image for the front of the pool. The new image goes to
	/// waypoint 2 with an extra z tilt of -15 to 14 degrees, which adds to any earlier tilt.
	/// AnimateImage1 then restarts at a 1 s interval.
	/// </summary>
	void Image1(){
		if (Image_0 < 2) {
			//INCREASE COUNTER
			Image_0++;
		} else {
			CancelInvoke ("AnimateImage1");
			Image_0 = 0;
			//REMOVE IMAGE
			GameObject tempGO = Images_activated_holder0 [0];
			Images_activated_holder0.RemoveAt (0);
			// Throws if the pool is empty; the pool keeps its size because the retired image is
			// appended below.
			GameObject newImg = Images_deactivated_holder [0];
			Images_activated_holder0.Add (newImg);
			Images_deactivated_holder.RemoveAt (0);
			newImg.gameObject.SetActive (true);
			newImg.transform.Rotate(0,0,UnityEngine.Random.Range(-15,15));
			newImg.transform.position = Images_Position [2].transform.position;
			Images_deactivated_holder.Add (tempGO);
			tempGO.gameObject.SetActive (false);
			tempGO.gameObject.SetActive (false);
			InvokeRepeating ("AnimateImage1", 1f, 1f);
		}


	}
	/// <summary>
	/// Same cycle as Image1, but for lane 1; the new image is also placed at waypoint 2.
	/// </summary>
	void Image2(){
		if (Image_1 < 2) {
			//INCREASE COUNTER
			Image_1++;
		} else {
			CancelInvoke ("AnimateImage2");
			Image_1 = 0;
			//REMOVE IMAGE
			GameObject tempGO = Images_activated_holder1 [0];
			Images_activated_holder1.RemoveAt (0);
			GameObject newImg = Images_deactivated_holder [0];
			Images_activated_holder1.Add (newImg);
			Images_deactivated_holder.RemoveAt (0);
			newImg.gameObject.SetActive (true);
			newImg.transform.Rotate(0,0,UnityEngine.Random.Range(-15,15));
			newImg.transform.position = Images_Position [2].transform.position;
			Images_deactivated_holder.Add (tempGO);
			tempGO.gameObject.SetActive (false);
			tempGO.gameObject.SetActive (false);
			InvokeRepeating ("AnimateImage2", 1f, 1f);
		}
	}

	/// <summary>
	/// Same cycle for lane 2; because Image_2 starts at 2, its first completed move already
	/// triggers a swap.
	/// </summary>
	void Image3(){
		if (Image_2 < 2) {
			//INCREASE COUNTER
			Image_2++;
		} else {
			CancelInvoke ("AnimateImage3");
			Image_2 = 0;
			//REMOVE IMAGE
			GameObject tempGO = Images_activated_holder2 [0];
			Images_activated_holder2.RemoveAt (0);
			GameObject newImg = Images_deactivated_holder [0];
			Images_activated_holder2.Add (newImg);
			Images_deactivated_holder.RemoveAt (0);
			newImg.gameObject.SetActive (true);
			newImg.transform.Rotate(0,0,UnityEngine.Random.Range(-15,15));
			newImg.transform.position = Images_Position [2].transform.position;
			Images_deactivated_holder.Add (tempGO);
			tempGO.gameObject.SetActive (false);
			tempGO.gameObject.SetActive (false);
			InvokeRepeating ("AnimateImage3", 1f, 1f);
		}
	}

	/// <summary>
	/// When Image_0 is above 2, resets it and restarts lane 0 at 0.01 s intervals. Otherwise it
	/// swaps entry 2 of Images_activated_holder with the front of the pool and restarts
	/// AnimateImage1 after 1 s, repeating every 2 s.
	/// </summary>
	void disableCollectableObject() {
		Debug.Log ("I M A G E : " + Image_0);
		if (Image_0 > 2) {
			CancelInvoke ("AnimateImage1");
			Image_0 = 0;
			Debug.Log ("DISABLE");
			Debug.Log ("DISABLE");
			InvokeRepeating ("AnimateImage1", 0.01f, 0.01f);
		} else {			
			CancelInvoke ("AnimateImage1");
			GameObject tempGO = Images_activated_holder [2];
			Images_activated_holder.RemoveAt (2);
			GameObject newImg = Images_deactivated_holder [0];
			Images_activated_holder.Add (newImg);
			Images_deactivated_holder.RemoveAt (0);
			newImg.gameObject.SetActive (true);
			Images_deactivated_holder.Add (tempGO);
			tempGO.gameObject.SetActive (false);
			tempGO.gameObject.SetActive (false);
			InvokeRepeating ("AnimateImage1", 1f, 2f);
		}
	}
	public void PlayButtonSound() {

		//call to fetch music status
		isMusicOn = PlayerPrefs.GetString("isMusic");

		//check if music is on?
		if (isMusicOn == "True"){

			// Needs an AudioSource on this object; each GetComponent call looks it up again.
			GetComponent<AudioSource>().clip = buttonSound;

			GetComponent<AudioSource>().loop = false;

			//set the volume (max value is 1, min value is 0)
			GetComponent<AudioSource>().volume = 1;

			GetComponent<AudioSource>().Play();
		} else {
			GetComponent<AudioSource>().clip = buttonSound;
			GetComponent<AudioSource>().loop = true;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().Pause();
		}
	}

	private void FixedUpdate()
	{
		// Escape is also the Android back button, and Application.Quit has no effect in the
		// editor.
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
