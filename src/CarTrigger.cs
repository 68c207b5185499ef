/*
 * Hides the carm renderers on Awake. Once a playercat-tagged object enters the trigger, the car
 * moves one local unit forward on that entry and on every later entry by any collider.
 */
using UnityEngine;

public class CarTrigger : MonoBehaviour {

	public GameObject car;
	public GameObject[]  carm;
	bool act;
	void Awake(){
		for(int i =0;i< carm.Length;i++){
			carm[i].GetComponent<Renderer>().enabled=false;
		}
	}
	void OnTriggerEnter(Collider col){
		if(!act){
			if(col.gameObject.tag=="playercat"){
				act=true;
			}
		}		
		if(act){
			car.transform.Translate(Vector3.forward);
		}
			
	}
}
