/*
 * Drops pickup crates: one of each item prefab at game start, then a random item at a random spawn
 * point on a repeating schedule. Each scheduled call queues a drop only while more than one
 * missile has spawned this wave and the player is alive. The drop then lands after a further
 * random wait.
 */
using UnityEngine;
using System.Collections;

public class SpawnItems : MonoBehaviour {

	public GameObject[] itemSpawnPoint;
	public float minSpawnItemTime = 10f;
	public float maxSpawnItemTime = 25f;
	private ItemSpawnList ISL;
	public static SpawnItems instance;

	void Awake()
	{
		instance = this;
		ISL = ItemSpawnList.instance;
	}

	void Start()
	{
		//spawns crates in the beginning
		DropAllCrates();
	
		//continuously spawns crates
		InvokeRepeating("DropItems",minSpawnItemTime,maxSpawnItemTime);
	}

	/// <summary>
	/// With the defaults, calls come at 10 s and then every 25 s, and each drop lands 10 to 25 s
	/// after its call.
	/// </summary>
	void DropItems()
	{
		if (Attributes.instance.currentMisslesSpawned > 1)
		{
			if(Player.instance.health > 0)
			{
				// The on-screen item count rises when the drop is queued, before the crate exists.
				HUD.instance.ItemsOnScreen++;
				float spawnTimer = Random.Range(minSpawnItemTime,maxSpawnItemTime);
				StartCoroutine(WaitAndDrop(spawnTimer));
			}
		}

	}

	void DropAllCrates()
	{
		for(int i = 0; i < ItemSpawnList.instance.itemDropObject.Count;i++)
		{
			// The int range excludes 4, so pos is 0 to 3, choosing the lower-left, upper-right,
			// upper-left or lower-right square, 1 to 2.5 units from the origin on each axis.
			int pos = Random.Range(0,4);
			if(pos == 0)
			{
				Instantiate(ItemSpawnList.instance.itemDropObject[i],
				            new Vector3(Random.Range(-2.5f,-1.0f),Random.Range(-2.5f,-1.0f),0),Quaternion.identity);
			}
			else if(pos == 1)
			{
				Instantiate(ItemSpawnList.instance.itemDropObject[i],
				            new Vector3(Random.Range(1.0f,2.5f),Random.Range(1.0f,2.5f),0),Quaternion.identity);
			}
			else if(pos == 2)
			{
				Instantiate(ItemSpawnList.instance.itemDropObject[i],
				            new Vector3(Random.Range(-2.5f,-1.0f),Random.Range(1.0f,2.5f),0),Quaternion.identity);
			}
			else
			{
				Instantiate(ItemSpawnList.instance.itemDropObject[i],
				            new Vector3(Random.Range(1.0f,2.5f),Random.Range(-2.5f,-1.0f),0),Quaternion.identity);
			}
		}
	}

	IEnumerator WaitAndDrop(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		int randomSpawn = Random.Range(0,itemSpawnPoint.Length);
		int randomItem = Random.Range(0,ISL.itemDropObject.Count);
		
		//after wave 4 the first item is no longer dropped
		if(Attributes.instance.waveNumberString > 4 && randomItem == 0)
		{
			randomItem = Random.Range(1,ISL.itemDropObject.Count);
		}
		
		Instantiate(ISL.itemDropObject[randomItem],
						  itemSpawnPoint[randomSpawn].transform.position,Quaternion.identity);
	}
}
