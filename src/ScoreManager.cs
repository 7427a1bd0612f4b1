using UnityEngine;

/// <summary>
/// Holds the ride's score; StarCollect adds to it for every coin taken.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public int totalscore;
}
