/*
 * Alternates this object's Text between a fixed string and another Text's current text every half
 * second, for as long as a flag stays set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlinkText : MonoBehaviour {

	Text flashingText;

	public Text textToFlash;

	string blankText = string.Empty;
	string staticText = "I'M FLASHING NO MORE";

	bool isBlinking = true;

	// Use this for initialization
	void Start () {
		flashingText = GetComponent<Text>();
		StartCoroutine(BlinkTextNow());
	}
	

	public IEnumerator BlinkTextNow()
	{
		while(isBlinking)
		{
			flashingText.text = staticText;
			yield return new WaitForSeconds (.5f);
			// The source text is read again on every cycle, so later edits to it show up.
			flashingText.text = textToFlash.GetComponent<Text>().text;
			yield return new WaitForSeconds (.5f);
		}
	}

	IEnumerator StopBlinking()
	{
		yield return new WaitForSeconds(5f);
		// The loop only tests this flag at the top of each cycle, so it stops at its next check.
		isBlinking = false;
		flashingText.text = staticText;
	}
}
