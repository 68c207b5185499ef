using UnityEngine;

public class CreateOnAwake : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Resets the local position to the parent origin every frame, not only once.
		GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
	}
}
