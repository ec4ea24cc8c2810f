/*
 * Mothership enemy that loops its spawn sound and drops a fleetShips prefab at the spawn point
 * every five seconds while it is alive. Bullet triggers subtract Bullet.instance.bulletDamage from
 * health, and FixedUpdate runs the kill path once health reaches zero or less. Each way it dies
 * clears SpawnRareEnemies.instance.motherShipOut.
 */
using UnityEngine;

public class MotherShip : MonoBehaviour {
	// Stats
	public float health = 15;
	public GameObject particleExplosion;
	public float price = 0;
	// Audio
	public GameObject fleetShips; // enemies to spawn
	public GameObject spawn; // spawn area
	public AudioClip spawnAudio;
	public GameObject dieAudio;
	// Bullets
	float shootTimer = 5;
	float oldTimer;
	Transform trans; // transform
	void Awake() {
		trans = transform; // cache transform 
		// The AudioSource is added at runtime, so the audio shorthand below depends on this line
		// running first.
		gameObject.AddComponent("AudioSource");
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.clip = spawnAudio;
		audio.volume = StartMenu.instance.effectsVolume;
		audio.loop = true;
		audio.Play();
		// shootTimer is read only here, so changing it later has no effect on spawning, and the
		// first fleet spawns at once.
		InvokeRepeating("SpawnShips", 0, shootTimer); // every 5 seconds spawn ships
	}
	void FixedUpdate () { 
		if (health <= 0) { // health is 0
			Instantiate(dieAudio, trans.position, Quaternion.identity);
			SpawnRareEnemies.instance.motherShipOut = false; // reset variable
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
			Destroy(gameObject);
			// Destroy is deferred to the end of the frame, so disabling stops FixedUpdate from
			// repeating the kill path.
			enabled = false;
		}
	}
	/// <summary>
	/// Spawns 0.001 back on z from the spawn point, rotated 270 degrees about x.
	/// </summary>
	void SpawnShips() {
		// spawns ships on others
		Instantiate(fleetShips, new Vector3(spawn.transform.position.x, spawn.transform.position.y, spawn.transform.position.z - 0.001f), Quaternion.Euler( new Vector3(270, 0, 0) ));
	}
	void OnParticleCollision(GameObject go) {
		if (go) { // no false positives with the audio clips, already killed if randomdized
			SpawnRareEnemies.instance.motherShipOut = false;
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
			Destroy(gameObject);
		}
	}
	void OnTriggerEnter(Collider coll) {
		health -= Bullet.instance.bulletDamage;
		InvasionComplete.instance.hits ++;
		if (coll.gameObject.CompareTag("Player") == false) {
			if (coll.gameObject.CompareTag("Player") == false && coll.gameObject.CompareTag("Force Field") == false && coll.gameObject.CompareTag("Lazer") == false) {
				Destroy(coll.gameObject);
			}
		}
		else {
			// Ramming the player costs a life and resets the multiplier, but gives no reward.
			SpawnRareEnemies.instance.motherShipOut = false;
			HUD.instance.ResetMultiplyer();
			HUD.instance.DecreaseMisslesAlive(1);
			HUD.instance.RemoveLife();
			Destroy(gameObject);
		}
	}
}
