/*
 * Every 0.25 seconds, writes the selected upgrade's price from the shared upgrade data into this
 * object's GUI text.
 */
using UnityEngine;

public class PriceDisplay : MonoBehaviour {

	UpgradeInfo UI;

	void Awake()
	{
		UI = UpgradeInfo.instance;
	}

	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("PriceUpdate",0.2f,0.25f);
	}

	void PriceUpdate()
	{
		guiText.text = "Cost: $ " + UI.upgradePrice[UI.currentPowerSlection];
	}
	
}
