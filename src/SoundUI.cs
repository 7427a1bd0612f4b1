/*
 * Shows the sound-on or sound-off button to match the isMusic preference, and toggles that
 * preference. Start writes True when the key is unset, so sound defaults to on. Each toggle swaps
 * the two buttons, stores the new value and asks the MusicManager instance to update the
 * background music.
 */
using UnityEngine;

public class SoundUI : MonoBehaviour {

public GameObject SND_ON;
public GameObject SND_OFF;
private string music;
private string isMusicOn;
public AudioClip buttonSound;
public AudioClip CoinSound;

	// Use this for initialization
	void Start () {
	
        // Find returns only active objects, so both buttons must be active at load; Start then
        // hides one of them.
        SND_ON = GameObject.Find("SoundOn");
        SND_OFF = GameObject.Find("SoundOff");
	isMusicOn = PlayerPrefs.GetString("isMusic");
    		if(isMusicOn == string.Empty || isMusicOn == null) {
        		PlayerPrefs.SetString("isMusic", "True");
        	}
		isMusicOn = PlayerPrefs.GetString("isMusic");
    		if(isMusicOn == "True")
    		{
			SND_ON.SetActive(true);
			SND_OFF.SetActive(false);
    		}
		else
		{
    			SND_ON.SetActive(false);
			SND_OFF.SetActive(true);
		}
        }

        public void SoundOn()
        {
		// The click plays before the preference changes, so it is heard here, while sound is still
		// on. In SoundOff the stored value is still False when the click runs, so no click plays.
		PlayButtonSound();
    		SND_ON.SetActive(false);
    		SND_OFF.SetActive(true);
    		// Stores False, so after this call sound counts as off.
    		PlayerPrefs.SetString("isMusic", "False");
		MusicManager.Instance.playBackGround();

        }

        public void SoundOff()
        {
		PlayButtonSound();
    		SND_ON.SetActive(true);
    		SND_OFF.SetActive(false);
    		PlayerPrefs.SetString("isMusic", "True");
		MusicManager.Instance.playBackGround();
        }

        /// <summary>
        /// Unlike the copies in the other scripts, this version does nothing at all when sound is
        /// off.
        /// </summary>
        public void PlayButtonSound()
        {
		isMusicOn = PlayerPrefs.GetString("isMusic");
		if(isMusicOn == "True")
		{
		GetComponent <AudioSource>().clip = buttonSound;
		GetComponent <AudioSource>().loop = false;
		GetComponent <AudioSource>().volume = 1;
		GetComponent <AudioSource>().Play();
		}
        }
}
