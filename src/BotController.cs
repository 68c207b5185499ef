/*
 * Controls a roaming animal bot. Awake caches the player and GameManager, squares the follow and
 * attack distances, and derives botType from the object name. During gameplay only, Update moves
 * the bot by its state, switches states at random, chases and bites the player when aggressive,
 * and handles death. ChangeState sets the state and picks each bot type's animation clip. Hitting
 * a BotBorder trigger turns the bot around and calms it, and a DeadForAnimal trigger kills it; a
 * dead bot is destroyed once deadTimer runs out.
 */
using UnityEngine;


public class BotController : MonoBehaviour {
	
	/// <summary>
	/// Type codes stored in botType; every per-type branch compares against these, and a name
	/// matching none of them keeps whatever botType was serialized.
	/// </summary>
	const int CROCODILE = 1;
	const int HIPPO = 2;
	const int RHINO = 3;
	const int ZEBRA = 4;
	const int CHEETAH = 5;
	const int DONKEY = 6;
	const int HORSE = 7;
	const int SHEEP = 8;
	
	public int botType;
	public float distToFollow;
	public float distToAttack;
	public float speedAnimal;
	public int healthCurrent;
	public int healthMax;
	public bool agressive;
	/// <summary>
	/// state 0 is idle with no movement, 1 runs at 5x runSpeed, 2 walks at 3x, and 7 plays the
	/// attack clip without moving until another state is chosen.
	/// </summary>
	public int state;
	public GameObject heddog;
	/// <summary>
	/// When set, movement goes backwards along forward and chasing adds 180 degrees to the facing.
	/// </summary>
	public bool moveback;
	private float runSpeed;
	private float turnSpeed;
	bool isDead;
	private Animation anim;
	private float deadTimer;
	private GameManager gm;
	/// <summary>
	/// Last computed rotation, read back to build a yaw-only rotation.
	/// </summary>
	private Quaternion tq;
	float sqrDistToPlayer;
	Transform trPlayer, trThis;
	PlayerController plc;

	void Awake () {

		
		gm=GameObject.Find("GameManager").GetComponent<GameManager>(); 
		trPlayer = gm.PL.transform;
		trThis = transform;
		plc=GameObject.Find("GameManager").GetComponent<PlayerController>();
		
		// Dead bots linger 30 seconds before removal; a DeadForAnimal trigger shortens this to 3.
		deadTimer=30;
		healthCurrent=healthMax;
		// Squared once here so Update can compare against sqrMagnitude without a square root, e.g.
		// distToFollow 20 becomes 400.
		distToFollow*=distToFollow;
		distToAttack*=distToAttack;
		// Instantiated copies carry the "(Clone)" suffix, so both forms are matched.
		if((name=="BotCrocodile")||(name=="BotCrocodile(Clone)")){
			botType=CROCODILE;
		}else
		if((name=="BotHippo")||(name=="BotHippo(Clone)")){
			botType=HIPPO;
		}else
		if((name=="BotRhino")||(name=="BotRhino(Clone)")){
			botType=RHINO;
		}else
		if((name=="BotZebra")||(name=="BotZebra(Clone)")){
			botType=ZEBRA;
		}else
		if((name=="BotDonkey")||(name=="BotDonkey(Clone)")){
			botType=DONKEY;
		}else
		if((name=="BotCheetah")||(name=="BotCheetah(Clone)")){
			botType=CHEETAH;
		}else
		if((name=="BotHorse")||(name=="BotHorse(Clone)")){
			botType=HORSE;
		}else
		if((name=="BotSheep")||(name=="BotSheep(Clone)")){
			botType=SHEEP;
		}
		anim=GetComponent<Animation>();		
		if(botType==CROCODILE){
			anim.Play("walk");			
		}else			
		if(botType==HIPPO){
			anim.Play("walk");			
		}else			
		if(botType==RHINO){
			anim.Play("walk");			
		}else
		if(botType==ZEBRA){
			anim.Play("walk");			
		}else
		if(botType==CHEETAH){
			anim.Play("walk");
		}else
		if(botType==DONKEY){
			anim.Play("walk");
			}else
		if(botType==HORSE){
			anim.Play("walk");
			}else
		if(botType==SHEEP){
			anim.Play("walk");
			}

	}

	
	/// <summary>
	/// Each enable restarts the bot in walk state 2 directly, so turnSpeed keeps its previous
	/// value, which is zero until ChangeState(1) or ChangeState(2) has run.
	/// </summary>
	void OnEnable(){
		state=2;
		if(botType==CROCODILE){
			anim.Play("walk");			
		}else			
		if(botType==HIPPO){		
			anim.Play("walk");			
		}else			
		if(botType==RHINO){			
			anim.Play("walk");			
		}else
		if(botType==ZEBRA){		
			anim.Play("walk");			
		}else
				if(botType==CHEETAH){		
			anim.Play("walk");			
		}else
		if(botType==DONKEY){		
			anim.Play("walk");			
		}else
		if(botType==HORSE){		
			anim.Play("walk");			
		}else
		if(botType==SHEEP){		
			anim.Play("walk");			
		}
	}
	
	/// <summary>
	/// States 1 and 2 also pick a new random turn rate in degrees per second (up to 65 running, 55
	/// walking), so the bot moves along curves; donkey, horse and sheep play walk for every state.
	/// </summary>
	void ChangeState(int a){
		state=a;
		
		if(a==0){
			if(botType==CROCODILE){
				anim.Play("idleStand");			
			}else			
			if(botType==HIPPO){
				anim.Play("idle1");			
			}else			
			if(botType==RHINO){
				anim.Play("idleBreathe");
			}else			
			if(botType==ZEBRA){
				anim.Play("idleBreathe");
			}else
					if(botType==CHEETAH){
				anim.Play("idle");
			}
			else
			if(botType==DONKEY){
				anim.Play("walk");
			}else
			if(botType==HORSE){
				anim.Play("walk");
			}else
			if(botType==SHEEP){
				anim.Play("walk");
			}								
		}else if(a==1){
			turnSpeed=Random.Range(-65f,65f);
			if(botType==CROCODILE){
				anim.Play("run");			
			}else			
			if(botType==HIPPO){
				anim.Play("run");			
			}else			
			if(botType==RHINO){
				anim.Play("run");			
			}else
			if(botType==ZEBRA){
				anim.Play("galop");
			}else
					if(botType==CHEETAH){
				anim.Play("run");
			}
			else
			if(botType==DONKEY){
				anim.Play("walk");
			}else
			if(botType==HORSE){
				anim.Play("walk");
			}else
			if(botType==SHEEP){
				anim.Play("walk");
			}
		}else if(a==2){	
			turnSpeed=Random.Range(-55f,55f);			
			if(botType==CROCODILE){
				anim.Play("walk");			
			}else			
			if(botType==HIPPO){
				anim.Play("walk");			
			}else			
			if(botType==RHINO){
				anim.Play("walk");			
			}else
			if(botType==ZEBRA){
				anim.Play("walk");			
			}else
					if(botType==CHEETAH){
				anim.Play("walk");			
			}
			else
			if(botType==DONKEY){
				anim.Play("walk");
			}else
			if(botType==HORSE){
				anim.Play("walk");
				}else
			if(botType==SHEEP){
				anim.Play("walk");
				}
					 

		}else if(a==7){
						
			if(botType==CROCODILE){
				anim.Play("biteLow");			
			}else			
			if(botType==HIPPO){
				anim.Play("bite");			
			}else			
			if(botType==RHINO){
				anim.Play("simpleAttack");			
			}else			
			if(botType==ZEBRA){
				anim.Play("getHit");			
			}else
					if(botType==CHEETAH){
				anim.Play("bite");			
			}
			else
			if(botType==DONKEY){
				anim.Play("walk");
			}else
			if(botType==HORSE){
				anim.Play("walk");
				}else
			if(botType==SHEEP){
				anim.Play("walk");
				}
		}
	}

	void Update () {

		// Outside gameplay nothing runs, so bots and their dead timers freeze.
		if(gm.gameState==GameState.gameplay){
			if(!isDead){
				if(healthCurrent>0){

					// Any damage makes the bot aggressive, and this stays until a BotBorder
					// trigger resets it.
					if(healthCurrent<healthMax){
						agressive=true;
					}
					
					if(state==1){
						// Yaw is rebuilt from the y angle alone so the bot stays upright while it
						// turns.
						transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y+turnSpeed*Time.deltaTime,0);
						if(!moveback){
							transform.position = transform.position + transform.forward *  runSpeed *5f * Time.deltaTime; 
						}else{
							transform.position = transform.position - transform.forward *  runSpeed *5f * Time.deltaTime; 
						}
					}else	if(state==2){
						transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y+turnSpeed*Time.deltaTime,0);
						if(!moveback){
							transform.position = transform.position + transform.forward *  runSpeed *3f * Time.deltaTime; 
						}else{
							transform.position = transform.position - transform.forward *  runSpeed *3f * Time.deltaTime; 
						}
					}
					
					// Every 12th frame, states 0, 1 and 2 each get a 1-in-80 chance, so about 3
					// checks in 80 change state.
					if(Time.frameCount % 12==0 ){						
						int rnd =Random.Range(0,80);
						if(rnd==0){
							ChangeState(0);
						}
						if(rnd==1){
							ChangeState(1);
						}
						if(rnd==2){
							ChangeState(2);
						}	
					}
					
					
					
					
					if(gameObject.CompareTag("Animal")){					
						sqrDistToPlayer = (trThis.position - trPlayer.position).sqrMagnitude;
						// Animals farther than about 105 units (the square root of 11000) are
						// destroyed; food uses 9000, about 95 units.
						if(sqrDistToPlayer>11000){
							Destroy(gameObject);
						}
						if((sqrDistToPlayer < distToFollow) ){
							// Chasing happens only within 1 unit of the player's height.
							if(Mathf.Abs(trThis.position.y-trPlayer.position.y)<1){
								if(agressive){
									
									runSpeed=speedAnimal;
									transform.rotation = Quaternion.Euler(0, tq.eulerAngles.y,0);
									// LookRotation can tilt the bot, so its y angle is kept in tq
									// and reapplied flat below.
									transform.rotation =Quaternion.LookRotation(gm.PL.transform.position-transform.position, Vector3.up);
									tq=transform.rotation ;
									
									if(!moveback){
										transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y,0);
									}else{
										transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y+180,0);
									}

									// Every 10th frame there is a 1-in-8 bite attempt, which lands
									// only if heddog is within attack range; a hit takes 2 player
									// health, flashes FadeRed and plays a sound for crocodile,
									// hippo, rhino or zebra only.
									if(Time.frameCount % 10==0){ 
										
										int rnd = Random.Range(0,8);
										if(rnd==0){
											if((heddog.transform.position-trPlayer.position).sqrMagnitude<(distToAttack)){
												plc.healthCurrent-=2;
												GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
												if(botType==CROCODILE){
													plc.SoundPlay("soundDamage");
												}else if(botType==HIPPO){
													plc.SoundPlay("soundDieStag");
												}else if(botType==RHINO){
													plc.SoundPlay("soundDamage");
												}else if(botType==ZEBRA){
													plc.SoundPlay("soundAttackStag");
												}
												ChangeState(7);
											}
										}else if(rnd==1){
											// The values are squared, so doubling the threshold
											// means about 1.41x the distance: distToAttack 3 gives
											// 9, doubled to 18, about 4.24 units.
											if(sqrDistToPlayer<((distToAttack)*2)){
												ChangeState(2);
											}
										}
										// Beyond that range the bot switches to running; inside
										// it, its state changes only by the random pick.
										if(sqrDistToPlayer>((distToAttack)*2)){
											ChangeState(1);
										}					
									}
									// Within about 0.87x the attack distance (0.75 of the squared
									// value), speed drops to a quarter.
									if(sqrDistToPlayer < ((distToAttack)*0.75f)){
											runSpeed=speedAnimal/4;
									}
									else	
									{
											runSpeed=speedAnimal;
									}
								
								}else{
									
									runSpeed=speedAnimal;
								}
							}else{
								
								runSpeed=speedAnimal;
							}
							
						}else{
															
							runSpeed=speedAnimal;
						}					
					}else if(gameObject.CompareTag("food")){						
						sqrDistToPlayer = (trThis.position - trPlayer.position).sqrMagnitude;
						if(sqrDistToPlayer>9000){
							Destroy(gameObject);
						}
						runSpeed=speedAnimal;
					}	
					
				}else{
					
					// Death runs once: isDead sends later frames to the timer branch below. Each
					// type gives 25 XP and bumps its counter; hippos and zebras are retagged food,
					// so BotBorder no longer turns them.
					isDead=true;
					
					if(botType==CROCODILE){
						gm.playerInfo.XP+=25;
						plc.counterCrocodile++;
						anim.Play("death");
						
					}else			
					if(botType==HIPPO){
						gm.playerInfo.XP+=25;
						plc.counterHippo++;
						anim.Play("death");
						gameObject.tag = "food";
						
					}else			
					if(botType==RHINO){
						gm.playerInfo.XP+=25;
						plc.counterRhino++;
						anim.Play("death");
						
					}else			
					if(botType==ZEBRA){
						gm.playerInfo.XP+=25;
						plc.counterZebra++;
						anim.Play("death");
						gameObject.tag = "food";
					}else	
					if(botType==CHEETAH){
						gm.playerInfo.XP+=25;
						plc.counterCheetah++;
						anim.Play("death");
					}else
					if(botType==DONKEY){
						gm.playerInfo.XP+=25;
						plc.counterDonkey++;
						anim.Play("death");
					}else
					if(botType==HORSE){
						gm.playerInfo.XP+=25;
						plc.counterHorse++;
						anim.Play("death");
					}else
					if(botType==SHEEP){
						gm.playerInfo.XP+=25;
						plc.counterSheep++;
						anim.Play("death");
					}
				}	
				
			}else{
				
				// Counts down in seconds while dead, then destroys the bot.
				deadTimer-=Time.deltaTime;
				if(deadTimer<0){
					Destroy(gameObject);
				}
			}	
		}

	}
	
	
	
	/// <summary>
	/// For non-food bots, a border turns the bot 180 degrees and sets healthMax to current health,
	/// so the health-below-max check stops re-arming aggression.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if(!gameObject.CompareTag("food")){
			if((col.gameObject.CompareTag("BotBorder"))){		
				tq=transform.rotation;
				transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y+180,0);
				healthMax=healthCurrent;
				agressive=false;
			}
		}
		
		
		// The bot dies at once with a 3 second removal delay, skipping the XP and counter awards
		// of the normal death path.
		if((col.gameObject.CompareTag("DeadForAnimal"))){		
			isDead=true;
			deadTimer=3;
		}
		
	}

}
