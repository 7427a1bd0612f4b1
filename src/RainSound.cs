/*
 * Plays the looping rain music at half volume when the isMusic preference is "True", and pauses it
 * otherwise. Awake stores "True" when the preference is missing and stops the screen from
 * sleeping.
 */
using UnityEngine;

public class RainSound : MonoBehaviour
{

    public AudioClip RainMusic;
    string music;
    public AudioClip CoinSound;
    string isMusicOn;
    // Use this for initialization
    void Awake()
    {
        music = PlayerPrefs.GetString("isMusic");
        if (music == null || music == string.Empty)
        {
            PlayerPrefs.SetString("isMusic", "True");
        }
        //prevent sleeping device
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        playBackGround();
    }
    /// <summary>
    /// This method is public, so other code can call it again after changing the isMusic
    /// preference. The comparison needs the exact string "True", and an AudioSource must sit on the
    /// same object.
    /// </summary>
    public void playBackGround()
    {
        isMusicOn = PlayerPrefs.GetString("isMusic");
        if (isMusicOn == "True")
        {
            GetComponent<AudioSource>().clip = RainMusic;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().volume = 0.5f;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().clip = RainMusic;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().volume = 0.5f;
            GetComponent<AudioSource>().Pause();
        }
    }
}
