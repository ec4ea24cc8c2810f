using UnityEngine;

/// <summary>
/// Enemy that orbits in a random direction and drains 10 points every 1.5 seconds until it dies.
/// </summary>
public class Saucer : MonoBehaviour {
	// Stats
	public float health = 5;
	public GameObject particleExplosion;
	public float price = 0;
	bool goLeftOrRight;
	// Bullets
	public GameObject shotSpawnPoint;
	public GameObject beamEffect;
	float shootTimer = 1.5f;
	float oldTimer;
	// audio
	public AudioClip spawn;
	public AudioClip shoot;
	public AudioClip die;
	public AudioClip spinning;
	// Transform
	Transform trans;
	void Awake() {
		trans = transform;
		gameObject.AddComponent("AudioSource");
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.volume = StartMenu.instance.effectsVolume;
		audio.clip = spawn;
		audio.Play();
		// randomly chooses which direction to go in
		int rotateInt = Random.Range(0, 2);
		if (rotateInt == 0) {
			goLeftOrRight = true;
		}
		else {
			goLeftOrRight = false;
		}
		InvokeRepeating("StealFromPlanet", 0, shootTimer); // begins the attack process, steals money every 1.5 seconds
	}
	void FixedUpdate () { 
		// Once the spawn sound ends, the spinning clip is swapped in and restarted whenever
		// playback stops.
		if (audio.isPlaying == false) {
			audio.clip = spinning;
			audio.Play();
		}
		if (health > 0) {
			if (goLeftOrRight == true) { // Moves left -- health has not reached 0
				trans.RotateAround(Vector3.forward, Vector3.forward, (20 * Time.deltaTime));
			}
			else { // moves right -- health has not reached 0
				trans.RotateAround(-Vector3.forward, -Vector3.forward, (20 * Time.deltaTime));
			}
		}
		else { // health is 0
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
			Destroy(gameObject);
		}
	}
	void StealFromPlanet() {
		HUD.instance.RemovePoints(10);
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
		health -= Bullet.instance.bulletDamage;
		InvasionComplete.instance.hits ++;
		// Unlike the other enemies, any non-player collider is destroyed here, including force
		// fields and lasers.
		if (coll.gameObject.CompareTag("Player") == false) {
			Destroy(coll.gameObject);
		}
		else {
			HUD.instance.ResetMultiplyer();
			HUD.instance.DecreaseMisslesAlive(1);
			HUD.instance.RemoveLife();
			Destroy(gameObject);
		}
	}
}
