/*
 * Shows a bot's health as segments: each frame, segment i appears lit (ind) or empty (indb) by the
 * health ratio, and the indicator turns to face the Camera object.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour {

	GameObject cam;

	public BotController botc;
	public GameObject[] ind;
	public GameObject[] indb;
	public float proc;
	// Use this for initialization
	void Awake () {
		cam=GameObject.Find("Camera");
	}
	
	// Update is called once per frame
	void Update () {

		for(int i =0;i< ind.Length ;i++){
			// Each tenth of health lights one segment, and the 0.1 offset rounds exact multiples
			// down: 50 of 100 gives 4.9, lighting segments 0 to 4.
			proc=(float)botc.healthCurrent/botc.healthMax*10-0.1f;
			if(proc>i){
				ind[i].SetActive(true);
				indb[i].SetActive(false);
			}else{
				ind[i].SetActive(false);
				indb[i].SetActive(true);
			}
		}
		transform.LookAt(cam.transform.position);
	}
}
