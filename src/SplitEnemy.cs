using UnityEngine;

/// <summary>
/// Enemy that homes on the player and splits into two smaller enemies when it dies.
/// </summary>
public class SplitEnemy : MonoBehaviour {
	// Stats
	public float health = 1;
	public float speed = 0.35f;
	public float price = 5;
	public bool seekingTarget = false;
	GameObject player;
	// Gameobjects
	public GameObject particleExplosion;
	public GameObject textMesh;
	Transform trans;
	public GameObject spawnL;
	public GameObject spawnR;
	public GameObject smallEnemy;
	public static SplitEnemy instance;
	// audio clips
	public AudioClip die;
	void Start() {
		trans = transform; // caches the game object transform
		instance = this;
		// Each difficulty level adds 1.5 to the base speed before the slow factor is applied, so
		// level 2 gives 0.35 + 3 = 3.35.
		speed += (StartMenu.instance.GetDifficultyLevel() * 1.5f);
		if (Item.instance.GetSlowStatus()) { 
			speed *= 0.33f; // sets the speed of the enemy if slow item is enabled
		}
		if (gameObject.tag == "Missle") {
			HUD.instance.IncreaseMisslesAlive(1); // increases the missles alive amount
		}
		else if (gameObject.tag == "Asteroid") {
			HUD.instance.NumberOfAsteroidsAlive++; // increases the asteroids alive amount if its an asteroid
		}
		else {
			// most instances dont tag the missle, so check the create missle script if this is left on
			HUD.instance.IncreaseMisslesAlive(1);
		}
		player = GameObject.FindGameObjectWithTag("Player"); // finds the player
	}	
	void FixedUpdate () {
		if (seekingTarget == false) { // if its seeking target (look to attacking that or not)
			float random = Random.Range(0, 100); // random number for rotaion speed
			trans.Rotate(0, Time.deltaTime * random, 0);
		}
		else {
			if (transform.position.x > 0) { // if its on the right
				trans.LookAt(Player.instance.gameObject.transform); // look at the player
			}
			else { // else it is left
				trans.localScale = new Vector3(0.001f, 0.4f, -0.75f); // resize itself for aiming at the ship
				trans.LookAt(Player.instance.gameObject.transform); // look at the ship
			}
		}
		if (health > 0) {
			float distance = Vector3.Distance(player.transform.position, trans.position); // distance between player and self
			if (distance < 100) { // if the distance is less than 100 (about the edge of screen)
				Vector3 position = player.transform.position - trans.position; // retrieve the position between the enemy and the player
				position.Normalize(); // then push it to a vector3
				// if the item slow down is enabled
				if (Item.instance.GetSlowStatus()) { // if the item slow is enabled
					trans.position += position * (speed * 0.5f * Time.deltaTime); // the speed gets multipled by 0.5 AND time
				}
				else { // if item not enabled
					transform.position += position * (speed * Time.deltaTime); // you normally move at the regular speed
				}
			}
		}	
		else {
			// Split runs before Destroy so the spawn points still exist when the children are
			// created.
			Split();
			PlayMoneyText(); // display money text
			Instantiate(particleExplosion, trans.position, Quaternion.identity); // show explosion
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1); // registers a kill so it doesnt go over the limit
			Destroy(gameObject);
			enabled = false;
		}
	}
	void OnTriggerEnter(Collider coll) {
		// Unlike GrowingEnemy, damage here is the shared bullet damage, not a fixed 3.
		health -= Bullet.instance.bulletDamage; // lowers health by the bullet damage
		InvasionComplete.instance.hits ++; // adds 1 to # of attempted hits
		// let it explode if it hits the planet
		if (coll.gameObject.CompareTag("Force Field")) {
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			HUD.instance.DecreaseMisslesAlive(1);
			HUD.instance.DecreaseShields(1);
			health = 0;
			Destroy(gameObject);
		}
		else {
			if (coll.gameObject.CompareTag("Player") == false && coll.gameObject.CompareTag("Force Field") == false && coll.gameObject.CompareTag("Lazer") == false) {
				Destroy(coll.gameObject);
			}
		}
		if (coll.gameObject.CompareTag("Player") == false) {
			// if it isnt our bullet, then delete the other object, unless its a force field
			if (coll.gameObject.CompareTag("Player") == false && coll.gameObject.CompareTag("Force Field") == false && coll.gameObject.CompareTag("Lazer") == false) {
				Destroy(coll.gameObject);
			}
		}
		else {
			health = 0;
			Instantiate(particleExplosion, trans.position, Quaternion.identity); // only explode if hit the player
			HUD.instance.ResetMultiplyer(); // reset the multiplyer because it hit the player
			HUD.instance.DecreaseMisslesAlive(1);
			HUD.instance.RemoveLife();
			Destroy(gameObject);
		}
	}
	public void Slow() {
		speed = speed * 0.5f;	
	}
	void OnParticleCollision(GameObject go) {
		HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
		Destroy(gameObject);
	}
	public float Health {
		get { return health; }
		set { health = value; }
	}
	public void PlayMoneyText() {
		Attributes.instance.enemyPointAmount = price;
		Instantiate(textMesh, new Vector2(0.5f, 0.25f), Quaternion.identity);
	}
	void Split() { // spawns two smaller enemies at the left and right spawn points
		Instantiate(smallEnemy, spawnL.transform.position, Quaternion.Euler( new Vector3(270, 0, 0) ));
		Instantiate(smallEnemy, spawnR.transform.position, Quaternion.Euler( new Vector3(270, 0, 0) ));
	}
}
