/*
 * From the second wave on, while a wave spawns and the player lives, drops a rare enemy at a
 * random "RareSpawn" point, first after 25 seconds and then every 25 to 45. Waves 2 to 4 force
 * prefabs 0, 1 and 2; later waves roll any prefab.
 */
using UnityEngine;

public class SpawnRareEnemies : MonoBehaviour {

	public static SpawnRareEnemies instance;
	public GameObject[] rareEnemies;
	GameObject[] rareSpawnPoints;
	public bool motherShipOut;
	float spawnTimer = 25.0f;
	float oldTimer;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		rareSpawnPoints = GameObject.FindGameObjectsWithTag("RareSpawn");
	}


	void Update()
	{
		if(SpawnMissles.instance.WaveNumberString > 1 && WaveText.instance.spawnWave)
		{
			if(Player.instance.health > 0)
			{
				oldTimer += Time.deltaTime;
				if(oldTimer > spawnTimer)
				{
					oldTimer = 0.0f;
					spawnTimer = Random.Range(25.0f,45.0f);
					int randomRareEnemy = Random.Range(0,rareEnemies.Length);
					int randomSpawnPosition = Random.Range(0,rareSpawnPoints.Length);
					
					if(SpawnMissles.instance.WaveNumberString == 2)
					{
						randomRareEnemy = 0;
					}
					else if(SpawnMissles.instance.WaveNumberString == 3)
					{
						randomRareEnemy = 1;
					}
					else if(SpawnMissles.instance.WaveNumberString == 4)
					{
						randomRareEnemy = 2;
					}
					
					// Prefab 3 spawns only while motherShipOut is false, which this sets; later
					// rolls of 3 become prefab 1.
					if(randomRareEnemy == 3)
					{
						if(motherShipOut)
						{
							randomRareEnemy = 1;
						}
						else
						{
							motherShipOut = true;
						}
					}
					Instantiate(rareEnemies[randomRareEnemy],rareSpawnPoints[randomSpawnPosition].transform.position,
					            transform.rotation);
				}
			}
		}

	}

}
