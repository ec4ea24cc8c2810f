/*
 * Keeps the run's energy, shields, score multiplier and missile counts, and draws the energy,
 * power-weapon, health and shield bars each GUI pass. Points are stored on StartMenu.instance and
 * read or written through SM. Update refills energy, or runs the no-energy-loss timer, and counts
 * down the active power-weapon timer. A coroutine runs every 0.2 s and pushes the selected
 * weapon's fire rate, energy cost, ammo type and damage into Player, Weapon and Bullet. It also
 * updates the money label and clamps energy to 0..1. Awake must set instance before other scripts
 * call in, and Start needs StartMenu.instance and Attributes.instance to exist already.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUD : MonoBehaviour
{

	/// <summary>
	/// Scales every IncreasePoints amount. It starts at 1, IncreaseMultiplyer adds to it, and
	/// ResetMultiplyer and ResetValues put it back to 1.
	/// </summary>
	int multiplier = 1;
	private WeaponNames weaponName;


	/// <summary>
	/// Set in both Awake and Start, so the last HUD to run either method is the one reachable here.
	/// </summary>
	public static HUD instance = null;
	public Camera cam;
	public GUITexture miniMap;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public Texture2D playerHealthEmpty;
	public Texture2D playerHealthFull;
	public Texture2D playerShieldEmpty;
	public Texture2D playerShieldFull;
	public Texture2D powerBarEmpty;
	public Texture2D powerBarFull;
	public Texture2D rateOfFireFull;
	public GUIText moneyOnScreen;


	private Rect labelRectStats = new Rect(10, 10,200,160);
	/// <summary>
	/// Energy as a fraction. Update can push it above 1 between coroutine ticks; the coroutine
	/// clamps it to 0..1, and OnGUI applies Clamp01 when drawing.
	/// </summary>
	private float progress = 1f;
	private float progressBarDepletionRate = 0.05f;
	/// <summary>
	/// Energy regained per second. At 0.05, an empty bar refills in 20 s.
	/// </summary>
	private float progressBarReplenishRate = 0.05f;
	private float progressIncreaseAmount = 0.1f;
	/// <summary>
	/// Starts from SM.shield, is capped at maxShields by IncreaseShields and floored at 0 by
	/// DecreaseShields.
	/// </summary>
	private float shields = 0;
	private int numberOfMisslesDestroyed = 0;
	private int numberOfMisslesAlive = 0;

	public float x;
	public float y;
	public float w;
	public float h;
	/// <summary>
	/// healthSpacingStart multiplies the health bar's pixel x, and healthSpacingEnd scales its
	/// full-bar width.
	/// </summary>
	public float healthSpacingStart;
	public float healthSpacingEnd;

	/// <summary>
	/// Given as fractions of the screen; Start turns them into pixels. For example, x 0.05 on a
	/// 1920 px screen gives 96 px.
	/// </summary>
	public Rect healthRect;
	public Rect shieldRect;
	public Rect energyRect;
	public Rect powerTimerRect;
	public Rect fireRateRect;

	/// <summary>
	/// The energy and power heights are negated, so those bars grow upward from their y.
	/// </summary>
	private Rect realEnergyRect;
	private Rect realHealthRect;
	private Rect realShieldRect;
	private Rect realPowerRect;

	private float energyTimer = 0f;
	/// <summary>
	/// Each frame, the active weapon's timer method sets this to that weapon's duration. It is the
	/// divisor for the power bar.
	/// </summary>
	public float maxGunTimer = 25.0f;
	/// <summary>
	/// Seconds left on the power weapon, set elsewhere. Any nonzero value draws the power bar.
	/// </summary>
	public float runGunTimer = 0f;
	GameObject forceField;
	private bool noEnergyLost = false;


	private int itemsOnScreen = 0;
	private int currentWeapon;
	private float guiPointDisplay = 0f;
	private float numberOfAsteroidsAlive = 0;
	/// <summary>
	/// Update ticks only the first flag that is true, in the order triple, seeker, lazer, energy,
	/// flak.
	/// </summary>
	public bool tripleGunStart = false;
	public bool seekerGunStart = false;
	public bool lazerGunStart = false;
	public bool energyGunStart = false;

	public float orginalFireRate;

	/// <summary>
	/// How long noEnergyLost lasts, in seconds, before DepleteEnergyTimer clears it.
	/// </summary>
	private float maxEnergyTimer = 3.0f;


	public GUIText gunTimerText;


	public bool flakGunStart = false;


	StartMenu SM;

	void Awake (){
		// OnGUI uses only absolute rects, so the layout pass is turned off.
		useGUILayout = false;
		instance = this;

	}
	// Use this for initialization
	void Start ()
	{
		SM = StartMenu.instance;
		orginalFireRate = 0.3f;
		// Carries the persistent shot-down count into this run's counter.
		numberOfMisslesDestroyed = Attributes.instance.misslesShotDown;

		shields = SM.shield;

		instance = this;
		forceField = GameObject.FindGameObjectWithTag ("Force Field");
		currentWeapon = 0;
		StartCoroutine(HUDUpdates ());

		// Worked out once here, so a later screen resize does not move these bars. Only the health
		// rect is rebuilt in each OnGUI.
		realEnergyRect = new Rect(Screen.width * energyRect.x, Screen.height * energyRect.y, 
		                          Screen.width * energyRect.width, -Screen.height * energyRect.height);
		realHealthRect = new Rect(Screen.width * healthRect.x, Screen.height * healthRect.y, 
		                          Screen.width * healthRect.width, Screen.height * healthRect.height);

		realPowerRect = new Rect(Screen.width * powerTimerRect.x, Screen.height * powerTimerRect.y, 
		                         Screen.width * powerTimerRect.width, -Screen.height * powerTimerRect.height);

		realShieldRect = new Rect(Screen.width * shieldRect.x, Screen.height * shieldRect.y, 
		                          Screen.width * shieldRect.width, Screen.height * shieldRect.height);
	}

	public void ResetValues ()
	{
		// Saves the finished run's totals before any counter below is zeroed.
		Save.instance.SaveStats(instance.NumberOfMisslesDestroyed, StartMenu.instance.overallHits, StartMenu.instance.overallMisses, 
		                        StartMenu.instance.overallMoneyMade, InvasionComplete.instance.wave);
		SM.points = 0;

		SM.health = 10f;
		SM.upgradeSpawnEnemies = 4;
		SpawnMissles.instance.WaveNumberString = 0;
		progressBarReplenishRate = 0.05f;
		shields = 0;
		multiplier = 1;
		numberOfMisslesDestroyed = 0;
		numberOfMisslesAlive = 0;
		progress = 1f;
		progressBarDepletionRate = 0.05f;
		// Passes the reset on to the other singletons after the HUD's own fields are reset.
		Player.instance.ResetValues ();
		ItemSpawnList.instance.ResetValues ();
		Weapon.instance.ResetValues ();
		Attributes.instance.ResetValues ();
		UpgradeInfo.instance.ResetValues ();
		InvasionComplete.instance.ResetAllStats ();
	}

	void OnGUI ()
	{
		// The bars are drawn only when timeScale is exactly 1, so they are hidden while the game
		// is paused or slowed.
		if (Time.timeScale == 1)
		{

			realHealthRect = new Rect (Screen.width * healthRect.x, Screen.height * healthRect.y, 
			                           Screen.width * healthRect.width, Screen.height * healthRect.height);


			// The full texture's height is scaled by energy. With a height of -200 and progress
			// 0.25, it spans -50 px. The empty texture is drawn after it, so it lies on top.
			GUI.DrawTexture (new Rect (realEnergyRect.x, realEnergyRect.y, realEnergyRect.width, 
			                           realEnergyRect.height * Mathf.Clamp01(progress)),
			                 progressBarFull);
			GUI.DrawTexture (realEnergyRect, progressBarEmpty);

			// The power bar shows the fraction of time left. For example, 12.5 s of 25 s gives a
			// half bar.
			if (runGunTimer != 0)
			{
				GUI.DrawTexture (new Rect (realPowerRect.x, realPowerRect.y, realPowerRect.width, 
				                           realPowerRect.height * Mathf.Clamp01 (runGunTimer / maxGunTimer)),
				                 powerBarFull);
				GUI.DrawTexture (realPowerRect, powerBarEmpty);
			}


			// Here the empty texture is drawn first and the full one over it. Width example: a
			// width of 300, healthSpacingEnd 0.9 and health 5 of 10 give 135 px.
			GUI.DrawTexture (realHealthRect, playerHealthEmpty);

			GUI.DrawTexture (new Rect (realHealthRect.x * healthSpacingStart, realHealthRect.y, realHealthRect.width * healthSpacingEnd * 
			                           Mathf.Clamp01(Player.instance.Health / Attributes.instance.playerMaxHealth), realHealthRect.height),
			                 playerHealthFull);

			// The bar's fill is shields divided by maxShields.
			if (shields != 0)
			{
				GUI.DrawTexture (new Rect (realShieldRect.x, realShieldRect.y, realShieldRect.width *
				                           Mathf.Clamp01(shields / Attributes.instance.maxShields), realShieldRect.height),
				                 playerShieldFull);
				GUI.DrawTexture (realShieldRect, playerShieldEmpty);
			}

		}

	}

	// Update is called once per frame
	void Update ()
	{

		// Floors the shared points at 0 every frame.
		if (SM.points <= 0)
		{
			SM.points = 0;
		}

		// Energy regenerates only while noEnergyLost is false. While it is true, the timer runs
		// until it clears the flag.
		if (!noEnergyLost)
		{
			progress += Time.deltaTime * progressBarReplenishRate;
		}
		else
		{
			DepleteEnergyTimer ();
		}

		// Only one power-weapon timer advances per frame.
		if (tripleGunStart)
		{
			GunTime ();
		}
		else if (seekerGunStart)
		{
			GunTimeSeeker ();
		}
		else if (lazerGunStart)
		{
			LazerGunTime ();
		}
		else if (energyGunStart)
		{
			EnergyGunTime ();
		}
		else if (flakGunStart)
		{
			FlakGunTime ();
		}
	}

	IEnumerator HUDUpdates ()
	{
		// Waits in scaled time, so the loop stalls while timeScale is 0.
		while (true)
		{
			if (Time.timeScale == 1)
			{
				moneyOnScreen.text = "$" + SM.points.ToString();

				if (numberOfMisslesAlive <= 0)
				{
					numberOfMisslesAlive = 0;
				}

				// Maps the indices 0 to 6 to weapon settings; any other index leaves the settings
				// as they were.
				if (currentWeapon == 0)
				{
					Player.instance.FireRate = Weapon.instance.SingleFireRate;
					progressBarDepletionRate = Weapon.instance.SingleEnergy;
					Weapon.instance.AmmoType = Weapon.AMMOTYPE.SINGLE;
					// Truncates energy, so the ammo count is 1 only when progress has reached 1
					// and is 0 otherwise.
					Weapon.instance.CurrentAmmo = (int)progress;
					Bullet.instance.bulletDamage = Weapon.instance.SingleDamage;
				}
				else if (currentWeapon == 1)
				{
					Player.instance.FireRate = Weapon.instance.TripleFireRate;
					progressBarDepletionRate = Weapon.instance.TripleEnergy;
					
					Weapon.instance.AmmoType = Weapon.AMMOTYPE.TRIPLE;
					Bullet.instance.bulletDamage = Weapon.instance.TripleDamage;
					
				}
				else if (currentWeapon == 2)
				{
					Player.instance.FireRate = Weapon.instance.SeekingFireRate;
					progressBarDepletionRate = Weapon.instance.SeekingEnergy;
					
					
					Weapon.instance.AmmoType = Weapon.AMMOTYPE.SEEKING;
					Bullet.instance.bulletDamage = Weapon.instance.SeekingDamage;
				}
				else if (currentWeapon == 3)
				{
					// The bomb fires at five times the single fire rate, takes its ammo from
					// BombAmmo and leaves bullet damage unchanged.
					Player.instance.FireRate = Weapon.instance.SingleFireRate * 5f;
					progressBarDepletionRate = Weapon.instance.BombEnergy;
					Weapon.instance.AmmoType = Weapon.AMMOTYPE.BOMB;
					Weapon.instance.CurrentAmmo = Weapon.instance.BombAmmo;
				}
				else if (currentWeapon == 4)
				{
					Player.instance.FireRate = Weapon.instance.LaserFireRate;
					progressBarDepletionRate = Weapon.instance.LaserEnergy;
					Weapon.instance.AmmoType = Weapon.AMMOTYPE.LASER;
					Bullet.instance.bulletDamage = Weapon.instance.LaserDamage;
				}
				else if (currentWeapon == 5)
				{
					Player.instance.FireRate = Weapon.instance.EnergyShotsFireRate;
					progressBarDepletionRate = Weapon.instance.EnergyShotsEnergy;
					Weapon.instance.AmmoType = Weapon.AMMOTYPE.ENERGY;
					
					Bullet.instance.bulletDamage = Weapon.instance.EnergyShotsDamage;
				}

				//For The Flak Gun
				else if (currentWeapon == 6)
				{
					Player.instance.FireRate = Weapon.instance.FlakGunFireRate;
					progressBarDepletionRate = Weapon.instance.FlakGunEnergy;
					Weapon.instance.AmmoType = Weapon.AMMOTYPE.FLAK;
					Bullet.instance.bulletDamage = Weapon.instance.FlakGunDamage;
				}

				// One whole shield point or more shows the force field at its set scale.
				if (shields >= 1)
				{
					forceField.transform.localScale = new Vector3 (2.20522f, 0.001f, 2.20522f);
				}

				if (progress >= 1)
				{
					progress = 1;
				}
				else if (progress <= 0)
				{
					progress = 0;
				}
			}
			yield return new WaitForSeconds (0.2f);
		}
	}

	/// <summary>
	/// Counts down by frame time. At zero it switches back to weapon 0 and fire-button image 0, and
	/// clears the timer and flag, which stops the power bar from drawing.
	/// </summary>
	public void FlakGunTime ()
	{
		runGunTimer -= Time.deltaTime;
		maxGunTimer = Weapon.instance.FlakGunTime;
		if (runGunTimer <= 0)
		{
			ChangeFireButton.instance.FireButtonImage (0);
			instance.CurrentWeapon = 0;
			runGunTimer = 0;
			flakGunStart = false;
		}
	}

	/// <summary>
	/// Same countdown as FlakGunTime, using TripleTime as the maximum.
	/// </summary>
	public void GunTime ()
	{
		runGunTimer -= Time.deltaTime;
		maxGunTimer = Weapon.instance.TripleTime;
		if (runGunTimer <= 0)
		{
			ChangeFireButton.instance.FireButtonImage (0);
			instance.CurrentWeapon = 0;
			runGunTimer = 0;
			tripleGunStart = false;
		}

	}

	/// <summary>
	/// Same countdown, using SeekingTime as the maximum.
	/// </summary>
	public void GunTimeSeeker ()
	{
		runGunTimer -= Time.deltaTime;
		maxGunTimer = Weapon.instance.SeekingTime;
		if (runGunTimer <= 0)
		{
			ChangeFireButton.instance.FireButtonImage (0);
			instance.CurrentWeapon = 0;
			runGunTimer = 0;
			seekerGunStart = false;
		}
	}

	/// <summary>
	/// Same countdown, using LaserTime as the maximum.
	/// </summary>
	public void LazerGunTime ()
	{
		runGunTimer -= Time.deltaTime;
		maxGunTimer = Weapon.instance.LaserTime;
		if (runGunTimer <= 0)
		{
			ChangeFireButton.instance.FireButtonImage (0);
			instance.CurrentWeapon = 0;
			runGunTimer = 0;
			lazerGunStart = false;
		}
	}

	/// <summary>
	/// Same countdown, using EnergyTime as the maximum.
	/// </summary>
	public void EnergyGunTime ()
	{
		runGunTimer -= Time.deltaTime;
		maxGunTimer = Weapon.instance.EnergyTime;
		if (runGunTimer <= 0)
		{
			ChangeFireButton.instance.FireButtonImage(0);
			instance.CurrentWeapon = 0;
			runGunTimer = 0;
			energyGunStart = false;
		}
	}

	public int GetMisslesOnScreen ()
	{
		return numberOfMisslesAlive;
	}

	/// <summary>
	/// Example: an amount of 2.25 with a multiplier of 3 adds 6.75 points and 6 money.
	/// </summary>
	public void IncreasePoints (float amount)
	{
		// moneyMade is whole money, so only the fraction of the multiplied amount is dropped.
		InvasionComplete.instance.moneyMade += (int)(amount * multiplier);
		SM.points += amount * multiplier;
	}

	/// <summary>
	/// When shields reach 0, the force field is scaled to zero to hide it.
	/// </summary>
	public void DecreaseShields (int amount)
	{
		shields -= amount;
		if (shields <= 0)
		{
			shields = 0;
			forceField.transform.localScale = new Vector3 (0, 0, 0);
		}
	}

	/// <summary>
	/// The result is capped, then the field is shown. Example: with a maximum of 3, adding 5 to 2
	/// gives 3.
	/// </summary>
	public void IncreaseShields (int amount)
	{
		shields += amount;
		if (shields > Attributes.instance.maxShields)
		{
			shields = Attributes.instance.maxShields;
		}
		if (shields >= 1)
		{
			forceField.transform.localScale = new Vector3 (2.20522f, 0.001f, 2.20522f);
		}
	}

	/// <summary>
	/// Updates three counters at once: the wave's kills, this run's count and the persistent
	/// attribute.
	/// </summary>
	public void IncreaseMisslesKilled (int amount)
	{
		InvasionComplete.instance.enemiesKilled +=  amount;
		numberOfMisslesDestroyed += amount;
		Attributes.instance.misslesShotDown += amount;
	}

	public void IncreaseMisslesAlive (int amount)
	{
		numberOfMisslesAlive += amount;
	}

	public void DecreaseMisslesAlive (int amount)
	{
		numberOfMisslesAlive -= amount;
	}

	/// <summary>
	/// Awards points, counts the kills, then lowers the alive count. The coroutine floors that
	/// count at 0.
	/// </summary>
	public void MissleDestroyed (float pointAmount, int misslesKilled)
	{
	
		IncreasePoints (pointAmount);
		IncreaseMisslesKilled(misslesKilled);
		DecreaseMisslesAlive (misslesKilled);

	}

	/// <summary>
	/// Each call also raises the per-enemy point value by 5, whatever the amount.
	/// </summary>
	public void IncreaseMultiplyer (int amount)
	{
		multiplier += amount;
		Attributes.instance.enemyPointAmount += 5;
	}
	
	public void ResetMultiplyer ()
	{
		multiplier = 1;
	}

	/// <summary>
	/// A shield takes the hit if one is up. Otherwise the damage grows with the wave: an
	/// enemyDamage of 1 at wave 5 deals 1 + 5 * 0.2 = 2.
	/// </summary>
	public void RemoveLife ()
	{
		if (shields > 0)
		{
			DecreaseShields(1);
		}
		else
		{
			Player.instance.RemoveHealth(StartMenu.instance.enemyDamage + Attributes.instance.waveNumberString * 0.2f);
		}
	}

	/// <summary>
	/// Capped at 1 here, with no lower bound; the coroutine floors energy at its next tick.
	/// </summary>
	public void IncreaseEnergy ()
	{
		progress += Attributes.instance.energyToAdd;
		if (progress > 1)
		{
			progress = 1;
		}
	}

	public void IncreaseEnergy (float amount)
	{
		progress += amount;
		if (progress > 1)
		{
			progress = 1;
		}
	}

	public void IncreaseEnergyRegainAmount (float amount)
	{
		progressBarReplenishRate += amount;
	}

	public float GetPoints ()
	{
		return SM.points;
	}

	public float GetProgress ()
	{
		return progress;
	}

	public float GetShields ()
	{
		return shields;
	}

	/// <summary>
	/// Neither caps the value nor updates the force field's scale.
	/// </summary>
	public void SetShields (int amount)
	{
		shields = amount;
	}

	public void SetPoints (int amount)
	{
		SM.points = amount;
	}

	public bool NoEnergyLost
	{
		get
		{
			return noEnergyLost;
		}
		set
		{
			noEnergyLost = value;
		}
	}

	/// <summary>
	/// Example: with maxEnergyTimer at 3, the flag clears on the first frame after more than 3 s
	/// have built up.
	/// </summary>
	void DepleteEnergyTimer ()
	{
		energyTimer += Time.deltaTime;
		if (energyTimer > maxEnergyTimer)
		{
			noEnergyLost = false;
			energyTimer = 0;
		}
	}

	public float MaxEnergyTime
	{
		get
		{
			return maxEnergyTimer;
		}
		set
		{
			maxEnergyTimer = value;
		}
	}

	/// <summary>
	/// A change takes effect at the next coroutine tick, up to 0.2 s later.
	/// </summary>
	public int CurrentWeapon
	{
		get
		{
			return currentWeapon;
		}
		set
		{
			currentWeapon = value;
		}
	}

	public float ProgressBarReplenishRate
	{
		get
		{
			return progressBarReplenishRate;
		}
		set
		{
			progressBarReplenishRate = value;
		}
	}

	public float ProgressBarDepletionRate
	{
		get
		{
			return progressBarDepletionRate;
		}
		set
		{
			progressBarDepletionRate = value;
		}
	}

	public float NumberOfAsteroidsAlive
	{
		get
		{
			return numberOfAsteroidsAlive;
		}
		set
		{
			numberOfAsteroidsAlive = value;
		}
	}

	public float Points
	{
		get
		{
			return SM.points;
		}
		set
		{
			SM.points = value;
		}
	}

	/// <summary>
	/// Subtracts through the Points property, then floors the result at 0.
	/// </summary>
	public void RemovePoints (float amount)
	{
		Points -= amount;

		if (Points <= 0)
		{
			Points = 0;
		}

	}

	/// <summary>
	/// GUI.Label works only during an OnGUI call, so callers must invoke this from one.
	/// </summary>
	public void DisplayStats ()
	{
		GUI.Label (labelRectStats, "Money: $" + SM.points.ToString() + "\nHealth: " + 
		           Player.instance.health.ToString() + " / " + Attributes.instance.playerMaxHealth.ToString()
		           + "\nShields: " + shields.ToString() + " / " + Attributes.instance.maxShields.ToString() + "\nMultiplyer: " + 
		           multiplier.ToString() + "\nMissles Shot Down: " + numberOfMisslesDestroyed.ToString() + "\nWave: " + 
		           SpawnMissles.instance.WaveNumberString.ToString());
	}

	/// <summary>
	/// The setter does not clamp; the coroutine clamps on its next pass.
	/// </summary>
	public float Progress
	{
		get
		{
			return progress;
		}
		set
		{
			progress = value;
		}
	}

	public int ItemsOnScreen
	{
		get
		{
			return itemsOnScreen;
		}
		set
		{
			itemsOnScreen = value;
		}
	}

	public int NumberOfMisslesDestroyed
	{
		get
		{
			return numberOfMisslesDestroyed;
		}
		set
		{
			numberOfMisslesDestroyed = value;
		}
	}

	/// <summary>
	/// Covers only indices 0 to 3, while the coroutine handles 0 to 6.
	/// </summary>
	private enum WeaponNames
	{
		Single = 0,
		Triple = 1,
		Seeker = 2,
		EMP = 3
	}

}
