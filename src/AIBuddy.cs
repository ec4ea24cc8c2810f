/*
 * Runs a timed helper that, while enabled, shows its renderer, circles about the z axis and fires
 * seeker missiles whenever any Missle- or Asteroid-tagged object exists. Firing is scheduled from
 * Awake at the shared buddy rate and gated by buddyEnabled. Update counts alive time and disables
 * the helper after the configured lifetime.
 */
using UnityEngine;

public class AIBuddy : MonoBehaviour {

	public GameObject seekerMissle;
	public GameObject buddyShootingSpawnPoint;
	private float aliveTimer;
	private bool buddyEnabled;
	public static AIBuddy instance;
	
	void Awake()
	{
		instance = this;
		// The interval is read only once here, so later changes to buddyShootingRate do not affect
		// it.
		InvokeRepeating("ShootMissle",0, Attributes.instance.buddyShootingRate);
	}
	void ShootMissle()
	{
		GameObject[] misslesInScene = GameObject.FindGameObjectsWithTag("Missle");
		GameObject[] asteroidsInScene = GameObject.FindGameObjectsWithTag("Asteroid");
		if(misslesInScene.Length > 0 && buddyEnabled)
		{
			Instantiate(seekerMissle, buddyShootingSpawnPoint.transform.position, Quaternion.identity);
		}
		else if(asteroidsInScene.Length > 0 && buddyEnabled)
		{
			Instantiate(seekerMissle, buddyShootingSpawnPoint.transform.position, Quaternion.identity);
		}
	}
	void Update()
	{
		if(buddyEnabled)
		{
			renderer.enabled = true;
			transform.RotateAround(Vector3.forward, Vector3.forward, 20 * Time.deltaTime);
			aliveTimer += Time.deltaTime;
			if(aliveTimer > Attributes.instance.buddyLifeTime)
			{
				aliveTimer = 0;
				buddyEnabled = false;
			}
		}
		else
		{
			renderer.enabled = false;
		}
	}
	public void BuddyOn()
	{
		buddyEnabled = true;
	}
	public bool BuddyEnabled
	{
		get{return buddyEnabled;}
		set{buddyEnabled = value;}
	}
	public float AliveTimer
	{
		get{return aliveTimer;}
		set{aliveTimer = value;}
	}
}
