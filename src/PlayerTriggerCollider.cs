/*
 * Holds the player's latest trigger contact in coltag and colobj for PlayerController. Touching
 * food locks that contact for 1.2 s, ignoring enters and exits, unless the food moves over 11
 * units away.
 */
using UnityEngine;

public class PlayerTriggerCollider : MonoBehaviour {
	
	public string coltag;
	public GameObject colobj;
	public float freezet;
	public float d;

	void Update () {
		freezet -= Time.deltaTime;
		if (freezet < 0) {
			freezet = 0;
		} else {
			if (freezet >= 0) {
				if (coltag == "food") {
					if (colobj != null) {
						d = Vector3.Distance (colobj.transform.position,transform.position);
						if (d > 11) {
							freezet = 0;
							colobj = null;
							coltag = "null";
						}
					}
				}
			}
		}
	}

	void OnTriggerEnter (Collider col) {
		if (freezet == 0) {
			if (col.gameObject != null) {
				colobj = col.gameObject;
				coltag = col.gameObject.tag;
				if (col.gameObject.tag == "food") {
					freezet = 1.2f;
				}
				// A car contact sets health to 0, which PlayerController's Update treats as death.
				if (col.gameObject.tag == "car") {
                    GameObject.Find("GameManager").GetComponent<PlayerController>().healthCurrent = 0;
				}
			}
			else {
				coltag = "null";
			}
		}
	}
	
	void OnTriggerExit (Collider col) {
		if (freezet == 0) {
			colobj = null;
			coltag = "null";
		}
	}
}
