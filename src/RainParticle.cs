/*
 * Waits for the Player-tagged object to exist, then spawns two rain particle objects at its
 * position. The checks start 2 s after Start, repeat every 0.1 s, and the first success cancels
 * them.
 */
using UnityEngine;

public class RainParticle : MonoBehaviour {
	public GameObject rainParticle;

	void Start(){
		InvokeRepeating ("RainUpdate", 2, 0.1f);
		}

	void RainUpdate(){
		GameObject temp = GameObject.FindGameObjectWithTag("Player");

		if(temp != null) {
			Instantiate(rainParticle, new Vector3(temp.transform.position.x, temp.transform.position.y, temp.transform.position.z), Quaternion.identity);
			Instantiate(rainParticle, new Vector3(temp.transform.position.x, temp.transform.position.y, temp.transform.position.z), Quaternion.identity);
			CancelInvoke ("RainUpdate");
		}
		}
	}
