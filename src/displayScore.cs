/*
 * Keeps a UI Text showing the saved PlayerTotalCoin, re-reading it every 0.1 seconds, so changes
 * such as the unlock countdown appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class displayScore : MonoBehaviour
{

    Text cointext;
    int plCoin;

    void Start()
    {

        cointext = GetComponent<Text>();
        plCoin = PlayerPrefs.GetInt("PlayerTotalCoin");
        Debug.Log(">>>>>>>>>>>>>>>>>>................... " + plCoin);
        InvokeRepeating("ScoreUpdate", 0.1f, 0.1f);
    }

    void ScoreUpdate()
    {
        plCoin = PlayerPrefs.GetInt("PlayerTotalCoin");
        cointext.text = plCoin.ToString();
    }
}
