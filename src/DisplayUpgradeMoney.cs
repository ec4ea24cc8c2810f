/*
 * Shows StartMenu points as money, refreshed every 0.2 s after 1 s.
 */
using UnityEngine;

public class DisplayUpgradeMoney : MonoBehaviour {
	void Start () {
		InvokeRepeating("RunUpdate", 1, 0.2f);
	}
	
	void RunUpdate () {
		guiText.text = "Money: $ " + StartMenu.instance.points;
	}
}
