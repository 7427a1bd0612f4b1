/*
 * Drives the pause panel and the scene buttons, and holds accelerate and decelerate flags set from
 * the UI. Pausing shows the panel, plays its slide-in animation and sets Time.timeScale to 0.
 * Every unpause and scene load sets the scale back to 1, because a zero scale would otherwise
 * carry into the next scene. Each button action first plays a click sound, following the isMusic
 * preference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuScript : MonoBehaviour {
	
	public GameObject pauseMenuPanel;
	private Animator anim;
	private bool isPaused;
    public bool Accelarate = false;
    public bool DeAccelarate = false;
    private GameObject pauseMenu;
    public AudioClip buttonSound;
	private AudioClip bgSound;
	private string music;
	public AudioClip CoinSound;
	private string isMusicOn;

	void Awake(){
		// FindGameObjectWithTag finds only active objects, so the PauseMenu object must be active
		// when the scene loads; Awake then hides it before the first frame.
		pauseMenu = GameObject.FindGameObjectWithTag ("PauseMenu");
		pauseMenu.SetActive (false);
	}

	void Start () {
		Time.timeScale = 1;
	  anim = pauseMenuPanel.GetComponent<Animator>();
	  // The Animator stays off until the first pause, so nothing plays on load.
	  anim.enabled = false;
	}
	
	public void PauseGame () {
		PlayButtonSound();
		pauseMenu.SetActive (true);
		anim.enabled = true;
		anim.Play("PauseSlideIn");
		isPaused = true;
		Time.timeScale = 0;
		
	}
	
	public void UnpauseGame () {
		PlayButtonSound();
		isPaused = false;
		anim.Play("PauseSlideOut");
		Time.timeScale = 1;
		pauseMenu.SetActive (false);
	}
	
	
	public void PlayGame(){
		PlayButtonSound();
		Time.timeScale = 1;
		SceneManager.LoadScene ("LevelSelection");
	}
	
	public void SelectBike(){
		PlayButtonSound();
		Time.timeScale = 1;
		SceneManager.LoadScene ("BikeSelection");
	}
	
	public void MainMenu(){
		PlayButtonSound();
		Time.timeScale = 1;
		SceneManager.LoadScene ("MainMenu");
	}

    public void Accel()
    {
        // The two flags are kept mutually exclusive, so whichever button was pressed last wins.
        Accelarate = true;
        DeAccelarate = false;
    }

    public void DeAccel()
    {
        Accelarate = false;
        DeAccelarate = true;
    }

    public void PlayButtonSound()
    {
        isMusicOn = PlayerPrefs.GetString("isMusic");
        // Any stored value other than the exact string True counts as muted, including an unset
        // key. In that case the clip is assigned and the source is paused instead of played.
        if(isMusicOn == "True")
        {
		GetComponent <AudioSource>().clip = buttonSound;
		GetComponent <AudioSource>().loop = false;
		GetComponent <AudioSource>().volume = 1;
		GetComponent <AudioSource>().Play();
        }
        else
        {
        GetComponent <AudioSource>().clip = buttonSound;
		GetComponent <AudioSource>().loop = true;
		GetComponent <AudioSource>().volume = 1;
		GetComponent <AudioSource>().Pause();
        }

	}
	
	public void playBackGround(){
	}
	public void pauseBackGround(){
	}
}
