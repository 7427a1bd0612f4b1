using UnityEngine;

/// <summary>
/// The menu's background music. RainSound already plays it from the saved setting; this adds the
/// instance that SoundUI calls after the setting changes.
/// </summary>
public class MusicManager : RainSound
{
    public static MusicManager Instance
    {
        get { return FindObjectOfType<MusicManager>(); }
    }
}
