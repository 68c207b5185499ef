/*
 * Drives a UI bar by scaling its indicator horizontally by the ratio pcur/pmax, and reapplies that
 * scale every frame so direct edits to pcur also show.
 */
using UnityEngine;

public class Bar : MonoBehaviour {
	 
	public int pcur;
	public int pmax;
	public Color barColor;
	public GameObject BarIndicator;
	public GameObject BarBack;
	float dx;
	 
	// Use this for initialization
	void Awake () {
		BarIndicator.GetComponent<UnityEngine.UI.Image>().color = barColor;
	}

	public void SetCurrent(int a){
		if (a < 0) {
			pcur = 0;
		} else if (a > pmax) {
			pcur = pmax;
		} else {
			pcur = a;
		}
			
		// For example, pmax 200 and a=50 give dx 0.25, a quarter-width indicator; values outside
		// 0..pmax are clamped before the division.
		dx = (float)pcur / pmax;
		if(dx>1){
			dx=1;
		}else if(dx<0){
			dx=0;
		}
		BarIndicator.transform.localScale =  new Vector3(dx,1,1);
	}

	/// <summary>
	/// Zero or negative maxima are ignored, so the previous pmax stays.
	/// </summary>
	public void SetMax(int a){
		if (a > 0){
			pmax = a;
		}
	}
	     
	// Update is called once per frame
	void Update () {		 
		dx = (float)pcur / pmax;
		 
		if(dx>1){
			dx=1;
		}
		else if(dx<0){
			dx=0;
		}			
		 
		BarIndicator.transform.localScale =  new Vector3(dx,1,1);
	}
}
