/*
 * Opens the Android share sheet with a fixed subject and message after playing a click sound. The
 * click follows the same isMusic rule used by the other menu scripts.
 */
using UnityEngine;

public class ShareApp : MonoBehaviour {

	public AudioClip buttonSound;
	private string music;
	public AudioClip CoinSound;
	private string isMusicOn;

    string subject = "MotoCross - Highway Riding";
    string body = "PLAY THIS AWESOME GAME. GET IT ON THE PLAYSTORE AT https://play.google.com/store/apps/details?id=com.AlmeVel.Xtreme_Moto_HIghway";

    public void shareText()
    {

		PlayButtonSound();
        // Builds an ACTION_SEND intent of type text/plain that carries the subject and body as
        // extras. These Java calls only work in an Android build.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        // UnityPlayer.currentActivity supplies the Activity that startActivity must be called on.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);
    }

public void PlayButtonSound()
{
isMusicOn = PlayerPrefs.GetString("isMusic");
// Only the exact string True plays the click. Any other value sets the clip and pauses the source.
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
}
