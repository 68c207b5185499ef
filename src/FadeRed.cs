/*
 * Flashes a UI Image in a set color. StartFade sets its alpha to intensity; during gameplay,
 * Update then lowers alpha by speed per second until it drops below zero, pins it to 0 and stops.
 */
using UnityEngine;

public class FadeRed : MonoBehaviour {
	 
	
	public Color color;
	public bool on;
	public float intensity;
	private GameManager gm;
	public float speed;		 
	private float t=0;
	// Use this for initialization
	void Awake () {
		
		t=0;
		gm=GameObject.Find("GameManager").GetComponent<GameManager>(); 

	}
	
	public void StartFade(){
		
		GetComponent<UnityEngine.UI.Image>().color = new Color(color.r,color.g,color.b,intensity);
		
		
		t=intensity;
		on=true;
	}
	
	void Update(){
		if(gm.gameState==GameState.gameplay){
			if(on){
				// For example, intensity 0.5 and speed 1 clear the overlay in about half a second;
				// leaving gameplay holds the fade where it is.
				t-=Time.deltaTime*speed;
				GetComponent<UnityEngine.UI.Image>().color = new Color(color.r,color.g,color.b,t);
				 
				if(t<0){
					GetComponent<UnityEngine.UI.Image>().color = new Color(color.r,color.g,color.b,0);
					on=false;
				}
			}
		}
	}

}
