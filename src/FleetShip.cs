/*
 * Runs an enemy fleet ship that circles in a direction picked at random at start and fires a
 * bullet every 6 seconds after a 3-second delay. Zero health or a particle hit reports its price
 * and points through the shared Enemy and HUD instances before it is destroyed.
 */
using UnityEngine;

public class FleetShip : MonoBehaviour
{	public GameObject particleExplosion;
	
	public  GameObject shotSpawnPoint;
	public Rigidbody bullet;
	
	public float health = 1;
	public float price;
	float shootTimer = 6f;
	
	float oldTimer;
	
	Transform trans;
	
	bool goLeftOrRight;
	
	public AudioClip spawn;
	public AudioClip shoot;
	void Start () 
	{
		trans = transform;
		gameObject.AddComponent("AudioSource");
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.volume = StartMenu.instance.effectsVolume;
		
		// Random.Range with int bounds leaves out the upper bound, so this gives 0 or 1 with equal
		// chance.
		int rotateInt = UnityEngine.Random.Range(0,2);
		if(rotateInt == 0)
			goLeftOrRight = true;
		else
			goLeftOrRight = false;
		
		
		InvokeRepeating("ShootAtPlanet",3f, shootTimer);
	}
	
	void FixedUpdate () 
	{
		if(health > 0)
		{
			if(goLeftOrRight)
			trans.RotateAround(Vector3.forward, Vector3.forward, 20f*Time.deltaTime);
			else 
			trans.RotateAround(-Vector3.forward, -Vector3.forward, 20f*Time.deltaTime);
		}
		else 
		{
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
			
			Destroy(gameObject);
			enabled = false;
		}
	}
	void ShootAtPlanet ()
	{
		Instantiate(bullet, shotSpawnPoint.transform.position, Quaternion.Euler(new Vector3(270f, 0,0)));
	}
	void OnParticleCollision( GameObject go) {
		if(go)
		{
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
			Destroy(gameObject);
		}
		
	}
	void OnTriggerEnter(Collider coll)
	{
		{
			// Any trigger contact deducts the shared bullet damage and counts a hit; contact with
			// the player also costs a life and removes the ship without awarding its price.
			health -= Bullet.instance.bulletDamage  ;
			InvasionComplete.instance.hits++;
			if(coll.gameObject.CompareTag("Player"))
			{
				HUD.instance.ResetMultiplyer();
				HUD.instance.DecreaseMisslesAlive(1);
				
				HUD.instance.RemoveLife();
				Destroy(gameObject);
			}
			else if(!coll.gameObject.CompareTag("Player") && !coll.gameObject.CompareTag("Force Field") && !coll.gameObject.CompareTag("Lazer"))
				Destroy (coll.gameObject);
		}
	}
}
