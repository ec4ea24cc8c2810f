/*
 * Fills this text once with one saved stat, chosen by textToDisplay in the inspector. Best-run
 * values and lifetime totals both come from Save.instance, which has to be loaded before this
 * Start runs.
 */
using UnityEngine;

public class DisplayHighScores : MonoBehaviour {
	public enum TextToDisplay {
		OverallMon, OverallEnem, OverallAc, Acc, Money, Enem, OverallWaves, Wave
	}
	public TextToDisplay textToDisplay;
	/// <summary>
	/// Start runs only once, so the text keeps its first value even if the saved stats change
	/// later.
	/// </summary>
	void Start () {
		if (textToDisplay == TextToDisplay.OverallMon) {
			guiText.text = "Money: $" + Save.instance.GetOverallMoney().ToString();
		}
		else if (textToDisplay == TextToDisplay.OverallEnem) {
			guiText.text = "Enemies: " + Save.instance.GetOverallKilled().ToString();
		}
		else if (textToDisplay == TextToDisplay.OverallAc) {
			// The accuracy getters return a ratio times 100, so a stored 0.734 shows as "73 %",
			// because F0 rounds to a whole percent.
			guiText.text = "Accuracy: " + Save.instance.GetOverallAcc().ToString("F0") + " %";
		}
		else if (textToDisplay == TextToDisplay.Acc) {
			guiText.text = "Accuracy: " + Save.instance.GetBestAcc().ToString("F0") + "%";
		}
		else if (textToDisplay == TextToDisplay.Enem) {
			guiText.text = "Enemies: " + Save.instance.GetBestKilled().ToString();
		}
		else if (textToDisplay == TextToDisplay.Money) {
			guiText.text = "Money: $" + Save.instance.GetBestMoney().ToString();
		}
		else if (textToDisplay == TextToDisplay.OverallWaves) {
			guiText.text = "Invasions: " + Save.instance.GetOverallWaves().ToString();
		}
		else if (textToDisplay == TextToDisplay.Wave) {
			guiText.text = "Invasions: " + Save.instance.GetBestWave().ToString();
		}
	}
}
