/*
 * Shows the end-of-wave and game-over stat screens, using four GUIText lines, a backing texture
 * and a button. It also keeps the per-wave hit, shot and money counters that other scripts fill
 * in. DisplayStats reports a single wave. A countdown armed through enableTimer leads to
 * DisplayStatsGameOver, which folds the wave counters into StartMenu's running totals, saves them
 * once and shows lifetime figures. RestartStats rolls the counters into the totals and clears them
 * for the next wave, while ResetAllStats zeroes both counters and totals and rearms the one-time
 * save.
 */
using UnityEngine;

public class InvasionComplete : MonoBehaviour 
{
	public GUIText guitext1;
	public GUIText guitext2;
	public GUIText guitext3;
	public GUIText guitext4;
	public GUITexture guitexture;
	public GUITexture button;
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their Start onwards; a second copy would
	/// replace the first.
	/// </summary>
	public static InvasionComplete instance;
	
	public int enemiesKilled;
	public int moneyMade;
	public float accuracy;
	public float hits;
	public float misses;
	public int planetHits;
	public bool displayButtons;
	public bool enableTimer;
	public float timer;
	public float overallAccuracy;
	public int lastCompleteWave;
	/// <summary>
	/// Guards the block in DisplayStatsGameOver so totals are added and saved once per game; only
	/// ResetAllStats sets it back to true.
	/// </summary>
	public bool updateLastStats = true;
	public int wave;
	
	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		// Every piece starts hidden; the display methods turn them on.
		guitext1.enabled = false;
		guitext2.enabled = false;
		guitext3.enabled = false;
		guitext4.enabled = false;
		guitexture.enabled = false;
		button.enabled = false;
	}

	void Update () 
	{
		// Once other code sets enableTimer, the game-over screen waits just over 3 seconds of
		// frame time; DisplayStatsGameOver clears enableTimer, so it fires once per arming.
		if (enableTimer)
		{
			if (timer > 3)
			{
				DisplayStatsGameOver();
			}
			else
			{
				timer += Time.deltaTime;
			}
		}
	}
	
	public void DisplayStats()
	{
		// WaveNumberString is used as a number here and offset by one for display, so 2 shows as
		// Invasion 3.
		wave = SpawnMissles.instance.WaveNumberString + 1;
		// misses counts every shot fired (Player.Fire), so this is hits over shots.
		accuracy = hits/misses;
		// Turns the ratio into a percentage: 7 hits over 10 shots gives 0.7, then 70, shown as
		// 70.0%. This is float division, so with no shots it gives NaN rather than throwing.
		accuracy *= 100;
		guitext2.text = "Enemies Killed: " + enemiesKilled.ToString();
		guitext3.text = "Money Made: $" + moneyMade.ToString();
		guitext4.text = "Accuracy: " + accuracy.ToString("F1") + "%";
		
		guitext1.text = "Invasion " + wave.ToString() + " Complete!";
		guitext1.enabled = true;
		guitexture.enabled = true;
		StartMenu.instance.CurrentTab = 0;
		guitext2.enabled = true;
		guitext3.enabled = true;
		guitext4.enabled = true;
		displayButtons = true;
		// timer is left above 3, so if enableTimer is set again before RestartStats zeroes it, the
		// next Update goes straight to the game-over screen.
		enableTimer = false;
		button.enabled = true;
		timer = 4;
	}
	
	public void DisplayStatsGameOver()
	{
		if (updateLastStats)
		{
			StartMenu.instance.overallHits += hits;
			StartMenu.instance.overallMisses += misses;
			StartMenu.instance.overallMoneyMade += moneyMade;
			// Recorded only inside the guard, so later calls keep showing the wave count from the
			// first call.
			lastCompleteWave = SpawnMissles.instance.WaveNumberString + 1;
		
			// Lifetime ratio from StartMenu's totals, e.g. 30 hits over 120 shots gives 25.0%;
			// kept in a field so guarded repeat calls still display it.
			overallAccuracy = StartMenu.instance.overallHits/StartMenu.instance.overallMisses;
			overallAccuracy *= 100;
			// Persists kills from HUD, the updated totals and the last wave; after this the guard
			// blocks another save until ResetAllStats runs.
			Save.instance.SaveStats(HUD.instance.NumberOfMisslesDestroyed, StartMenu.instance.overallHits, StartMenu.instance.overallMisses, StartMenu.instance.overallMoneyMade, lastCompleteWave);
			updateLastStats = false;
		}
		guitext2.text = "Total Enemies Killed: " + HUD.instance.NumberOfMisslesDestroyed.ToString();
		guitext3.text = "Total Money Made: $" + StartMenu.instance.overallMoneyMade.ToString();
		guitext4.text = "Overall Accuracy: " + overallAccuracy.ToString("F1") + "%";
		// Singular wording for exactly one invasion.
		if (lastCompleteWave == 1)
		{
			guitext1.text = "You lasted " + lastCompleteWave.ToString() + " invasion";
		}
		else
		{
			guitext1.text = "You lasted " + lastCompleteWave.ToString() + " invasions";
		}
		
		guitext1.enabled = true;
		guitexture.enabled = true;
		guitext2.enabled = true;
		guitext3.enabled = true;
		StartMenu.instance.CurrentTab = 3;
		button.enabled = true;
		guitext4.enabled = true;
		displayButtons = true;
		enableTimer = false;
	}
	
	public void RestartStats()
	{
		// Folds this wave's counters into the lifetime totals before clearing them, so the totals
		// carry over between waves.
		StartMenu.instance.overallHits += hits;
		StartMenu.instance.overallMisses += misses;
		StartMenu.instance.overallMoneyMade += moneyMade;

		guitext1.enabled = false;
		guitext2.enabled = false;
		guitext3.enabled = false;
		guitext4.enabled = false;
		guitexture.enabled = false;
		button.enabled = false;
		displayButtons = false;
		hits = 0;
		misses = 0;
		timer = 0;
		enemiesKilled = 0;
		accuracy = 0;
		moneyMade = 0;
	}
	
	public void ResetAllStats()
	{
		guitext1.enabled = false;
		guitext2.enabled = false;
		guitext3.enabled = false;
		guitext4.enabled = false;
		guitexture.enabled = false;
		button.enabled = false;
		displayButtons = false;
		// Rearms the one-time save for the next game.
		updateLastStats = true;
		// Unlike RestartStats, nothing is carried over: the lifetime totals are wiped too.
		StartMenu.instance.overallMoneyMade = 0;
		StartMenu.instance.overallMisses = 0;
		StartMenu.instance.overallHits = 0;
		overallAccuracy = 0;
		hits = 0;
		misses = 0;
		timer = 0;
		enemiesKilled = 0;
		accuracy = 0;
		moneyMade = 0;
	}
}
