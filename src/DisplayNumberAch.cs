/*
 * Each frame shows the board's count for the current image, prefixed with X.
 */
using UnityEngine;

public class DisplayNumberAch : MonoBehaviour {
	
	void Update ()
	{
		guiText.text = "X" + AchivementBoard.instance.listOfAchivements[AchivementBoard.instance.imageIndex].ToString();
	}
}
