/*
 * Shows the named preference's saved count as x-prefixed text once, at start.
 */
using UnityEngine;

public class DisplayAchivements : MonoBehaviour
{
	public string nameOfPref;
	Achivements ach;
	
	void Start ()
	{
		ach = Achivements.instance;
		guiText.text = ach.DisplayAchivementCount(nameOfPref);
	}
}
