/*
 * Shared store of upgrade data, reached through the static instance. ResetValues rebuilds thirteen
 * parallel per-slot lists: zeroed values and counts, fixed prices, only slot 0 unlocked, four
 * levels for slot 0 and three for every other, plus a fresh copy of the first thirteen upgrade
 * textures. PriceDisplay indexes upgradePrice by currentPowerSlection, so the selection must stay
 * in 0 to 12.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeInfo : MonoBehaviour {

	public static UpgradeInfo instance;
	public List<Texture2D> listOfAllupgrades;
	public List<Texture2D> orginalListOfAllUpgrades;
	public List<Texture2D> singleShotUpgrades;
	public List<Texture2D> tripleShotUpgrades;
	public List<Texture2D> RapidShotUpgrades;
	public List<Texture2D> LazerShotUpgrades;
	public List<Texture2D> SeekerShotUpgrades;
	public List<Texture2D> BombUpgrade;
	public List<Texture2D> FlakUpgrade;
	public List<Texture2D> MineUpgrade;
	public List<Texture2D> SataliteUpgrade;
	public List<Texture2D> maxEnergyUpgrade;
	public List<Texture2D> healthUpgrade;
	public List<Texture2D> shieldUpgrade;
	public List<Texture2D> slowUpgrade;
	public List<int> upgradeValues;
	public List<float> upgradePrice;
	public List<bool> unlockedWeapons;
	public List<int> numberOfUpgrades;
	public List<int> countOfUpgrades;
	public int currentPowerSlection;
	public GameObject tripleShotItem;
	public GameObject energyShotItem;
	public GameObject lazerItem;
	public GameObject seekerItem;
	public GameObject flakShotUpgrade;
	public GameObject bombItem;
	public GameObject sataliteObject;
	public GameObject maxEnergy;
	public GameObject healthItem;
	public GameObject shieldItem;
	public GameObject slowItem;
	public GameObject mineItem;

	public int numberOfMines = 3;
	public float slowTimer = 10.0f;

	void Awake()
	{
		instance = this;
	}

	public void ResetValues()
	{
		slowTimer = 10.0f;
		// After any reset six mines are available, not the three set at declaration.
		numberOfMines = 6;
		currentPowerSlection = 0;
		// The 13 is only capacity; the list starts empty and the loop's Adds give it its thirteen
		// entries.
		upgradeValues = new List<int>(13);
		for(int i = 0; i < 13;i++)
		{
			upgradeValues.Add(0);
		}

		// Thirteen prices, one per slot in order, so slot 0 costs 25 and slot 6 costs 500.
		upgradePrice = new List<float>(13);
		upgradePrice.Add(25);
		upgradePrice.Add(50);//101
		upgradePrice.Add(50);//102
		upgradePrice.Add(50);//103
		upgradePrice.Add(25);//201
		upgradePrice.Add(75);//202
		upgradePrice.Add(500);//203
		upgradePrice.Add(50);//301
		upgradePrice.Add(25);//401
		upgradePrice.Add(50);//402
		upgradePrice.Add(50);//501
		upgradePrice.Add(25);//601
		upgradePrice.Add(50);//602

		unlockedWeapons = new List<bool>();
		for(int i = 0; i < 13;i++)
		{
			if(i == 0)
			{
				unlockedWeapons.Add(true);
			}
			else
			{
				unlockedWeapons.Add(false);
			}
			
		}

		numberOfUpgrades = new List<int>(13);
		for(int i = 0; i < 13;i++)
		{
			if(i == 0)
			{
				numberOfUpgrades.Add(4);
			}
			else
			{
				numberOfUpgrades.Add(3);
			}
			
		}

		countOfUpgrades = new List<int>(13);
		for(int i = 0; i < 13;i++)
		{
			countOfUpgrades.Add(0);
		}

		//texture images
		listOfAllupgrades = new List<Texture2D>(13);
		for(int i = 0; i < 13;i++)
		{
			// Needs at least thirteen textures in the original list, which is only read, so every
			// reset starts from the same set.
			listOfAllupgrades.Add(orginalListOfAllUpgrades[i]);
		}
	}


}
