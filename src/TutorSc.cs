/*
 * After six seconds the object slides up at 230 units per second; it is destroyed at ten.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour {
    float t = 0;
    void Update() {
        t += Time.deltaTime;
        if (t > 6) {
            transform.localPosition = transform.localPosition + new Vector3(0f,0.2f*1150 * Time.deltaTime,0f);
        }
        if (t > 10) {
            Destroy(gameObject);
        }
    }

}
