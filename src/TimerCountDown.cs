using UnityEngine;

public class TimerCountDown : MonoBehaviour
{
    /// <summary>
    /// The active timer of the loaded scene, or null.
    /// </summary>
    public static TimerCountDown Instance
    {
        get { return FindObjectOfType<TimerCountDown>(); }
    }
}
