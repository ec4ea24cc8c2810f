/*
 * Plays whole games through the Host session, pressing keys and on-screen controls and letting
 * game time pass, to check how achievements are counted, saved to PlayerPrefs and shown, and how
 * the save file and the reset work. Each test starts its own game with Play.Game. It then reads
 * and sets the game's singletons directly, lowering thresholds or seeding values so that a short
 * run reaches them. Order within a test matters: counters are checked only after the waits and
 * presses that move them, and PlayerPrefs values seeded first are read back after the menu saves.
 */
using System;
using System.IO;
using System.Xml;
using Host;
using UnityEngine;
using Xunit;

public class AchievementTests
{
	/// <summary>Turns the gun with A/D until it points at the given spot.</summary>
	static void Aim(Session s, Vector3 at)
	{
		// The gun's angle is -2 x ZRotation; D raises ZRotation, and the gun fires along its up.
		float want = (float)(Math.Atan2(at.x, at.y) * 90 / Math.PI);
		// Example: a spot at (1, 1) gives Atan2 = π/4, so want = 22.5; at that ZRotation the gun
		// angle is -45 degrees, pointing up and to the right. The loop stops within 1 of want or
		// after 600 steps, and within 10 of it each 1/60 s press is followed by a frame with no
		// key held.
		for (int i = 0; i < 600 && Math.Abs(Player.instance.ZRotation - want) > 1; i++)
		{
			s.Key(Player.instance.ZRotation < want ? "D" : "A", 1 / 60f);
			if (Math.Abs(Player.instance.ZRotation - want) < 10) s.Wait(1 / 60f);
		}
	}

	[Fact]
	public void AchievementsEarnedInPlayAreSavedAtTheMenuAndShownOnTheBoard()
	{
		Session s = Play.Game();
		// Counts seeded as if from an earlier game: after the menu saves, RoundKill should read 2
		// + 1 = 3 and All should read this game's 0, not 4.
		PlayerPrefs.SetInt("RoundKill", 2);
		PlayerPrefs.SetInt("All", 4);
		// Inspector thresholds lowered so a first wave reaches them.
		Achivements a = Achivements.instance;
		a.enemiesKilledWaveTotal = 2;
		a.moneyEarnedInRound = 4;
		a.mineTotals = 3;

		Aim(s, Play.Find("MineCrate(Clone)").transform.position);
		s.Key("Space", 2);
		Assert.Equal(3, Play.Count("Mine"));
		// Mines count only when strictly more than the threshold are out at once.
		s.Wait(3);
		Assert.Equal(0, a.mineTotal);
		// With the threshold at 2 the same three mines now pass; the loop below waits at most 300
		// frames, five seconds, for the pop-up.
		a.mineTotals = 2;
		GUITexture popUp = Play.Find("Manager").guiTexture;
		for (int i = 0; i < 300 && !popUp.enabled; i++) s.Wait(1 / 60f);
		Assert.Equal(1, a.mineTotal);
		Assert.True(popUp.enabled);
		// The pop-up turns itself off within 2.05 s of appearing.
		s.Wait(2.05f);
		Assert.False(popUp.enabled);
		// Up to 20 rounds of a 2 s wait and a bomb, stopping once both the kill and the money
		// achievement have been counted.
		for (int i = 0; i < 20 && (a.roundKill == 0 || a.moneyRound == 0); i++)
		{
			s.Wait(2);
			s.Click("Bomb", 0);
		}
		Assert.Equal(new[] { 1, 1 }, new[] { a.roundKill, a.moneyRound });
		// Each threshold rose by its step once reached, so the next check counts nothing more.
		Assert.Equal(new[] { 102, 504 }, new[] { a.enemiesKilledWaveTotal, a.moneyEarnedInRound });
		// Worked numbers for the check above: 2 + 100 = 102 and 4 + 500 = 504; three more seconds
		// of play then leave both counts at 1.
		s.Wait(3);
		Assert.Equal(new[] { 1, 1 }, new[] { a.roundKill, a.moneyRound });

		// Quit to game over; the menu picture then saves the achievements and returns to the title.
		s.Click("Pause", 0);
		s.Click("PauseLeft", 0);
		s.Click("PauseImage", 0);
		// Eight seconds let the game-over screen come up, where the next-wave picture has turned
		// into the main-menu picture.
		s.Wait(8);
		Assert.Equal("mainMenu", Play.Find("NextWaveImage").guiTexture.texture.name);
		s.Click("NextWaveImage", 0);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		// Added to the counts of earlier games; "All" is overwritten.
		Assert.Equal(3, PlayerPrefs.GetInt("RoundKill"));
		Assert.Equal(1, PlayerPrefs.GetInt("MoneyRound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mines"));
		Assert.Equal(0, PlayerPrefs.GetInt("All"));

		s.Wait(5);
		// From the first option, two steps left wrap 0 to 5 and then to 4, the achievement board
		// in the order that MenuTests walks through.
		s.Click("MenuLeft", 0);
		s.Click("MenuLeft", 0);
		s.Click("MenuImage", 0);
		Assert.Equal("AchivementScene", Application.loadedLevelName);
		string shown = s.Show();
		Assert.Contains("text AchRoundKillCount: \"x3\"", shown);
		Assert.Contains("text AchMinesCount: \"x1\"", shown);
		// The board draws each count as a label just left of its picture: money at y 224 shows x1,
		// and All, saved as 0, shows x0 beside its grey picture.
		Assert.Contains("drawn label \"x1\" (38, 224, 38x32)\n  drawn label achMoneyRound ", shown);
		Assert.Contains("drawn label \"x0\" (38, 320, 38x32)\n  drawn label achAllGrey ", shown);
		// Two steps right reach the round-kill page (X3); three steps left from there reach the
		// All page (X0).
		s.Click("AchRight", 0);
		s.Click("AchRight", 0);
		Assert.Contains("image AchImage: achRoundKill\n", s.Show());
		Assert.Equal("X3", Play.Find("AchCount").guiText.text);
		for (int i = 0; i < 3; i++) s.Click("AchLeft", 0);
		Assert.Contains("image AchImage: achAllGrey\n", s.Show());
		Assert.Equal("X0", Play.Find("AchCount").guiText.text);
		s.Click("AchReturn", 0);
		Assert.Equal("NewStartMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheNextInvasionCountsRoundAccuracyAndTheMenuFifteenWaves()
	{
		Session s = Play.Game();
		Achivements a = Achivements.instance;
		// Set below the usual value to show that the next invasion replaces it.
		a.enemiesKilledWaveTotal = 50;
		// Only bombs: each enemy in a blast counts two hits and one miss.
		s.Wait(13);
		// Three bombs 4 s apart, more than the 3 s that must pass between bombs.
		for (int i = 0; i < 3; i++)
		{
			s.Click("Bomb", 0);
			s.Wait(4);
		}
		// Waits up to 60 s for the invasion-complete screen to offer its buttons.
		for (int i = 0; i < 60 && !InvasionComplete.instance.displayButtons; i++) s.Wait(1);
		Assert.True(InvasionComplete.instance.accuracy >= 90);
		// Choosing the next invasion counts the round-accuracy achievement once and puts the
		// thresholds at 100 kills and 500 money, replacing the 50 set above.
		s.Click("NextWaveRight", 0);
		s.Click("NextWaveImage", 0);
		Assert.Equal(1, a.roundAccuracy);
		Assert.Equal(new[] { 100, 500 }, new[] { a.enemiesKilledWaveTotal, a.moneyEarnedInRound });

		// With the wave number at 14 the game-over text reads 15 invasions (14 + 1), and saving at
		// the menu then counts WavesComplete and RoundAcc once each.
		Attributes.instance.waveNumberString = 14;
		s.Wait(10);
		s.Click("Pause", 0);
		s.Click("PauseLeft", 0);
		s.Click("PauseImage", 0);
		s.Wait(8);
		Assert.Contains("You lasted 15 invasions", s.Show());
		s.Click("NextWaveImage", 0);
		Assert.Equal(1, PlayerPrefs.GetInt("WavesComplete"));
		Assert.Equal(1, PlayerPrefs.GetInt("RoundAcc"));
	}

	[Fact]
	public void SaveDataWritesThePlayerAndLoadsItBackAndWithoutTheFileClearsShieldsAndPoints()
	{
		Session s = Play.Game();
		// The shipped save file is read first and written back in finally, so other tests see it
		// unchanged whatever fails here.
		string file = Application.dataPath + "/XML/gamedata.xml";
		string shipped = File.ReadAllText(file);
		try
		{
			Player.instance.health = 7.5f;
			HUD.instance.IncreaseShields(2);
			HUD.instance.IncreasePoints(35);
			// Two writes still give a single Player element, so each write replaces the saved
			// player instead of adding one.
			SaveData.instance.WriteToXml();
			SaveData.instance.WriteToXml();
			var xml = new XmlDocument();
			xml.Load(file);
			Assert.Equal("<GameData><Player><currentHealth>7.5</currentHealth><maxHealth>10</maxHealth><currentShields>2</currentShields>"
				+ "<maxShields>3</maxShields><points>35</points></Player></GameData>", xml.DocumentElement.OuterXml);

			// Every value is changed before loading, so the assert shows that each one came from
			// the file.
			Player.instance.health = 4;
			Attributes.instance.playerMaxHealth = 12;
			Attributes.instance.maxShields = 5;
			HUD.instance.SetShields(1);
			HUD.instance.SetPoints(90);
			SaveData.instance.LoadFromXml();
			Assert.Equal(new[] { 7.5f, 10, 2, 3, 35 }, new[] { Player.instance.health, Attributes.instance.playerMaxHealth,
				HUD.instance.GetShields(), Attributes.instance.maxShields, HUD.instance.GetPoints() });

			// Without the file, a write creates none, and a load keeps health and both maximums
			// but sets shields and points to 0.
			File.Delete(file);
			SaveData.instance.WriteToXml();
			Assert.False(File.Exists(file));
			SaveData.instance.LoadFromXml();
			Assert.Equal(new[] { 7.5f, 10, 0, 3, 0 }, new[] { Player.instance.health, Attributes.instance.playerMaxHealth,
				HUD.instance.GetShields(), Attributes.instance.maxShields, HUD.instance.GetPoints() });
			// Half a second lets the HUD redraw the money text from the cleared points.
			s.Wait(0.5f);
			Assert.Equal("$0", Play.Find("Money").guiText.text);
		}
		finally
		{
			File.WriteAllText(file, shipped);
		}
	}

	[Fact]
	public void ResetValuesSavesTheStatsThenPutsTheGameBackToItsStart()
	{
		Session s = Play.Game();
		// Thirteen seconds in, three bombs 3.1 s apart, just over the gap needed between bombs,
		// kill some enemies and earn points.
		s.Wait(13);
		for (int i = 0; i < 3; i++)
		{
			s.Click("Bomb", 0);
			s.Wait(3.1f);
		}
		int kills = HUD.instance.NumberOfMisslesDestroyed;
		Assert.True(kills > 0);
		Assert.True(HUD.instance.GetPoints() > 0);

		// ResetValues first stores the kill count as the OverallKilled float pref, then restores
		// the start values checked below: 10 health, 3 bombs, 6 mines, the upgrade list with
		// upgSlow at index 12 and a drop list holding only the shield crate.
		HUD.instance.ResetValues();
		Assert.Equal(kills, PlayerPrefs.GetFloat("OverallKilled"));
		Assert.Equal(0, HUD.instance.GetPoints());
		Assert.Equal(0, HUD.instance.NumberOfMisslesDestroyed);
		Assert.Equal(10, Player.instance.health);
		Assert.Equal(0, Player.instance.BombsAvailable);
		Assert.Equal(3, Weapon.instance.BombAmmo);
		Assert.Equal(0, Attributes.instance.misslesShotDown);
		Assert.Equal(0, InvasionComplete.instance.enemiesKilled);
		Assert.Equal(0, StartMenu.instance.overallHits);
		Assert.Equal(6, UpgradeInfo.instance.numberOfMines);
		Assert.Equal("upgSlow", UpgradeInfo.instance.listOfAllupgrades[12].name);
		Assert.Equal(new[] { "ShieldbounsCrate" }, ItemSpawnList.instance.itemDropObject.ConvertAll(g => g.name).ToArray());
	}
}
