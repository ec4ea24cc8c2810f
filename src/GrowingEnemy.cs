using UnityEngine;

/// <summary>
/// Enemy that drifts toward the player and grows wider on each hit, or shrinks when shrink is set;
/// it dies once health reaches 0 in FixedUpdate.
/// </summary>
public class GrowingEnemy : MonoBehaviour {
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
	public bool shrink = false;
	/// <summary>
	/// Holds only the most recently started instance, since every Start overwrites it.
	/// </summary>
	public static GrowingEnemy instance;
	// audio clips
	public AudioClip die;
	void Start() {
		trans = transform; // caches the game object transform
		instance = this;
		// Start reads the slow item once, so this 0.33 factor sticks for the enemy's life;
		// FixedUpdate halves the step again while slow is active, giving about 0.165 of base
		// speed.
		if (Item.instance.GetSlowStatus()) { 
			speed *= 0.33f; // sets the speed of the enemy if slow item is enabled
		}
		// Every spawn bumps exactly one HUD counter, and death paths later decrease the missile
		// count, so the tags must stay in step with those calls.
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
			// A new random rate is drawn every step, so the spin speed jitters between 0 and 100
			// degrees per second.
			float random = Random.Range(0, 100); // random number for rotaion speed
			trans.Rotate(0, Time.deltaTime * random, 0);
		}
		else {
			if (transform.position.x > 0) { // if its on the right
				trans.LookAt(Player.instance.gameObject.transform); // look at the player
			}
			else { // else it is left
				// The scale set here overrides any growth from Grow while the enemy sits left of
				// centre.
				trans.localScale = new Vector3(0.001f, 0.4f, -0.75f); // resize itself for aiming at the ship
				trans.LookAt(Player.instance.gameObject.transform); // look at the ship
			}
		}
		if (health > 0) {
			// Movement stops entirely once the enemy is 100 units or more from the player.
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
			PlayMoneyText(); // display money text
			Instantiate(particleExplosion, trans.position, Quaternion.identity); // show explosion
			// The kill is scored with enemyPointAmount, which PlayMoneyText has just set to this
			// enemy's price, so PlayMoneyText must run first.
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1); // registers a kill so it doesnt go over the limit
			Destroy(gameObject);
			enabled = false;
		}
	}
	void OnTriggerEnter(Collider coll) {
		// Every trigger costs 3 health regardless of what was hit, and the default health of 1
		// makes one hit fatal.
		health -= 3; // lowers health by 3
		Grow();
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
		// A non-player object that is not a force field or laser was already destroyed above;
		// calling Destroy twice in one frame is harmless in Unity.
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
		// checks for bombs during register hit for efficiency
		if (coll.gameObject.CompareTag("BombColl")) {
			InvasionComplete.instance.hits ++;
			InvasionComplete.instance.misses++;
			// A bomb also bumps hits a second time and counts a miss; the price is halved and
			// truncated, so a price of 5 becomes 2.
			health -= 50; // loses 50 health -- instakill
			price /= 2;
			// The rounded value is discarded; only the int cast below takes effect, which
			// truncates toward zero.
			Mathf.Round(price); // has to be int
			price = (int)price; // perfect integer
		}
	}
	/// <summary>
	/// Each call halves speed again, so repeated calls compound.
	/// </summary>
	public void Slow() {
		speed = speed * 0.5f;	
	}
	void OnParticleCollision(GameObject go) {
		PlayMoneyText();
		HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
		Destroy(gameObject);
	}
	public float Health {
		get { return health; }
		set { health = value; }
	}
	public void PlayMoneyText() {
		// Shares the kill value through Attributes so the money text and HUD can read it.
		Attributes.instance.enemyPointAmount = price;
		Instantiate(textMesh, new Vector2(0.5f, 0.25f), Quaternion.identity);
	}
	void Grow() { // grows on each hit, or shrinks if shrink is set
		if (shrink == false) {
			// Each hit scales width and depth by 1.15, so 1 becomes 1.15 then 1.3225; shrinking
			// uses 0.85 per hit instead.
			float newx = trans.localScale.x * 1.15f;
			float newz = trans.localScale.z * 1.15f;
			trans.localScale = new Vector3(newx, trans.localScale.y, newz);
		}
		else {
			float newx = trans.localScale.x * 0.85f;
			float newz = trans.localScale.z * 0.85f;
			trans.localScale = new Vector3(newx, trans.localScale.y, newz);
		}
	}
}
