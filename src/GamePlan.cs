/*
 * Drives enemy, boss and power-up spawning from the "currmission" and "level" PlayerPrefs values.
 * Start maps the mission to its first level and sets how many of each power-up may appear. Each
 * frame, unless a boss is active, Update hands control to the method for the current mission. That
 * method adds frame time to the shared counter and, once it passes spawnRate, instantiates one
 * enemy chosen by level and starts any power-up coroutine not already running. Each coroutine
 * waits, spawns one item and lowers its count, so power-ups stop once their counts reach zero.
 */
using UnityEngine;
using System.Collections;

public class GamePlan : MonoBehaviour {
	//height of the level
	public float minHeight;
	public float maxHeight;
	
	//the enemies
	public GameObject[] Enemies;
	/// <summary>
	/// These spawn at spawnerLeft with rotation (-90, 0, 180), and indices 0 to 3 and 5 to 9 are
	/// drawn, so at least 10 entries are needed.
	/// </summary>
	public GameObject[] RightEnemies;

	//the chains
	public GameObject[] Chains;
	
	//bosses
	public GameObject[] Bosses;
	/// <summary>
	/// spawnBoss reads fixed slices 0 to 3, 4 to 5, 6 to 7 and 8 to 10, so at least 11 entries are
	/// needed.
	/// </summary>
	public GameObject[] BossCompanions;
	
	/// <summary>
	/// PickupSpawn receives level minus one, so level 1 uses entry 0 and each level reads its own
	/// entry.
	/// </summary>
	public GameObject[] Pickups;
	public GameObject Life;
	public GameObject SafeZone;

	//where they spawn from
	public GameObject spawnerRight;
	public GameObject spawnerLeft;
	
	//how often they spawn
	public float spawnRate;

	//need a counter
	float counter;

	// To limit the ocurrence of the power ups
	public int lifeCounter;
	/// <summary>
	/// Each counter is both how many of that item may still spawn and the divisor of its
	/// coroutine's wait; updatingLevelsCounters overwrites them only below level 11.
	/// </summary>
	public int shieldCounter;
	public int pickupCounter;

	// power up bools
	bool isPickUp;
	/// <summary>
	/// With isPickUp, these flags are set before their coroutine starts and cleared only after an
	/// item spawns, so at most one coroutine per kind runs; if the count is already zero the
	/// coroutine ends without clearing its flag, and that kind never starts again.
	/// </summary>
	bool isLifeUp;
	bool isSafeUp;
	/// <summary>
	/// While true, Update skips all mission spawning; spawnBoss sets it and BossKilled clears it.
	/// </summary>
	bool isBoss;

	// Use this for initialization
	void Start () {
		print (PlayerPrefs.GetInt("level")+"\n mission "+PlayerPrefs.GetInt ("currmission"));

		// Missions 2 to 5 reset level to 1, 6, 11 or 16, so each start begins at the first level
		// of the mission; any other mission value leaves level as stored.
		if (PlayerPrefs.GetInt("currmission") == 2) {
			PlayerPrefs.SetInt ("level", 1);
		} else if (PlayerPrefs.GetInt("currmission") == 3) {
			PlayerPrefs.SetInt ("level", 6);
		} else if (PlayerPrefs.GetInt("currmission") == 4) {
			PlayerPrefs.SetInt ("level", 11);
		} else if (PlayerPrefs.GetInt("currmission") == 5) {
			PlayerPrefs.SetInt ("level", 16);
		}
		//decide what points to get
		updatingLevelsCounters ();
	}

	/// <summary>
	/// Each call removes deltaTime/80 while spawnRate is above 0.01; at 60 fps that is about 0.0002
	/// seconds, so roughly 4800 calls shorten the interval by one second.
	/// </summary>
	public void speedUp(){
		if (spawnRate > 0.01f) {
			spawnRate -= Time.deltaTime/80; 		
		}
	}

	public void BossKilled(){

		isBoss = false;
		// Update reads currmission every frame, so from the next frame it runs the following
		// mission method, which spawns only if level lies within that mission's range.
		PlayerPrefs.SetInt("currmission", PlayerPrefs.GetInt("currmission") + 1);
		print ("Boss Killed");

	}

	/// <summary>
	/// Levels 1 to 3 set one pickup, 4 to 5 one of each kind, and 6 to 10 one pickup, two lives and
	/// two shields; at level 11 and above all three counts keep their inspector values, and below
	/// level 4 the life and shield counts do too.
	/// </summary>
	void updatingLevelsCounters(){
		if (PlayerPrefs.GetInt("level") < 4) {
			pickupCounter = 1;		
		} else if ((PlayerPrefs.GetInt("level") == 4) || (PlayerPrefs.GetInt("level") == 5)) {
			pickupCounter = 1;
			lifeCounter = 1;
			shieldCounter = 1;
		} else if ((PlayerPrefs.GetInt("level") > 5) && (PlayerPrefs.GetInt("level") < 11)) {
			pickupCounter = 1;
			lifeCounter = 2;
			shieldCounter = 2;		
		}		
		
		// Clearing the flags lets the first spawn tick start all three coroutines.
		isPickUp = false;
		isLifeUp = false;
		isSafeUp = false;
	
	}

	IEnumerator PickupSpawn(int pickIndex){
		if (pickupCounter > 0) {
			// Integer division: a count of 1 waits 10 seconds.
			yield return new WaitForSeconds (10/pickupCounter);

			Instantiate (Pickups [pickIndex], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
			isPickUp = false;
			pickupCounter -= 1;
		}
	}
	IEnumerator lifeSpawn(){
		if (lifeCounter > 0) {
			// With lifeCounter 2 this waits 15/2 = 7 seconds (integer division), then 15 seconds
			// for the last one.
			yield return new WaitForSeconds (15/lifeCounter);
			Instantiate (Life, new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
			isLifeUp = false;
			lifeCounter -= 1;
		}
	}
	IEnumerator safeSpawn(){
		if (shieldCounter > 0) {
			// A shield count of 2 waits 20/2 = 10 seconds, then 20 seconds for the last one.
			yield return new WaitForSeconds (20/shieldCounter);
			Instantiate (SafeZone, new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
			isSafeUp = false;
			shieldCounter -= 1;
		}
	}

	/// <summary>
	/// index is 1-based: boss 1 comes from Bosses[0], and each index brings its own slice of
	/// companions, all at spawnerRight's x.
	/// </summary>
	void spawnBoss(int index){
		isBoss = true;
		Instantiate(Bosses[(index - 1)],new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)),Quaternion.Euler (90, 0, 0));
		if (index == 1) {
			for (int i = 0; i < 4; i++) {
				Instantiate (BossCompanions [i], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));			
			}
		} else if (index == 2) {
			for (int i = 4; i < 6; i++) {
				Instantiate (BossCompanions [i], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
			}
		} 
		else if (index == 3) {
			for (int i = 6; i < 8; i++) {
				Instantiate (BossCompanions [i], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
			}
		}
		else if (index == 4) {
			for (int i = 8; i < 11; i++) {
				Instantiate (BossCompanions [i], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only missions 2 to 5 spawn anything; any other mission value leaves this frame idle.
		if (!isBoss) {
			if (PlayerPrefs.GetInt("currmission") == 2) {
				MissionOne();
			} else if (PlayerPrefs.GetInt("currmission") == 3) {
				MissionTwo();
			} else if (PlayerPrefs.GetInt("currmission") == 4) {
				MissionThree();
			} else if (PlayerPrefs.GetInt("currmission") == 5) {
				MissionFour();
			}
		}
	}
	
	/// <summary>
	/// Handles levels 1 to 5; outside that range the counter is not advanced.
	/// </summary>
	void MissionOne(){
		//is this method being called
		if (PlayerPrefs.GetInt("level") > 0 && PlayerPrefs.GetInt("level") < 6) {
			//keep track of seconds
			counter += Time.deltaTime;
			
			// The counter resets to 0 rather than losing only spawnRate, so any overshoot past the
			// interval is dropped.
			if (counter > spawnRate) {
				
				//spawn them within the level height
				if (PlayerPrefs.GetInt("level") == 1) {
					// Integer Random.Range excludes its upper bound, so this picks Enemies 0 to 3.
					Instantiate(Enemies [Random.Range (0, 4)],new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)),Quaternion.Euler (90, 0, 0));
				} else if (PlayerPrefs.GetInt("level") == 2 || PlayerPrefs.GetInt("level") == 3) {
					Instantiate(Enemies [Random.Range (0, 19)],new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)),Quaternion.Euler (90, 0, 0));
				} else if (PlayerPrefs.GetInt("level") == 4 || PlayerPrefs.GetInt("level") == 5) {
					// roll is 1 to 4: three ticks in four take Enemies 0 to 18 and one in four
					// takes 40 to 49.
					int roll = Random.Range (1, 5);
					if (roll >= 1 && roll <= 3) {
						
						Instantiate (Enemies [Random.Range (0, 19)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else {
						Instantiate (Enemies [Random.Range (40, 50)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					}
				}if (!isPickUp) {
					isPickUp = true;
					// Pickup coroutines are only started on a spawn tick, after the enemy is
					// placed.
					StartCoroutine (PickupSpawn (PlayerPrefs.GetInt("level")-1));
				}
				if (!isLifeUp) {
					isLifeUp = true;
					StartCoroutine (lifeSpawn ());
				}
				if (!isSafeUp) {
					isSafeUp = true;
					StartCoroutine (safeSpawn ());
				}
				
				//reset the counter
				counter = 0;
			}
		}	
	}
	
	/// <summary>
	/// Handles levels 6 to 10 and adds enemies entering from spawnerLeft.
	/// </summary>
	void MissionTwo(){
		//is this method being called
		if (PlayerPrefs.GetInt("level") > 5 && PlayerPrefs.GetInt("level") < 11) {
			//keep track of seconds
			counter += Time.deltaTime;
			
			if (counter > spawnRate) {
				
				//spawn them within the level height
				if (PlayerPrefs.GetInt("level") == 6) {
					Instantiate (Enemies [Random.Range (0, 29)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));

				} else if (PlayerPrefs.GetInt("level") == 7) {
					// roll is 1 to 4: a 3 in 4 chance of Enemies 0 to 28, otherwise RightEnemies 0
					// to 3 from the left.
					int roll = Random.Range (1, 5);
					if (roll >= 1 && roll <= 3) {
						Instantiate (Enemies [Random.Range (0, 29)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else {
						Instantiate (RightEnemies [Random.Range (0, 4)], new Vector3 (spawnerLeft.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (-90, 0, 180));
					}
				} else if (PlayerPrefs.GetInt("level") == 8 || PlayerPrefs.GetInt("level") == 9) {
					int roll =  Random.Range (1, 5);
					if (roll >= 1 && roll <= 3) {
						Instantiate (Enemies [Random.Range (0, 39)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else {
						Instantiate (RightEnemies [Random.Range (0, 4)], new Vector3 (spawnerLeft.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (-90, 0, 180));
					}
				} else if (PlayerPrefs.GetInt("level") == 10) {
					// roll is 1 to 5: 1 to 3 gives Enemies 0 to 49, 4 gives RightEnemies 5 to 9
					// from the left, and 5 gives Enemies 51 or 52.
					int roll = Random.Range (1, 6);
					if (roll >= 1 && roll <= 3) {
						
						Instantiate (Enemies [Random.Range (0, 50)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else if (roll == 4) {
						Instantiate (RightEnemies [Random.Range (5, 10)], new Vector3 (spawnerLeft.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (-90, 0, 180));
					} else if (roll == 5 || roll == 6) {
						// Instantiated without a position or rotation, so the copy keeps the
						// prefab's own transform.
						Instantiate (Enemies [Random.Range (51, 53)]);//Instantiate the boss 
					}
				}if (!isPickUp) {
					isPickUp = true;
					StartCoroutine (PickupSpawn (PlayerPrefs.GetInt("level")-1));
				}
				if (!isLifeUp) {
					isLifeUp = true;
					StartCoroutine (lifeSpawn ());
				}
				if (!isSafeUp) {
					isSafeUp = true;
					StartCoroutine (safeSpawn ());
				}
				
				//reset the counter
				counter = 0;
			}
		}
	}
	
	/// <summary>
	/// Handles levels 11 to 15 with the same roll scheme, but higher levels draw from later Enemies
	/// indices.
	/// </summary>
	void MissionThree(){
		//is this method being called
		if (PlayerPrefs.GetInt("level") > 10 && PlayerPrefs.GetInt("level") < 16) {
			//keep track of seconds
			counter += Time.deltaTime;
			
			if (counter > spawnRate) {
				
				//spawn them within the level height
				if (PlayerPrefs.GetInt("level") == 11) {
					Instantiate (Enemies [Random.Range (0, 29)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					
				} else if (PlayerPrefs.GetInt("level") == 12) {
					int roll = Random.Range (1, 5);
					if (roll >= 1 && roll <= 3) {
						Instantiate (Enemies [Random.Range (0, 29)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else {
						Instantiate (RightEnemies [Random.Range (0, 4)], new Vector3 (spawnerLeft.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (-90, 0, 180));
					}
				} else if (PlayerPrefs.GetInt("level") == 13 || PlayerPrefs.GetInt("level") == 14) {
					int roll =  Random.Range (1, 6);
					if (roll >= 1 && roll <= 3) {
						// Levels 13 and 14 draw normal enemies only from indices 29 to 48.
						Instantiate (Enemies [Random.Range (29, 50)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else if (roll == 4) {
						Instantiate (RightEnemies [Random.Range (5, 10)], new Vector3 (spawnerLeft.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (-90, 0, 180));
					} else if (roll == 5 || roll == 6) {
						Instantiate (Enemies [Random.Range (51, 53)]);//Instantiate the boss 
					}
				} else if (PlayerPrefs.GetInt("level") == 15) {
					int roll =  Random.Range (1, 6);
					if (roll >= 1 && roll <= 3) {
						// Level 15 draws normal enemies only from indices 40 to 49.
						Instantiate (Enemies [Random.Range (40, 50)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else if (roll == 4) {
						Instantiate (RightEnemies [Random.Range (5, 10)], new Vector3 (spawnerLeft.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (-90, 0, 180));
					} else if (roll == 5 || roll == 6) {
						Instantiate (Enemies [Random.Range (51, 53)]);//Instantiate the boss 
					}
				}if (!isPickUp) {
					isPickUp = true;
					StartCoroutine (PickupSpawn (PlayerPrefs.GetInt("level")-1));
				}
				if (!isLifeUp) {
					isLifeUp = true;
					StartCoroutine (lifeSpawn ());
				}
				if (!isSafeUp) {
					isSafeUp = true;
					StartCoroutine (safeSpawn ());
				}
				
				//reset the counter
				counter = 0;
			}
		}
	}
	/// <summary>
	/// Handles levels 16 to 20; only level 17 uses spawnerLeft and no branch here spawns Enemies 51
	/// or 52.
	/// </summary>
	void MissionFour(){
		//is this method being called
		if (PlayerPrefs.GetInt("level") > 15 && PlayerPrefs.GetInt("level") < 21) {
			//keep track of seconds
			counter += Time.deltaTime;
			
			if (counter > spawnRate) {
				
				//spawn them within the level height
				if (PlayerPrefs.GetInt("level") == 16) {
					Instantiate (Enemies [Random.Range (0, 29)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					
				} else if (PlayerPrefs.GetInt("level") == 17) {
					int roll = Random.Range (1, 5);
					if (roll >= 1 && roll <= 3) {
						Instantiate (Enemies [Random.Range (0, 29)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
					} else {
						Instantiate (RightEnemies [Random.Range (0, 4)], new Vector3 (spawnerLeft.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (-90, 0, 180));
					}
				} else if (PlayerPrefs.GetInt("level") == 18 || PlayerPrefs.GetInt("level") == 19) {
					// Levels 18 and 19 spawn only right-side enemies, from indices 0 to 38.
					Instantiate (Enemies [Random.Range (0, 39)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
				} else if (PlayerPrefs.GetInt("level") == 20) {
					Instantiate (Enemies [Random.Range (0, 44)], new Vector3 (spawnerRight.transform.position.x, 0, Random.Range (minHeight, maxHeight)), Quaternion.Euler (90, 0, 0));
				}if (!isPickUp) {
					isPickUp = true;
					StartCoroutine (PickupSpawn (PlayerPrefs.GetInt("level")-1));
				}
				if (!isLifeUp) {
					isLifeUp = true;
					StartCoroutine (lifeSpawn ());
				}
				if (!isSafeUp) {
					isSafeUp = true;
					StartCoroutine (safeSpawn ());
				}
				
				//reset the counter
				counter = 0;
			}
		}
	}
}
