using UnityEngine;

public class optimizeLOD : MonoBehaviour {
	
	private int x =0;
	public float dist;
	public bool on = false;
	int a;
	GameObject[] g;
	Vector3 vdist;
	
	void Awake () {
		g = GameObject.FindGameObjectsWithTag ("dino");
		Debug.Log ("<color=red>OBJS:"+g.Length+"</color>");
	}
	
	void Update () {
		if (on == true) {
			for (a = 1; a <= 5; a++) {
				x++;
				if (x >= g.Length) {
					x=0;
				}
				if (g[x] != null) {
					vdist = g[x].transform.position - transform.position;
					if (g [x].activeSelf) {
						if (vdist.magnitude >= dist) {
							g [x].SetActive (false);
						}
					} else {
						if (vdist.magnitude <= dist) {
							g [x].SetActive (true);
						}
					}
				}
			}
		}
	}

}
