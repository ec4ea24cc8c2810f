using UnityEngine;

/// <summary>
/// Game-wide values that the scripts share through the static instance. It sits on the manager
/// object and keeps that object across scenes.
/// </summary>
public class Attributes : MonoBehaviour {
	public static Attributes instance;
	public float enemyPointAmount = 5;
	public float playerMovementSpeed;
	public float playerMaxHealth = 10;
	public int maxShields = 3;
	public int waveNumberString;
	public int currentMisslesSpawned;
	public int misslesShotDown;
	public float misslesSpawnedPerWave = 10;
	public int planetId;
	public int menuAmount;
	public float buddyShootingRate = 1;
	public float buddyLifeTime = 20;
	public float energyToAdd = 0.5f;
	public float itemDestoryTime = 10;
	public float healthToAdd = 2;
	public bool readyToFire = true;
	public bool changeWave;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ChangeEnemyPointAmount(int amount)
	{
		enemyPointAmount += amount;
	}

	/// <summary>
	/// Puts the game values back to their starting values for a new game; the planet and the menu
	/// position stay.
	/// </summary>
	public void ResetValues()
	{
		enemyPointAmount = 5;
		playerMovementSpeed = 0;
		playerMaxHealth = 10;
		maxShields = 3;
		waveNumberString = 0;
		currentMisslesSpawned = 0;
		misslesShotDown = 0;
		misslesSpawnedPerWave = 10;
		readyToFire = true;
		changeWave = false;
	}
}
