using UnityEngine;

/// <summary>
/// Holds best-run and lifetime statistics in PlayerPrefs.
/// </summary>
public class Save : MonoBehaviour {
	public static Save instance;
	// stats saved
	float accuracy;
	float enemiesKilled;
	float moneyMade;
	float hits;
	float misses;
	int wave;
	// overall stats
	float overallAcc;
	float overallKilled;
	float overallMoney;
	float overallHits;
	float overallMisses;
	int overallWave;
	void Awake() {
		instance = this;
	}
	void Update() {
		// The editor-only P key wipes every saved preference, including keys outside these
		// statistics.
		if (Application.isEditor && Input.GetKeyDown(KeyCode.P)) {
			PlayerPrefs.DeleteAll();
		}
	}
	public void SaveStats(float _enemiesKilled, float _hits, float _misses, float _moneyMade, int _wave) {
		float tempAcc = PlayerPrefs.GetFloat("Acc");
		float tempMoney = PlayerPrefs.GetFloat("Money");
		float tempEnem = PlayerPrefs.GetFloat("EnemiesKIA");
		int tempWave = PlayerPrefs.GetInt("Wave");
		// misses counts every shot fired, so this is hits over shots; 0/0 gives NaN, which never
		// wins the comparison below.
		float currAcc = _hits / _misses;
		// checks highscores
		if (_wave > tempWave) {
			wave = _wave;
			PlayerPrefs.SetInt("Wave", wave);
		}
		if (currAcc > tempAcc) {
			accuracy = currAcc;
			PlayerPrefs.SetFloat("Acc", accuracy);
		}
		if (_moneyMade > tempMoney) {
			moneyMade = _moneyMade;
			PlayerPrefs.SetFloat("Money", moneyMade);		
		}
		if (_enemiesKilled > tempEnem) {
			enemiesKilled = _enemiesKilled;
			PlayerPrefs.SetFloat("EnemiesKIA", enemiesKilled);
		}
		// checks overall
		overallKilled = PlayerPrefs.GetFloat("OverallKilled") + _enemiesKilled; // overall stored killed plus this number
		PlayerPrefs.SetFloat("OverallKilled", overallKilled); // tell prefs to save the total killed as this
		
		overallMoney = PlayerPrefs.GetFloat("OverallMoney") + _moneyMade;
		PlayerPrefs.SetFloat("OverallMoney", overallMoney);
		
		overallHits = PlayerPrefs.GetFloat("OverallHits") + _hits;
		PlayerPrefs.SetFloat("OverallHits", overallHits);
		
		overallMisses = PlayerPrefs.GetFloat("OverallMisses") + _misses;
		PlayerPrefs.SetFloat("OverallMisses", overallMisses);
		
		// Lifetime accuracy is recomputed from the summed hits and shots.
		overallAcc = overallHits / overallMisses;
		PlayerPrefs.SetFloat("OverallAcc", overallAcc);
		
		overallWave = PlayerPrefs.GetInt("OverallWave") + _wave;
		PlayerPrefs.SetInt("OverallWave", overallWave);
	}
	/// <summary>
	/// Lifetime hits and misses are not reloaded here; SaveStats reads them straight from
	/// PlayerPrefs.
	/// </summary>
	public void Load() {
		// highscore
		enemiesKilled = PlayerPrefs.GetFloat("EnemiesKIA");
		moneyMade = PlayerPrefs.GetFloat("Money");
		accuracy = PlayerPrefs.GetFloat("Acc");
		wave = PlayerPrefs.GetInt("Wave");
		// overall
		overallAcc = PlayerPrefs.GetFloat("OverallAcc");
		overallKilled = PlayerPrefs.GetFloat("OverallKilled");
		overallMoney = PlayerPrefs.GetFloat("OverallMoney");
		overallWave = PlayerPrefs.GetInt("OverallWave");
	}
	// Get Best Stats
	public int GetBestWave() {
		return wave;
	}
	public float GetBestMoney() {
		return moneyMade;
	}
	public float GetBestKilled() {
		return enemiesKilled;
	}
	public float GetBestAcc() {
		// Scales the stored ratio for display as a percentage.
		return accuracy * 100;
	}
	// Get Totals
	public float GetOverallAcc() {
		return overallAcc * 100;
	}
	public float GetOverallKilled() {
		return overallKilled;
	}
	public float GetOverallMoney() {
		return overallMoney;
	}
	public int GetOverallWaves() {
		return overallWave;
	}
}
