/*
 * Drives the player each frame while the game manager is in gameplay: it reads the joystick from
 * GameManager, moves and turns the player, runs swimming and air, ticks food and energy, picks the
 * animation, and checks the level's win and death conditions. Health, energy, food and air live in
 * this component's int fields and are pushed to the Bar widgets every frame. XP, level and the
 * saved stats live in gm.playerInfo. Jump, eat and attack run one at a time: each sets a countdown
 * (jumpf, eatf, attackf), AnimUpdate runs it down, and movement and actions wait until all three
 * are zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public GameObject swimBtn, goBarOO;
	public GameObject player;
	public GameObject[] foods,animals;
	public GameObject FadeRed,FadeRedOO;
	public float runSpeed, turnSpeed, attackSpeed, jumpSpeed;
	public Transform trJump, trForward, trCenter;
	public int healthMax, healthCurrent, energyMax, energyCurrent, foodMax, foodCurrent,airCurrent;
	public Bar barHealth, barEnergy, barFood, barOO,barHealthE, barEnergyE, barFoodE;
	public Text counterXP,counterLEVEL, winXP,evolveXP;
    public int PPL;
	public float jumptimer, jumpf;
	public bool inair=false;
	public float eattimer,eatf;
	public float attacktimer, attackf;
	
	public PlayerTriggerCollider PTC;
	public GameObject btnFood;
	public int counterCrocodile,counterHippo,counterRhino,counterZebra,counterCheetah,counterDonkey,counterHorse,counterSheep,counterFish;
	private Animation anim;
	public int animstate;
	public Text TEXTMISS;
	public Sprite[] SPRITEMISS;
	public GameObject textmission;
    public GameObject[] tutorials;
	private GameManager gm;
	private float foodTimer,levelUps=0;
	private float btnTimer,trForwardTimer, airTimer = 0f;
	private bool swimbool = false;
	private float energyTimer;
	public Transform L1TR,L2TR;
	
	/// <summary>
	/// Each sound name must match a scene object that has an AudioSource.
	/// </summary>
	public void SoundPlay (string s) {
		Debug.Log ("snd:"+s);
		GameObject.Find (s).GetComponent<AudioSource> ().Play ();
	}
	
	/// <summary>
	/// Runs after Awake has set gm; on level 1 it pauses the game and shows tutorial panel 8.
	/// </summary>
	void Start(){
        if (gm.playerInfo.LevelCurrent == 1)
        {
            gm.ChangeState("Pause");
            tutorials[8].SetActive(true);
        }
		Debug.Log ("<color=green><b>Level "+gm.playerInfo.LevelCurrent+" was loaded...</b></color>");
	}

	/// <summary>
	/// Trades XP for +5 on a saved stat: health costs 50, energy 20, food 100. A purchase is
	/// refused when XP is short or the bar already equals its max. The new value is written to
	/// playerInfo so it carries to the next level.
	/// </summary>
	public void BuyXP (string s) {
		if (s == "health") {
			if (gm.playerInfo.XP >= 50 && barHealthE.pcur!=barHealthE.pmax) {
				gm.playerInfo.XP -= 50;
				barHealthE.SetCurrent (barHealthE.pcur+5);
				gm.playerInfo.PHEALTH=barHealthE.pcur;
			}
		} else if (s == "energy") {
			if (gm.playerInfo.XP >= 20 && barEnergyE.pcur!=barEnergyE.pmax) {
				gm.playerInfo.XP -= 20;
				barEnergyE.SetCurrent (barEnergyE.pcur+5);
				gm.playerInfo.PENERGY=barEnergyE.pcur;
			}
		} else if (s == "food") {
			if (gm.playerInfo.XP >= 100 && barFoodE.pcur!=barFoodE.pmax) {
				gm.playerInfo.XP -= 100;
				barFoodE.SetCurrent (barFoodE.pcur+5);
				gm.playerInfo.PFOOD=barFoodE.pcur;
			}
		}
		evolveXP.text = "XP "+gm.playerInfo.XP.ToString ();
	}

	/// <summary>
	/// Sets gm and restores saved stats before any Start or Update reads them.
	/// </summary>
	void Awake (){
		goBarOO = GameObject.Find ("BarOO");
		barOO = goBarOO.GetComponent<Bar> ();
		animals = GameObject.FindGameObjectsWithTag ("Animal");
		foods = GameObject.FindGameObjectsWithTag ("food");
		FadeRed = GameObject.Find ("FadeRed");
        FadeRedOO = GameObject.Find("FadeRedOO");
		gm = GetComponent<GameManager>();
		anim = GameObject.Find("MeshPlayer").GetComponent<Animation>();
		animstate = 0;
		jumptimer = 0.8f;
		eattimer = 1f;
		attacktimer = 0.8f;
		barHealth.SetMax(healthMax);
		barEnergy.SetMax(energyMax);
		barFood.SetMax(foodMax);
		barOO.SetMax (100);
		gm.LoadPlayerData();
		healthCurrent = gm.playerInfo.PHEALTH;
		energyCurrent = gm.playerInfo.PENERGY;
		foodCurrent = gm.playerInfo.PFOOD;
		airCurrent=100;
		gm.playerInfo.XP = 0;
        PPL = gm.playerInfo.PLEVEL;
		if (gm.playerInfo.PLEVEL <= 1) {
			gm.playerInfo.PLEVEL=1;
		}
		// Saved health of zero or less means the last run ended in death. Stats restart at 25 and
		// the level drops by one, floored at 1, so 3 becomes 2 and 1 stays 1.
		if (healthCurrent <= 0) {
			gm.playerInfo.PHEALTH=25;
			gm.playerInfo.PENERGY=25;
			gm.playerInfo.PFOOD=25;
			healthCurrent = gm.playerInfo.PHEALTH;
			energyCurrent = gm.playerInfo.PENERGY;
			foodCurrent = gm.playerInfo.PFOOD;
			gm.playerInfo.PLEVEL--;
			if (gm.playerInfo.PLEVEL <= 1) {
				gm.playerInfo.PLEVEL=1;
			}
		}
		barHealth.SetCurrent(healthCurrent);
		barEnergy.SetCurrent(energyCurrent);
		barFood.SetCurrent(foodCurrent);
		barOO.SetCurrent(airCurrent);
		gm.playerInfo.XP = 0;
		if (gm.playerInfo.LevelCurrent == 1) {
			textmission.GetComponent<Text>().text = "Find and kill zebra";
		} else if (gm.playerInfo.LevelCurrent == 2) {
			textmission.GetComponent<Text>().text = "Find and kill 2 hippopotamus";
		} else if (gm.playerInfo.LevelCurrent == 3) {
			textmission.GetComponent<Text>().text = "Kill 4 rhino";
		} else if (gm.playerInfo.LevelCurrent == 4) {
			textmission.GetComponent<Text>().text = "Kill 7 zebras";
		} else if (gm.playerInfo.LevelCurrent == 5) {
			textmission.GetComponent<Text>().text = "Kill 10 zebras";
		} else if (gm.playerInfo.LevelCurrent == 6) {
			textmission.GetComponent<Text>().text = "Kill 10 rhinos and 10 zebras";
		}  else if (gm.playerInfo.LevelCurrent == 7) {
			textmission.GetComponent<Text>().text = "Kill 25 crocodiles";
		}  else if (gm.playerInfo.LevelCurrent == 8) {
			textmission.GetComponent<Text>().text = "YOU MUST SURVIVE!";
			GameObject.Find("btnMis").SetActive(false);
		}
		TEXTMISS.text = textmission.GetComponent<Text>().text;
		// Odd levels start at L1TR and even levels at L2TR.
		if (gm.playerInfo.LevelCurrent % 2 == 1) {
			player.transform.position = L1TR.transform.position;
		} else {
			player.transform.position = L2TR.transform.position;
		}
	}

	public int GetXP () {
		return gm.playerInfo.XP;
	}

	public void SetXP (int x) {
		gm.playerInfo.XP = x;
	}

	public int GetPLEVEL () {
		return gm.playerInfo.PLEVEL;
	}
	
	public void SetPLEVEL (int x) {
		gm.playerInfo.PLEVEL = x;
	}

	/// <summary>
	/// Integer division by ten, so 57 XP gives level 5.
	/// </summary>
	public void UpdateXP () {
		SetPLEVEL (GetXP () / 10);
	}

	/// <summary>
	/// Picks idle or walk only when no action countdown runs and the stick is within 0.1 of centre
	/// vertically. A sideways push of 0.6 or more shows walk while turning in place.
	/// </summary>
	public void RotatePlayer (){
		if (jumpf == 0f)
			if (eatf == 0f)
				if (attackf == 0f)
					if (Mathf.Abs (gm.JoyPos.y) < 0.1f){
						if (Mathf.Abs (gm.JoyPos.x) < 0.6f) {
							animstate = 0;
						} else {
							animstate = 5;
						}
					}
		
		// Above the water line at y -10.5 the turn rate is doubled.
		if (player.transform.position.y >- 10.5f) { //-10.5
			player.transform.Rotate (new Vector3 (0f, (gm.JoyPos.x) * turnSpeed*2, 0f));
		} else {
			player.transform.Rotate (new Vector3 (0f, (gm.JoyPos.x) * turnSpeed, 0f));
		}
	}
	
	public void SwimSet (bool b) {
		swimbool = b;
	}

	/// <summary>
	/// airTimer wraps to zero after 0.75 s, and only that frame changes air, so air moves in steps,
	/// not every frame.
	/// </summary>
	public void Swim() {
		airTimer+=Time.deltaTime;
		if (airTimer > 0.75f) {
			airTimer=0f;
		}
		if (player.transform.position.y <= -10.5f) {
			if (airTimer == 0f) {
				// Each underwater step costs 2 air, so 100 air lasts 50 steps. Past that, air
				// clamps at 0 and each step costs 2 health.
				airCurrent-=2;
				if (airCurrent<20) {
					FadeRedOO.GetComponent<FadeRed>().StartFade();
					FadeRed.GetComponent<FadeRed>().StartFade();
				}
				if (airCurrent<0) {
					airCurrent=0;
					healthCurrent-=2;
				}
			}
			if (swimbool == true) {
				if (player.transform.position.y <= -10.5f) {
					player.transform.Translate(transform.forward * runSpeed * Time.deltaTime);
				} else {
					swimbool = false;
				}
			} else
				swimbool=false;
			if (jumpf == 0f)
				if (eatf == 0f)
					if (attackf == 0f)
						animstate = 1;
			// The activeSelf checks make the button and fog switch once per water entry or exit,
			// not every frame.
			if (swimBtn.activeSelf == false) {
				swimBtn.SetActive (true);
				RenderSettings.fogEndDistance=100f;
			}
		} else {
			if (airTimer == 0f) {
				// Each dry step refills 10 air, capped at 100, so an empty tank refills in 10
				// steps.
				airCurrent+=10;
				if (airCurrent>100) {
					airCurrent=100;
				}
			}
			if (swimBtn.activeSelf == true) {
				swimBtn.SetActive (false);
				RenderSettings.fogEndDistance=140f;
			}
		}
	}
	
	/// <summary>
	/// On land the stick's vertical axis moves the player along its facing, backward at half speed.
	/// Underwater, gravity is off, the stick steers up and down, and a constant 2 units per second
	/// sink applies.
	/// </summary>
	public void MovePlayer() {
		if (jumpf == 0f)
			if (eatf == 0f)
				if (attackf == 0f) {
					if (player.transform.position.y > -10.5f) { //-10.5
						player.GetComponent <Rigidbody> ().useGravity = true;
		        		if (gm.JoyPos.y > 0.2f) {
									animstate = 1;
								}
			        	if (gm.JoyPos.y > 0) {
							player.transform.Translate (transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y);
						} else if (gm.JoyPos.y < 0.2f) {
							animstate = 5;
							player.transform.Translate (transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y/2);
						}
					} else {
						player.transform.Translate (transform.forward * Mathf.Abs (gm.JoyPos.y) * Time.deltaTime*5);
						player.transform.Translate (Vector3.up * runSpeed * gm.JoyPos.y * Time.deltaTime);
						player.transform.Translate (Vector3.down * Time.deltaTime*2);
						player.GetComponent <Rigidbody> ().useGravity = false;
					}
				}
	}
	
	/// <summary>
	/// Costs 5 energy, floored at 0, and starts the attack countdown. Since attackf was just set to
	/// attacktimer, the hit check in this call deals 5 damage to a touching Animal's BotController.
	/// </summary>
	public void PlayerAttack() {
		if (jumpf == 0f)
			if (eatf == 0f)
				if (attackf == 0f) {
					SoundPlay ("soundPlayerAttack");
					energyCurrent -= 5;
					if (energyCurrent < 0) {
						energyCurrent = 0;
					}
					attackf = attacktimer;
					Debug.Log (PTC.coltag + attackf);
					if (attackf > 0.2 && PTC.coltag == "Animal"){
						if (PTC.colobj != null) {
							PTC.colobj.GetComponent<BotController>().healthCurrent-= 5;
						}
						// Integer Random.Range excludes the upper bound, giving 1 to 3, so
						// soundDamage3 plays one time in three.
						if (Random.Range (1,4) == 2){
							SoundPlay("soundDamage3");
						} else {
							SoundPlay("soundDamage2");
						}
					 }
					animstate = 4;
					player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
				}
	}
	
	/// <summary>
	/// Only starts the eat countdown; DinoEvents, which shows the food button, does the eating.
	/// </summary>
	public void PlayerFood() {
		if (btnFood.activeSelf == true)
			if (jumpf == 0f)
				if (eatf == 0f)
					if (attackf == 0f) {
						animstate = 3;
						eatf = eattimer;
	               		Debug.Log ("FOOD+");
					}
	}
		
	public void PlayerJump() {
		if (jumpf == 0f)
			if (eatf == 0f)
				if (attackf == 0f) {
						animstate = 1;
						SoundPlay("soundJump");
						jumpf = jumptimer;
				}
	}
	
	/// <summary>
	/// Food is eaten on the first frame with eatf above 0.2, the first 0.8 s of the 1 s timer,
	/// while touching food. It gives 5 health, 5 energy and 10 food, uncapped here.
	/// </summary>
	public void DinoEvents () {
		if (PTC.coltag == "food") {
			if (PTC.colobj != null) {
				btnFood.SetActive(true);
				if (eatf > 0.2f) {
					healthCurrent+=5;
					energyCurrent+=5;
					foodCurrent+=10;
					// SpawnBot names spawned fish BotFish, which this check counts.
					if (PTC.colobj.name == "BotFish") {
						counterFish++;
						Debug.Log ("Fish eat");
					}
					Destroy(PTC.colobj);
					btnFood.SetActive(false);
					SoundPlay("soundEat");
				}
			}
		} else {
			btnFood.SetActive(false);
		}
	}
	
	public void AnimUpdate () {
		jumpf-=Time.deltaTime;
		if (jumpf < 0f) {
			inair=false;
			jumpf=0f;
		}
		// inair fires the jump impulse once per countdown: it is set on the first frame and
		// cleared when the countdown ends.
		if (inair == false && jumpf > 0) { 
			//если нету в воздухе И в прыжке
			inair = true;
			// The jump heads from the player toward trJump, scaled by jumpSpeed times 0.7.
			player.GetComponent <Rigidbody>().velocity = (trJump.position - player.transform.position)*jumpSpeed*0.7f;
		}
		eatf-=Time.deltaTime;
		if (eatf < 0f) {
			eatf=0f;
		}
		attackf-=Time.deltaTime;
		if (attackf < 0f) {
			attackf=0f;
		} else {
			animstate=4;
		}
		//-10.5
		if (player.transform.position.y <= -10.5f) {
			anim.CrossFade ("swim");
		} else if (animstate == 0) {
			anim.CrossFade ("idle");
		} else if (animstate == 1) {
			anim.CrossFade ("run");
		} else if (animstate == 2) {
			anim.CrossFade ("bite");
		} else if (animstate == 3) {
			anim.CrossFade ("bite");
		} else if (animstate == 4) {
			anim.CrossFade ("bite");
		} else if (animstate == 5) {
			anim.CrossFade ("walk");
		}
	}


	/// <summary>
	/// Saves this level's health, energy and food as the stats carried forward, updates the evolve
	/// screen, then hands off to gm.Win.
	/// </summary>
	public void WINWIN () {
		barHealthE.SetCurrent (barHealth.pcur);
		barEnergyE.SetCurrent (barEnergy.pcur);
		barFoodE.SetCurrent (barFood.pcur);
		gm.playerInfo.PHEALTH=barHealth.pcur;
		gm.playerInfo.PENERGY=barEnergy.pcur;
		gm.playerInfo.PFOOD=barFood.pcur;
		SoundPlay("soundWin");
		GameObject.Find("GameMenu").SetActive(false);
		winXP.text = "XP "+GetXP ().ToString ();
		evolveXP.text = "XP "+GetXP ().ToString ();
		gm.Win ();
	}

	/// <summary>
	/// trForward is thin only on the one frame per second when its timer wraps.
	/// </summary>
	void Update () {
        trForward.localScale = new Vector3 (0.35f,1f,0.27f);
        trForwardTimer += Time.deltaTime;
        if (trForwardTimer > 1f) {
            trForwardTimer=0f;
            trForward.localScale = new Vector3 (0.35f,1f,0.01f);
        } 

        btnTimer += Time.deltaTime;
        if ( btnTimer > 1f) {
            btnTimer = 0f;
        }
		if (gm.gameState == GameState.gameplay) {
			// Level-ups come at XP above 300, 600, 1000, 1500 and 2000, each once, tracked by
			// levelUps. The else-if allows one per frame, so XP jumping to 700 gives two level-ups
			// over two frames.
			if (levelUps == 0 && gm.playerInfo.XP > 300) {
				levelUps++;
				gm.playerInfo.PLEVEL += 1;
				SoundPlay("soundCoin");
			} else if (levelUps == 1 && gm.playerInfo.XP > 600) {
				levelUps++;
				gm.playerInfo.PLEVEL += 1;
				SoundPlay("soundCoin");
			} else if (levelUps == 2 && gm.playerInfo.XP > 1000) {
				levelUps++;
				gm.playerInfo.PLEVEL += 1;
				SoundPlay("soundCoin");
			} else if (levelUps == 3 && gm.playerInfo.XP > 1500) {
				levelUps++;
				gm.playerInfo.PLEVEL += 1;
				SoundPlay("soundCoin");
			} else if (levelUps == 4 && gm.playerInfo.XP > 2000) {
				levelUps++;
				gm.playerInfo.PLEVEL += 1;
				SoundPlay("soundCoin");
			}


			// Every 4 s food drops by 1; at zero, each tick costs 1 health instead.
			foodTimer+=Time.deltaTime;
			if (foodTimer > 4f) {
				foodTimer=0f;
				foodCurrent--;
				if (foodCurrent<=0) {
					healthCurrent--;
					foodCurrent=0;
				}
			}

			// Air shows the previous frame's value because Swim runs last.
			barHealth.SetCurrent(healthCurrent);
			barEnergy.SetCurrent(energyCurrent);
			barFood.SetCurrent(foodCurrent);
			barOO.SetCurrent (airCurrent);
			counterXP.text = gm.playerInfo.XP.ToString ();
			counterLEVEL.text = gm.playerInfo.PLEVEL.ToString ();
			AnimUpdate ();
			DinoEvents ();
			if (gm.JoyPos.x < 0.0f) {
				RotatePlayer ();
			} else if (gm.JoyPos.x > 0) {
				RotatePlayer ();
			}
			
			if (gm.JoyPos.x == 0 && gm.JoyPos.y == 0) {
				GameObject.Find ("SingleJoyBack").GetComponent<GUITexture> ().color = new Color (1f, 1f, 1f, 0f);
			} else {
				GameObject.Find ("SingleJoyBack").GetComponent<GUITexture> ().color = new Color (1f, 1f, 1f, 0.1f);
			}
			
			if (gm.JoyPos.y > 0.1f || gm.JoyPos.y < 0.2f) {
				MovePlayer ();
			}
			
			if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0 && eatf == 0 && jumpf == 0) {
				animstate = 0;
			}
			// A centred stick regains 1 energy per 0.15 s up to 100. A forward push above 0.5
			// spends 1 per 0.3 s down to 0. Other stick positions leave energy unchanged.
			energyTimer += Time.deltaTime;
			if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0) {
				//RUN SPEED
				if (energyTimer > 0.15f) {
					energyTimer = 0f;
					energyCurrent ++;
					if (energyCurrent >= 100) {
						energyCurrent = 100;
					}
				}
			} else {
				if (gm.JoyPos.y > 0.5f) {
					if (energyTimer > 0.3f) {
						energyTimer = 0f;
						energyCurrent --;
						if(energyCurrent <= 0) {
							energyCurrent = 0;
						}
					}
				}
			}
			// 90 energy gives speed 18; 0 gives 8.
			runSpeed = energyCurrent/9f+8f;
			if (healthCurrent <= 0) {
				gm.playerInfo.PHEALTH=25;
				gm.playerInfo.PENERGY=25;
				gm.playerInfo.PFOOD=25;
				healthCurrent = 25;
				foodCurrent = 25;
				energyCurrent = 25;
				SoundPlay ("soundDie");
				gm.Lose ();
			}

			// Targets compare against kill counters, so level 2's counterHippo above 1 means two
			// hippos.
			if (gm.playerInfo.LevelCurrent == 1) { //LEVEL 1
				if (counterZebra > 0) {
					WINWIN ();
				}
			} else if (gm.playerInfo.LevelCurrent == 2) { //LEVEL 2
				if (counterHippo > 1) {
					WINWIN ();
				}
			} else if (gm.playerInfo.LevelCurrent == 3) { //LEVEL 3
				if (counterRhino > 3) {
					WINWIN ();
				}
			} else if (gm.playerInfo.LevelCurrent == 4) { //LEVEL 4
				if (counterZebra > 6) {
					WINWIN ();
				}
			} else if (gm.playerInfo.LevelCurrent == 5) { //LEVEL 5
				if (counterZebra > 9) {
					WINWIN ();
				}
			} else if (gm.playerInfo.LevelCurrent == 6) { //LEVEL 6
				if (counterZebra > 9) {
					if (counterRhino > 9) {
						WINWIN ();
					}
				}
			} else if (gm.playerInfo.LevelCurrent == 7) { //LEVEL 7
				if (counterCrocodile >= 25) {
					WINWIN ();
				}
			} else if (gm.playerInfo.LevelCurrent == 8) { //LEVEL 8
				if (counterZebra >= 1000) {
					WINWIN ();
				}
			}
			Swim ();
		}
	}
}
