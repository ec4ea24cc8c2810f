/*
 * Tracks achievement counters for a session and adds them onto the saved PlayerPrefs totals. Every
 * 3 seconds, while the level named Game is loaded, it compares live kill, money and mine figures
 * with thresholds. Each crossed threshold bumps its counter, raises the next threshold and flags
 * the unlock notice. ResetStats restores the thresholds and one-time flags, and SaveAchivements
 * writes the stored value plus the session counter for each key.
 */
using UnityEngine;

public class Achivements : MonoBehaviour
{
	public static Achivements instance;
	
	public int roundAccuracy;
	public int totalAccuract;
	
	public int roundKill;
	public int totalKill;
	
	public int unlockEverything;
	public int upgradeEverything;
	
	public int wavesComplete;
	public int moneyRound;
	public int moneyTotal;
	
	public int mineTotal;
	public int completeAllAchivements;
	
	InvasionComplete invasionComplete;
	
	AchivementUnlocked achUnlocked;
	
	/// <summary>
	/// Thresholds grow as they are met, so these starting values are also the targets that
	/// ResetStats restores.
	/// </summary>
	public int enemiesKilledWaveTotal = 100;
	public int enemiesTotalKilledInGame = 1000;
	public int moneyEarnedInRound = 500;
	public int moneyTotalEarned = 5000;
	public float roundAccLimit = 90;
	public float totalAccLimit = 80;
	public int mineTotals = 30;
	
	public int tempEnemiesKilledInWave;
	public int tempMoneyEarnedInRound;
	
	/// <summary>
	/// One-time guards, so the all-unlocked, all-upgraded and mine achievements each count at most
	/// once until ResetStats clears them.
	/// </summary>
	bool alreadyGotUnlock;
	bool alreadyGotUpgrades;
	bool alreadyGotMines;
	
	public float RoundAccLimit
	{
		get{return roundAccLimit;}
		set{roundAccLimit = value;}
	}
	public float TotalAccLimit
	{
		get{return totalAccLimit;}
		set{totalAccLimit = value;}
	}
	
	void Awake ()
	{
		instance = this;
		invasionComplete = InvasionComplete.instance;
		achUnlocked = AchivementUnlocked.instance;
	}
	void Start ()
	{
		InvokeRepeating("SlowUpdate",1f,3f);	
	}
	
	public void ResetStatsAchivements()
	{
		enemiesKilledWaveTotal = 100;
		moneyEarnedInRound = 500;
	}
	
	public void SlowUpdate ()
	{
		if(Application.loadedLevelName=="Game")
		{
			tempEnemiesKilledInWave = InvasionComplete.instance.enemiesKilled;
			tempMoneyEarnedInRound = InvasionComplete.instance.moneyMade;
			
			//Round Kills
			if(tempEnemiesKilledInWave >= enemiesKilledWaveTotal)
			{
				// Each pass awards at most one step: with 250 kills and a threshold of 100, this
				// pass counts once and moves the threshold to 200, and the next pass, three
				// seconds later, counts again and moves it to 300.
				roundKill++;
				enemiesKilledWaveTotal = enemiesKilledWaveTotal + 100;
				AchivementUnlocked.instance.unlocked = true;
			}
			//Total Kills
			if(HUD.instance.NumberOfMisslesDestroyed >= enemiesTotalKilledInGame)
			{
				totalKill++;
				enemiesTotalKilledInGame = enemiesTotalKilledInGame + 1000;
				AchivementUnlocked.instance.unlocked = true;
			}
			//Money Round
			if(tempMoneyEarnedInRound >= moneyEarnedInRound)
			{
				moneyRound++;
				moneyEarnedInRound = moneyEarnedInRound + 500;
				AchivementUnlocked.instance.unlocked = true;
			}
			//Money Total
			if(StartMenu.instance.overallMoneyMade >= moneyTotalEarned)
			{
				moneyTotal++;
				moneyTotalEarned = moneyTotalEarned + 5000;
				AchivementUnlocked.instance.unlocked = true;
			}
			//Check If All Unlocked
			if(CheckIfAllUnlocked())
			{
				// CheckIfAllUnlocked returns true only on the pass that first finds every weapon
				// unlocked, so this increments once per guard reset.
				unlockEverything++;	
			}
			//Check If All Upgraded
			if(CheckIfAllUpgraded())
			{
				upgradeEverything++;	
			}
			//Mines
			if(!alreadyGotMines)
				CheckMines();
		}
	}
	
	bool CheckIfAllUnlocked ()
	{
		if(!alreadyGotUnlock)
		{
			// Any locked weapon returns false early without setting the guard, so the check
			// repeats on later passes; an empty list counts as all unlocked.
			for(int i = 0; i < UpgradeInfo.instance.unlockedWeapons.Count; i++)
			{
				if(!UpgradeInfo.instance.unlockedWeapons[i])
					return false;
			}
			AchivementUnlocked.instance.unlocked = true;
			alreadyGotUnlock = true;
			return true;
		}
		else 
			return false;
	}
	bool CheckIfAllUpgraded ()
	{
		if(!alreadyGotUpgrades)
		{
			for(int i = 0; i < UpgradeInfo.instance.countOfUpgrades.Count; i++)
			{
				// Entry 6 is left out of the requirement; every other entry needs at least 3
				// upgrades.
				if(i != 6)
				{	
					if(UpgradeInfo.instance.countOfUpgrades[i] < 3)
						return false;
				}
			}
			AchivementUnlocked.instance.unlocked = true;
			alreadyGotUpgrades = true;
			return true;
		}
		else
			return false;
	}
	
	bool CheckIfAllAchivements ()
	{
	if(roundAccuracy > 0 && totalAccuract > 0 && roundKill > 0 && totalKill > 0 && unlockEverything > 0 && upgradeEverything > 0 && wavesComplete > 0 && moneyRound > 0 && moneyTotal > 0)
			return true;
		else
			return false;
	}
	void CheckMines ()
	{
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Mine");
		// Needs strictly more mines than mineTotals, which is 31 with the default of 30.
		if(gos.Length > mineTotals && !alreadyGotMines)
		{
			alreadyGotMines = true;
			mineTotal++;
			AchivementUnlocked.instance.unlocked = true;
		}
	}
	
	public void ResetStats ()
	{
		tempEnemiesKilledInWave = 0;
		tempMoneyEarnedInRound = 0;	
		
		enemiesKilledWaveTotal = 100;
		enemiesTotalKilledInGame = 1000;
		moneyEarnedInRound = 500;
		moneyTotalEarned = 5000;
		alreadyGotUnlock = false;
		alreadyGotUpgrades = false;
		alreadyGotMines = false;
	}
	/// <summary>
	/// Each key becomes its stored value plus the session counter, and the counters themselves are
	/// left unchanged; All is written as completeAllAchivements, with nothing added to it.
	/// </summary>
	public void SaveAchivements ()
	{
		//Round Acc
		PlayerPrefs.SetInt("RoundAcc",UpdateAchivements(roundAccuracy,"RoundAcc"));
		//Total Acc
		PlayerPrefs.SetInt("TotalAcc",UpdateAchivements(totalAccuract,"TotalAcc"));
		//Round Kill
		PlayerPrefs.SetInt("RoundKill",UpdateAchivements(roundKill,"RoundKill"));
		//Total Kill
		PlayerPrefs.SetInt("TotalKill",UpdateAchivements(totalKill,"TotalKill"));
		//Unlock Everything
		PlayerPrefs.SetInt("UnlockEverything",UpdateAchivements(unlockEverything,"UnlockEverything"));
		//Upgrade Everything
		PlayerPrefs.SetInt("UpgradeEverything",UpdateAchivements(upgradeEverything,"UpgradeEverything"));
		//Waves Complete
		PlayerPrefs.SetInt("WavesComplete",UpdateAchivements(wavesComplete,"WavesComplete"));
		//Money Round
		PlayerPrefs.SetInt("MoneyRound",UpdateAchivements(moneyRound,"MoneyRound"));
		//Money Total
		PlayerPrefs.SetInt("MoneyTotal",UpdateAchivements(moneyTotal,"MoneyTotal"));
		//Mines
		PlayerPrefs.SetInt("Mines",UpdateAchivements(mineTotal,"Mines"));
		//All Achivements
		PlayerPrefs.SetInt("All",completeAllAchivements);
	}
	public int UpdateAchivements (int variable, string name)
	{
		// Adds the session counter onto the stored value; a missing key reads as 0, so the first
		// save stores the counter itself.
		return PlayerPrefs.GetInt(name) + variable;
	}
	
	public string DisplayAchivementCount (string name)
	{
		return "x" + PlayerPrefs.GetInt(name).ToString();
	}
	
	public int DisplayIntAchivementCount (string name)
	{
		return PlayerPrefs.GetInt(name);
	}
}
