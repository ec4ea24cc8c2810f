/*
 * Moves an enemy toward the object tagged Player and tracks its health. Start registers it in the
 * HUD's alive counts and schedules spinning, health checks and price decay; trigger contacts apply
 * damage and decide whether the kill pays out. CheckHealth, five times a second, awards money and
 * points unless awardNoPoints is set, spawns effects and destroys the object. The static instance
 * points to the most recently started enemy, which the ship classes use to show their own price.
 */
using UnityEngine;


public class Enemy : MonoBehaviour 
{
	public float health = 1;
	
	private GameObject player;

	public bool seekingTarget;
	public float speed = .35f;
	public float price = 5f;
	
	public GameObject particleExplosion;
	
	public GameObject textMesh;
	
	float modSpeed;
	
	bool awardNoPoints;
	
	public static Enemy instance;
	
	public GameObject AudioComp;
	
	Transform trans;
  	void Awake ()
	{
		trans = transform;	
	}
	void Start ()
	{
		instance = this;
		
		// With the slow item active the speed is halved here and halved again in FixedUpdate, so a
		// speed of 0.35 moves at 0.0875 units per second.
		if(Item.instance.GetSlowStatus())
		{
			speed = speed * .5f;	
		}
		
		if(gameObject.tag == "Missle")
			HUD.instance.IncreaseMisslesAlive(1);
		else if(gameObject.tag == "Asteroid")
			HUD.instance.NumberOfAsteroidsAlive++;
		else
			HUD.instance.IncreaseMisslesAlive(1);
		
		player = GameObject.FindGameObjectWithTag("Player");
		InvokeRepeating("Spin", .5f, .06666f);
		InvokeRepeating("CheckHealth",1f,.2f);
		InvokeRepeating("ReducePrice", 0f, 4f);
		// Seekers face the player; those starting at or left of x = 0 are first given a fixed
		// local scale.
		if(seekingTarget)
			{
				if(trans.position.x > 0)
					trans.LookAt(player.transform);
				else
				{
					trans.localScale = new Vector3(.001f,.3f,-.75f);
					trans.LookAt(player.transform);	
				}		
			}
	}
		
	void FixedUpdate () {
		
		float distance = Vector3.Distance(player.transform.position, trans.position);
	
		// Only enemies within 100 units of the player move.
		if(distance < 100){
        Vector3 direction = player.transform.position - this.transform.position;
        direction.Normalize();
			if(Item.instance.GetSlowStatus())
        	{
			    float movement = ((speed/2)) * Time.deltaTime;
			    trans.position = trans.position + direction * movement;
			}
			else
			{
				float movement = speed * Time.deltaTime;
			    trans.position = trans.position + direction * movement;
			}
		}
	}
	void Spin ()
	{
		if(!seekingTarget)
		{
			float randomNumber = Random.Range(0,100);
			trans.Rotate (0, Time.deltaTime *(randomNumber), 0);
		}
	}
	
	void CheckHealth ()
	{
		if(health <= 0)
		{
			if(!awardNoPoints)
			{	
				PlayMoneyText();
				HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount,1);
			}
			Instantiate(AudioComp, trans.position, Quaternion.identity);
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		health -= Bullet.instance.bulletDamage;
		if(coll.gameObject.CompareTag("BombColl"))
		{
			InvasionComplete.instance.hits++;
			InvasionComplete.instance.misses++;
			health -= 50;
			// Bomb hits halve the price and truncate it, so a price of 5 becomes 2.
			price = price / 2;
			Mathf.Round(price);
			price = (int)price;
		}
		if(coll.gameObject.CompareTag("Flak"))
		{
			InvasionComplete.instance.hits++;
			InvasionComplete.instance.misses++;
			health -= Weapon.instance.FlakGunDamage;
		}
		if(coll.gameObject.CompareTag("FlakShell"))
		{
			FlakGun.instance.CreateExplosion ();
		}
		
		
		
		// Hits are counted for every tag except force field, player and mine, so a bomb or flak
		// contact adds two hits and one miss in all.
		if(!coll.gameObject.CompareTag("Force Field") && !coll.gameObject.CompareTag("Player") && !coll.gameObject.CompareTag("Mine"))
			InvasionComplete.instance.hits++;
		
		if(coll.gameObject.CompareTag("Force Field"))
		{
			Shield.instance.shieldIsHit = true;
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			
			HUD.instance.DecreaseMisslesAlive(1);
			HUD.instance.DecreaseShields(1);
			// Setting health to 0 with awardNoPoints lets CheckHealth remove the enemy on its next
			// pass without paying out.
			health = 0;
			awardNoPoints = true;

		}
		else if(coll.gameObject.CompareTag("Player"))
		{
			awardNoPoints = true;
			health = 0;
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			
			HUD.instance.ResetMultiplyer();
			HUD.instance.DecreaseMisslesAlive(1);
			
			HUD.instance.RemoveLife();
		}
		else if(!coll.gameObject.CompareTag("Player") && !coll.gameObject.CompareTag("Force Field") && !coll.gameObject.CompareTag("Lazer"))
			Destroy(coll.gameObject);
	}
	public void Slow ()
	{
			speed = speed *.5f;
	}
	public float Health
	{
		get{return health;}
		set{health = value;}
	}
	void OnParticleCollision( GameObject go) {
		health = 0;	
	}
	public void PlayMoneyText ()
	{
		Attributes.instance.enemyPointAmount = price;
		Instantiate(textMesh,new Vector2(.5f,.25f), Quaternion.identity);
	}
	public void ReducePrice ()
	{
		// Every 4 seconds, starting at once, the price drops 10% and is truncated: 5 becomes 4,
		// then 3, 2, 1 and 0.
		price = (int)(price * .9f);
	}
}
