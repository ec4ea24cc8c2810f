using UnityEngine;

/// <summary>
/// Enemy that circles and fires a bullet every 2 seconds, but only while an object tagged Item
/// exists.
/// </summary>
public class Pirate : MonoBehaviour {
	// Stats
	public float health = 9;
	public GameObject particleExplosion;
	public float price = 0;
	// Bullets
	public GameObject shotSpawnPoint;
	public Rigidbody bullet;
	float shootTimer = 2;
	float oldTimer;
	// audio
	public AudioClip spawn;
	public GameObject shoot;
	public GameObject die;
	// Transform
	Transform trans;
	void Awake() {
		trans = transform;
		gameObject.AddComponent("AudioSource");
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.volume = StartMenu.instance.effectsVolume;
		audio.clip = spawn;
		audio.Play();
		// The first shot is attempted immediately, then repeated every shootTimer seconds.
		InvokeRepeating("ShotAtItem", 0, shootTimer);
	}
	void FixedUpdate () {
		if (health > 0) {
			// moves the enemy
			trans.RotateAround(Vector3.forward, Vector3.forward, (20 * Time.deltaTime));
		}
		else { // health is 0
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			Instantiate(die, trans.position, Quaternion.identity);
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1); // registers a kill
			Destroy(gameObject);
		}
	}
	void ShotAtItem() {
		// Searches the whole scene on every shot; with no Item present, nothing is fired.
		GameObject[] item = GameObject.FindGameObjectsWithTag("Item");
		if (item.Length > 0) {
			Instantiate(shoot, trans.position, Quaternion.identity);
			// spawns the bullet cuz they dont need to aim
			Instantiate(bullet, shotSpawnPoint.transform.position, Quaternion.identity);
		}
	}
	void OnParticleCollision(GameObject go) {
		if (go) { // no false positives with the audio clips, already killed if randomdized
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
			Destroy(gameObject);
		}
	}
	void OnTriggerEnter(Collider coll) {
		health -= Bullet.instance.bulletDamage; // health goes down by the bullet damage
		InvasionComplete.instance.hits ++;
		if (coll.gameObject.CompareTag("Player") == false) {
			// if it isnt our bullet, then delete the other object, unless its a force field
			if (coll.gameObject.CompareTag("Player") == false && coll.gameObject.CompareTag("Force Field") == false && coll.gameObject.CompareTag("Lazer") == false) {
				Destroy(coll.gameObject);
			}
		}
		else {
			HUD.instance.ResetMultiplyer();
			HUD.instance.DecreaseMisslesAlive(1);
			HUD.instance.RemoveLife();
			Destroy(gameObject);
		}
	}
}
