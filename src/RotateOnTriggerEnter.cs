/*
 * Tips its rigidbody upward and over on the first playercat trigger entry only.
 */
using UnityEngine;

public class RotateOnTriggerEnter : MonoBehaviour {
	
	bool knocked = false;
	
	void OnTriggerEnter (Collider col) {
		if (knocked != true) {
			if (col.tag == "playercat") {
				knocked = true;
				GetComponent <Rigidbody> ().AddForce (new Vector3 (0f,1400f,0f));
				GetComponent <Rigidbody> ().AddTorque (new Vector3 (30000f,0f,0f));
			}
		}
	}

}
