/*
 * When on, checks five objects tagged dino per frame in turn. Ones at or beyond dist are
 * deactivated and inactive ones within dist are reactivated. The list is taken once in Awake, so
 * later dinos are not included.
 */
using UnityEngine;

public class optimizeLOD : MonoBehaviour {
	
	private int index =0;
	public float dist;
	public bool on = false;
	int a;
	GameObject[] dinos;
	Vector3 vdist;
	
	void Awake () {
		dinos = GameObject.FindGameObjectsWithTag ("dino");
		Debug.Log ("<color=red>OBJS:"+dinos.Length+"</color>");
	}
	
	void Update () {
		if (on == true) {
			for (a = 1; a <= 5; a++) {
				index++;
				if (index >= dinos.Length) {
					index=0;
				}
				if (dinos[index] != null) {
					vdist = dinos[index].transform.position - transform.position;
					if (dinos [index].activeSelf) {
						if (vdist.magnitude >= dist) {
							dinos [index].SetActive (false);
						}
					} else {
						if (vdist.magnitude <= dist) {
							dinos [index].SetActive (true);
						}
					}
				}
			}
		}
	}

}
