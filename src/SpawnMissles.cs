/*
 * Runs each wave's enemy spawning and detects its end. Awake picks the enemy prefab set for the
 * current planet and shortens the spawn interval for later waves and higher difficulty. Update
 * accumulates active, unpaused time and spawns one enemy at a random "Spawn" point whenever that
 * time passes a random threshold, until the wave's quota in the shared attributes is met. Once no
 * missiles, asteroids or rares remain, it ends the wave, stores health and shields in the start
 * menu and, two seconds later, pauses time.
 */
using UnityEngine;

public class SpawnMissles : MonoBehaviour {

	private Attributes A;
	public static SpawnMissles instance;
	public float missleSpawnTimer = 4.0f;
	public GameObject[] missleSpawnPoints;
	public GameObject[] enemyGO;
	public GameObject[] enemyGO2;
	public GameObject[] enemyGO3;
	
	private GameObject[] enemyGOList;
	float spawnRate;
	float oldTime;
	float timeBeforeShop;
	int randomMissleGrabber;
	float missleSpawnWaveMultiplyer;
	int waveNumber;
	float minSpawnTime;
	float randomMissleSpawn;


	void Awake()
	{
		if(Attributes.instance.planetId == 0)
		{
			enemyGOList = enemyGO;
		}
		else if(Attributes.instance.planetId == 1)
		{
			enemyGOList = enemyGO2;
		}
		else if(Attributes.instance.planetId == 2)
		{
			enemyGOList = enemyGO3;
		}
		A = Attributes.instance;
		instance = this;
		missleSpawnPoints = GameObject.FindGameObjectsWithTag("Spawn");
		// The minimum is half the inspector value before reductions; with 4, wave 2 and difficulty
		// 0 the interval runs from 2 to 3.4 seconds.
		minSpawnTime = missleSpawnTimer * 0.5f;
		missleSpawnTimer -= A.waveNumberString * 0.3f;
		missleSpawnTimer -= StartMenu.instance._currentDifficulty;
		if(missleSpawnTimer <= 0.6f)
		{
			missleSpawnTimer = 0.6f;
		}
		randomMissleGrabber = missleSpawnPoints.Length;
	}


	void SpawnLocationPicker()
	{
		if(WaveText.instance.spawnWave)
		{
			if(Player.instance.health > 0)
			{
				int randomSpawnLocation = Random.Range(0,randomMissleGrabber);
				// The type roll widens with the wave; with wave 3, spawn upgrade 1 and three
				// prefabs, the roll is 0 to 3 and a 3 clamps to the last prefab.
				int randomMissleType = Random.Range(0,A.waveNumberString + StartMenu.instance.upgradeSpawnEnemies);
				if(randomMissleType >= enemyGOList.Length)
				{
					randomMissleType = enemyGOList.Length-1;
				}
				Instantiate(enemyGOList[randomMissleType],
				            missleSpawnPoints[randomSpawnLocation].transform.position,
				            Quaternion.Euler(270,0,0));
			}
		}
	}

	void Update()
	{
		if(Time.timeScale == 1)
		{
			if(WaveText.instance.spawnWave)
			{
				spawnRate += Time.deltaTime;
			}
		}
		
		if(A.currentMisslesSpawned < A.misslesSpawnedPerWave)
		{
			// Drawn anew each frame, so a spawn fires on the first frame whose draw is at most the
			// accumulated time, which tends toward the low end.
			randomMissleSpawn = Random.Range(minSpawnTime,missleSpawnTimer);
			if(spawnRate >= randomMissleSpawn)
			{
				spawnRate = 0;
				if(waveNumber != enemyGOList.Length)
				{
					waveNumber++;
				}
				A.currentMisslesSpawned++;
				//calling the method the Instantiates the missle
				SpawnLocationPicker();
			}
		}
		else
		{
			if(AllEnemiesDead())
			{
				WaveText.instance.spawnWave = false;
				A.changeWave = true;
				//recording health and values
				StartMenu.instance.health = Player.instance.health;
				StartMenu.instance.shield = HUD.instance.GetShields();
				StartMenu.instance.ReturnName = "Next Invasion";
				StartMenu.instance.MenuReturnButtonImage = StartMenu.instance.nextInvasionButton;
				// Counts only frames in which the field is clear, then freezes time after two
				// seconds of them.
				timeBeforeShop += Time.deltaTime;
				if(timeBeforeShop >= 2)
				{
					timeBeforeShop = 0;
					Time.timeScale = 0;
				}
				
			}
			
		}
	}

	//getters and setters
	public int CurrentMisslesSpawned
	{
		get
		{
			return A.currentMisslesSpawned;
		}
		set
		{ 
			A.currentMisslesSpawned = value;
		}
	}

	public bool ChangeWave
	{
		get
		{
			return A.changeWave;
		}
		set
		{
			A.changeWave = value;
		}
	}

	public int WaveNumberString
	{
		get
		{
			return A.waveNumberString;
		}
		set
		{
			A.waveNumberString = value;
		}
	}

	public bool AllEnemiesDead()
	{
		GameObject[] misslesLeft = GameObject.FindGameObjectsWithTag("Missle");
		GameObject[] asteroidsLeft = GameObject.FindGameObjectsWithTag("Asteroid");
		GameObject[] raresLeft = GameObject.FindGameObjectsWithTag("Rare");
		
		if(misslesLeft.Length != 0)
		{
			return false;
		}
		if(asteroidsLeft.Length != 0)
		{
			return false;
		}
		if(raresLeft.Length != 0)
		{
			return false;
		}
		return true;
		
	}
}
