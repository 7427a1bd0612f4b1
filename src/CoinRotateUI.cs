/*
 * Spins its object one degree per frame around world Y, so the spin speed follows the frame rate.
 */
using UnityEngine;

public class CoinRotateUI : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
		transform.Rotate(0, 1,0,  Space.World);
	}
}
