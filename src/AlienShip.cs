/*
 * Runs a rotating enemy ship that fires bullets at a fixed interval, playing a spawn clip and then
 * looping a spinning clip. Zero health or a particle hit reports its price and points through the
 * shared Enemy and HUD instances before it is destroyed.
 */
using UnityEngine;

public class AlienShip : MonoBehaviour
{	public GameObject particleExplosion;
	
	public  GameObject shotSpawnPoint;
	public Rigidbody bullet;
	
	public float health = 9;
	public float price;
	float shootTimer = 3f;
	
	float oldTimer;
	
	Transform trans;
	
	public AudioClip spawn;
	public AudioClip spinning;
	public GameObject dieAudio;
	public GameObject shootingAudio;
	void Start () 
	{
		
		gameObject.AddComponent("AudioSource");
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.volume = StartMenu.instance.effectsVolume;
		audio.clip = spawn;
		audio.Play();
		
		trans = transform;
		
		// First shot comes after 3 seconds, then every shootTimer seconds; changing shootTimer
		// after Start does not change this schedule.
		InvokeRepeating("ShootAtPlanet",3f, shootTimer);
	}
	
	void FixedUpdate () 
	{
		if(!audio.isPlaying){
		 	audio.clip = spinning;
			audio.Play();
		}
        
		if(health > 0)
			trans.RotateAround(Vector3.forward, Vector3.forward, 20f*Time.deltaTime);
		else 
		{
			// Sets the last-started Enemy's price so PlayMoneyText shows this ship's price; that
			// call also copies the price into the point amount passed to MissleDestroyed.
			Enemy.instance.price = price;
			Enemy.instance.PlayMoneyText();
			Instantiate(dieAudio, trans.position, Quaternion.identity);
			Instantiate(particleExplosion, trans.position, Quaternion.identity);
			
			HUD.instance.MissleDestroyed(Attributes.instance.enemyPointAmount, 1);
			
			Destroy(gameObject);
			// Destroy takes effect at the end of the frame, so disabling the component stops
			// further FixedUpdate calls from awarding again before then.
			enabled = false;
		}
	}
	void ShootAtPlanet ()
	{
		Instantiate(shootingAudio, trans.position, Quaternion.identity);
		Instantiate(bullet, shotSpawnPoint.transform.position, Quaternion.identity);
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
			// Any trigger contact deducts the shared bullet damage and counts a hit, whatever the
			// collider's tag.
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
