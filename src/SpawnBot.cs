/*
 * Marks a spawn point, hides its mesh, and once per second rolls 1 to 59. A point below y -100.5
 * is a fish point and spawns BotFish on a roll of 1 or 2. Other points spawn one of five land
 * bots, each on one roll value. Spawned bots go under _Bots and are named after their resource so
 * other code can match them.
 */
using UnityEngine;

public class SpawnBot : MonoBehaviour {
	PlayerController plc;
	Transform pl;
	float d,minDist,t,timer;
	int max=7;
	GameObject bot;
	int rnd;
	float dhi = 10000f,dlow = 400f;
	Transform trBots;
	
	void Awake () {
		timer = 1;
		trBots = GameObject.Find ("_Bots").transform;
		pl = GameObject.Find ("Player").transform;
		plc = GameObject.Find ("GameManager").GetComponent<PlayerController> ();
		Destroy (GetComponent<MeshRenderer> ());
		Destroy (GetComponent<MeshFilter> ());
		if (transform.position.y < -100.5f) {
			isFish = true;
		}
	}
	
	public bool isFish = false;
	
	void Start () {
		plc.animals = GameObject.FindGameObjectsWithTag ("Animal");
	}

	void CreateBot (string botName,float h) {
		// Squared distances, so 400 and 10000 bound the player distance to 20 to 100 units.
		d = (transform.position - pl.position).sqrMagnitude;
		if (d < dhi) {
			if (d>dlow) {
				plc.animals = GameObject.FindGameObjectsWithTag ("Animal");
				if (plc.animals.Length >= 0) {
					// Spawns only while fewer than 7 Animal-tagged objects exist and the nearest
					// is over 13 units away.
					if (plc.animals.Length < max) {
						minDist = 99999f;
						for (int a=0;a<plc.animals.Length;a++) {
							d = Vector3.Distance (plc.animals[a].transform.position,transform.position);
							if (d > 0.001f) {
								if (d < minDist) {
									minDist = d;
								}
							}
						}
						if (minDist > 13f) {
							bot = Instantiate ((Resources.Load (botName)) as GameObject, transform.position + new Vector3 (0, h, 0), Quaternion.Euler (new Vector3 (0f, Random.Range (0, 359), 0f))) as GameObject;
							bot.transform.SetParent(trBots);
							bot.name = botName;
							Debug.Log ("<color=green>Created bot name: </color>"+botName);
						}
					}
				} 
			}
		}
	}

	void Update () {
		t += Time.deltaTime;
		if (t > timer) {
			t = 0;
			rnd = Random.Range (1, 60);
			if (isFish) {
				if (rnd < 3) {
					CreateBot ("BotFish",Random.Range(-1f,1f));
				}
			} else {
				if (rnd == 2) {
					CreateBot ("BotCrocodile",0.5f);
				} else if (rnd == 3) {
					CreateBot ("BotHippo",0.5f);
				} else if (rnd == 4) {
					CreateBot ("BotRhino",0.5f);
				} else if (rnd == 5) {
					CreateBot ("BotZebra",0.5f);
				} else if (rnd == 6) {
					CreateBot ("BotCheetah",0.5f);
				}
			}
		}
	}
	
}
