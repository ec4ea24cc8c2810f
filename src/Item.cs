/*
 * Drives a collectable crate that spins, expires after a set time, and applies one pickup effect
 * when a player projectile or bomb touches it. itemType selects the effect, which mostly acts
 * through the HUD, Weapon, Player, Attributes and AIBuddy singletons. Each weapon pickup sets the
 * HUD's current weapon and gun timer, clears the other gun start flags and raises its own. The
 * slow effect lives in static fields shared by all items. Its expiry is checked both by each live
 * item's repeating update and by GetSlowStatus. Every removal path decrements HUD.ItemsOnScreen.
 */
using UnityEngine;
using System.Collections;

public class Item : MonoBehaviour
{ 
	public ITEM itemType;
	public enum ITEM {SHIELDBOUNS, POINTBOUNS, TRIPLESHOT, SLOW, HEALTH, INCREASEMULTIPLYER, DESTROYALLONSCREEN, BUDDY, 
		ENERGY, NOENERGYLOST, SEEKINGMISSLE, LAZER, ENERGYSHOT, MINE, FLAK, INVUNERABLE, NONE};
	/// <summary>
	/// Points only at the item that woke most recently.
	/// </summary>
	public static Item instance;
	// Shared by all items, so the slow outlives the crate that was shot.
	static bool isSlow;
	/// <summary>
	/// Game time (Time.time) when the slow pickup was taken; reset to 0 when it expires.
	/// </summary>
	static float slowTimer;
	
	public bool startGunTimer;
	
	GameObject player;
	
	public TextMesh textDrop;
	public string itemName;
	public GameObject itemGotAudio;
		
	void Awake()
	{
		instance = this;
		// Looked up once per item; DropText uses its rotation.
		player = GameObject.FindGameObjectWithTag("Player");
		// As a trigger the item never blocks projectiles; contacts arrive through OnTriggerEnter.
		gameObject.collider.isTrigger = true;
		//destory item if not taken
		StartCoroutine(WaitAndDestory(Attributes.instance.itemDestoryTime + 5));
		//slow item rotation down
		InvokeRepeating ("SlowUpdate", 0f, 0.06f);
	}
	
	void SlowUpdate () 
	{
		// The int overload of Random.Range returns 75 to 99; drawing a fresh speed on each call
		// makes the spin uneven.
		float speed = Random.Range(75, 100);
		// Time.deltaTime is the current frame's duration, not the 0.06 second invoke interval.
		transform.Rotate(Time.deltaTime * speed, Time.deltaTime  * speed, Time.deltaTime * speed);
		if (isSlow)
		{
			SlowAllProjectiles();
		}
	}
	
	IEnumerator WaitAndDestory(float waitTime) 
	{
    	// If a hit destroys the item first, Unity stops this coroutine with it, so ItemsOnScreen
    	// is decremented only once.
    	yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so this line still runs.
		HUD.instance.ItemsOnScreen -= 1;
	}
	
    void OnTriggerEnter (Collider coll) 
	{	
		// Only these tags apply an effect and count as a hit toward wave accuracy.
		if (coll.tag == "Bullet" || coll.tag == "Flak" || coll.tag == "Lazer" || coll.tag == "FlakShell" || coll.tag == "BombColl")
		{
				InvasionComplete.instance.hits += 1;
			//spawn audio
			Instantiate(itemGotAudio, gameObject.transform.position, Quaternion.identity);
			//triple shot
			if (itemType == ITEM.TRIPLESHOT)
			{
				// Every gun pickup follows the same order: button image, weapon id, gun timer from
				// Weapon, other gun flags off, a 0.1 energy boost, then its own start flag on.
				ChangeFireButton.instance.FireButtonImage(1);
				HUD.instance.CurrentWeapon = 1;
				HUD.instance.runGunTimer = Weapon.instance.TripleTime;
				HUD.instance.energyGunStart = false;
				HUD.instance.seekerGunStart = false;
				HUD.instance.lazerGunStart = false;
				HUD.instance.flakGunStart = false;
				HUD.instance.IncreaseEnergy(0.1f);
				HUD.instance.tripleGunStart = true;
			}
			//slows all projectiles
			else if (itemType == ITEM.SLOW)
			{
				// Taking another slow pickup restarts the window from now.
				isSlow = true;
				slowTimer = Time.time;
			}
			//adds shields
			else if (itemType == ITEM.SHIELDBOUNS)
			{
				HUD.instance.IncreaseShields(Attributes.instance.maxShields);
			}
			//adds points
			else if (itemType == ITEM.POINTBOUNS)
			{
				HUD.instance.IncreasePoints(20.0f);
			}
			//adds a bomb
			else if (itemType == ITEM.DESTROYALLONSCREEN)
			{
				Weapon.instance.BombAmmo += 1;
			}
			//increases enemy point multiplyer
			else if (itemType == ITEM.INCREASEMULTIPLYER)
			{
				Attributes.instance.ChangeEnemyPointAmount(5);
			}
			//restores player health
			else if (itemType == ITEM.HEALTH)
			{
				Player.instance.AddHealth(Attributes.instance.healthToAdd);
			}
			//buddy drop
			else if (itemType == ITEM.BUDDY)
			{
				// A second buddy pickup while one is active resets its alive timer instead of
				// turning on another.
				if (AIBuddy.instance.BuddyEnabled)
				{
					AIBuddy.instance.AliveTimer = 0;
				}
				else
				{
					AIBuddy.instance.BuddyOn ();
				}
			}
			//energy
			else if (itemType == ITEM.ENERGY)
			{
				HUD.instance.IncreaseEnergy();
			}
			//no energy lost
			else if (itemType == ITEM.NOENERGYLOST)
			{
				HUD.instance.NoEnergyLost = true;
			}
			//seeking missles
			else if (itemType == ITEM.SEEKINGMISSLE)
			{
				ChangeFireButton.instance.FireButtonImage(2);
				HUD.instance.CurrentWeapon = 2;
				HUD.instance.runGunTimer = Weapon.instance.SeekingTime;
				HUD.instance.energyGunStart = false;
				HUD.instance.tripleGunStart = false;
				HUD.instance.lazerGunStart = false;
				HUD.instance.flakGunStart = false;
				HUD.instance.IncreaseEnergy(0.1f);
				HUD.instance.seekerGunStart = true;
			}
			//lazer
			else if (itemType == ITEM.LAZER)
			{
				ChangeFireButton.instance.FireButtonImage(3);
				HUD.instance.runGunTimer = Weapon.instance.LaserTime;
				HUD.instance.CurrentWeapon = 4;
				HUD.instance.energyGunStart = false;
				HUD.instance.seekerGunStart = false;
				HUD.instance.tripleGunStart = false;
				HUD.instance.flakGunStart = false;
				HUD.instance.IncreaseEnergy(0.1f);
				HUD.instance.lazerGunStart = true;
			}
			//energy shot
			else if (itemType == ITEM.ENERGYSHOT)
			{
				ChangeFireButton.instance.FireButtonImage(4);
				HUD.instance.CurrentWeapon = 5;
				HUD.instance.runGunTimer = Weapon.instance.EnergyTime;
				HUD.instance.seekerGunStart = false;
				HUD.instance.tripleGunStart = false;
				HUD.instance.lazerGunStart = false;
				HUD.instance.flakGunStart = false;
				HUD.instance.IncreaseEnergy(0.1f);
				HUD.instance.energyGunStart = true;
			}
			//flak
			else if (itemType == ITEM.FLAK)
			{
				ChangeFireButton.instance.FireButtonImage(5);
				HUD.instance.runGunTimer = Weapon.instance.FlakGunTime;
				HUD.instance.CurrentWeapon = 6;
				HUD.instance.energyGunStart = false;
				HUD.instance.seekerGunStart = false;
				HUD.instance.tripleGunStart = false;
				HUD.instance.lazerGunStart = false;
				HUD.instance.IncreaseEnergy(0.1f);
				HUD.instance.flakGunStart = true;
			}
			//mine
			else if (itemType == ITEM.MINE)
			{
				Player.instance.SpawnMine();
			}
			//invunerable
			else if (itemType == ITEM.INVUNERABLE)
			{
				Player.instance.emitInvunerable = true;
			}
		}
		// Any other contact, including tags with no effect, removes the item; only a Mine leaves
		// it in place.
		if (coll.tag != "Mine")
		{
			Destroy (gameObject);
			HUD.instance.ItemsOnScreen -= 1;
		}
    }
	
	/// <summary>
	/// Slow lasts UpgradeInfo.slowTimer seconds of game time from the pickup (slowTimer).
	/// </summary>
	void SlowAllProjectiles()
	{
		if (isSlow)
		{
			// With an upgrade time of 5 seconds and a pickup at 20, the slow clears on the first
			// check after Time.time 25.
			if (Time.time - slowTimer > UpgradeInfo.instance.slowTimer)
			{
				slowTimer = 0;
				isSlow = false;
			}
		}
	}
	
	public bool GetSlowStatus()
	{
		// Runs the expiry check first, so callers get false once time is up, even when no item is
		// alive to run SlowUpdate.
		SlowAllProjectiles();
		return isSlow;
	}

	public void DropText()
	{
		// Writes the name into the referenced TextMesh before copying it, so the copy carries this
		// item's name.
		textDrop.text = itemName;
		// Spawns the copy at the item's position, turned to match the player's rotation.
		Instantiate(textDrop, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.Euler(player.transform.eulerAngles.x,player.transform.eulerAngles.y,player.transform.eulerAngles.z));
	}
}
