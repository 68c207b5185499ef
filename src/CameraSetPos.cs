/*
 * Puts the camera two units above Player with its rotation, once at start.
 */
using UnityEngine;

public class CameraSetPos : MonoBehaviour {
	
	void Start () {
		transform.position = GameObject.Find ("Player").transform.position+new Vector3 (0f,2f,0f);
		transform.rotation = GameObject.Find ("Player").transform.rotation;
	}
}
