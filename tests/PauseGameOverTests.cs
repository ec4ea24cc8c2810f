/*
 * Drives the game through a Session to check the pause menu, the end of a game and the stats it
 * saves. The pause tests click or touch Pause, the PauseLeft and PauseRight arrows and PauseImage,
 * then read Time.timeScale, StartMenu's volume fields and the text dump that Show returns. The
 * game-over test lets an enemy reach the planet, matches the stats screen against PlayerPrefs, and
 * then follows the way back through the title to a new game. The quit test reaches the same stats
 * from the pause menu and reads them back in High Scores, in this run and in a later one.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

public class PauseGameOverTests
{
	/// <summary>
	/// Pause shows the texture named "play" while time is stopped and "pause" while the game runs,
	/// so its texture name tells whether the game is paused.
	/// </summary>
	static string Texture(string name) { return Play.Find(name).guiTexture.texture.name; }

	static string Scores(string screen)
	{
		// Keeps only the dump lines that start with two spaces and "text Score", so two runs are
		// compared on the high-score texts alone and not on the rest of the screen.
		return string.Join("\n", System.Array.FindAll(screen.Split('\n'), line => line.StartsWith("  text Score")));
	}

	static bool EnemyNear(float distance)
	{
		// Distance is measured from the world origin, where the Planet object sits at (0, 0, 0).
		// The loop returns true on the first enemy inside that distance.
		foreach (string tag in new[] { "Missle", "Asteroid" })
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
				if (go.transform.position.magnitude < distance) return true;
		return false;
	}

	[Fact]
	public void PauseButtonStopsTimeAndThePauseMenuTogglesSoundAndResumes()
	{
		Session s = Play.Game();
		// Pause is refused while no enemy exists, so the wait lets the wave's enemies appear
		// first.
		s.Wait(9.5f);
		Assert.Equal("", s.Click("Pause", 0));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("play", Texture("Pause"));
		Assert.Contains("image PauseImage: resume", s.Show());

		// Right from resume moves to the effects tab. Each PauseImage click there flips
		// effectsVolume, here to 0 and then back to 1.
		s.Click("PauseRight", 0);
		s.Click("PauseImage", 0);
		Assert.Equal(0, StartMenu.instance.effectsVolume);
		Assert.Contains("image PauseImage: effectsOff", s.Show());
		s.Click("PauseImage", 0);
		Assert.Equal(1, StartMenu.instance.effectsVolume);
		// The music tab sets both musicVolume and the audio source's volume to 0. Right then moves
		// to quit and wraps back to resume.
		s.Click("PauseRight", 0);
		s.Click("PauseImage", 0);
		Assert.Equal(0, StartMenu.instance.musicVolume);
		Assert.Equal(0, StartMenu.instance.audio.volume);
		Assert.Contains("image PauseImage: musicOff", s.Show());
		s.Click("PauseRight", 0);
		Assert.Contains("image PauseImage: quit", s.Show());
		s.Click("PauseRight", 0);
		Assert.Contains("image PauseImage: resume", s.Show());
		// Left from resume wraps to index 3, the quit tab. Right then returns to resume, and
		// clicking it restarts time and removes the menu.
		s.Click("PauseLeft", 0);
		Assert.Equal(3, StartMenu.instance.pauseTab);

		s.Click("PauseRight", 0);
		s.Click("PauseImage", 0);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("pause", Texture("Pause"));
		Assert.DoesNotContain("PauseImage", s.Show());

		// By touch: pause, turn music back on, resume.
		s.Touch("Pause", 0);
		Assert.Equal(0, Time.timeScale);
		// Two steps left from resume go past quit to the music tab, which still shows musicOff
		// from the clicks above.
		s.Touch("PauseLeft", 0);
		s.Touch("PauseLeft", 0);
		Assert.Contains("image PauseImage: musicOff", s.Show());
		s.Touch("PauseImage", 0);
		Assert.Equal(1, StartMenu.instance.musicVolume);
		Assert.False(StartMenu.instance.isMusicMuted);
		// Two steps right go from music past quit to resume, and PauseImage then restarts time.
		s.Touch("PauseRight", 0);
		s.Touch("PauseRight", 0);
		s.Touch("PauseImage", 0);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Player.instance.health > 0);
	}

	[Fact]
	public void PauseDoesNothingWhileNoEnemyIsLeft()
	{
		Session s = Play.Game();
		s.Wait(2);
		// Two seconds in, no Missle or Asteroid exists yet. Both the click and the touch leave
		// time running, the button texture unchanged and no menu on screen.
		Assert.Equal(0, Play.Count("Missle") + Play.Count("Asteroid"));
		s.Click("Pause", 0);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("pause", Texture("Pause"));
		s.Touch("Pause", 0);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("PauseImage", s.Show());
	}

	[Fact]
	public void EnemiesThatDestroyThePlanetEndTheGameWithSavedStatsAndAFreshManager()
	{
		// The prefs folder is new, so the saved figures can only come from this game.
		string prefs = Play.NewPrefs();
		Session s = Play.Game(prefs);
		s.Wait(9.5f);
		// Holding Space fires shots, which gives the overallMisses > 0 that the accuracy check
		// divides by.
		s.Key("Space", 2);
		// Steps 0.1 s at a time, for at most 30 s, until an enemy is within 1.2 of the planet.
		// Health is then cut to 0.05 so that this enemy's hit ends the game.
		for (int i = 0; i < 300 && !EnemyNear(1.2f); i++) s.Wait(0.1f);
		Player.instance.Health = 0.05f;
		for (int i = 0; i < 50 && Player.instance.health > 0; i++) s.Wait(0.1f);
		Assert.True(Player.instance.health <= 0);

		// A short time after the end, the planet shows its destroyed look and every Missle,
		// Asteroid and Item is gone, but the stats are not shown yet.
		s.Wait(0.3f);
		string screen = s.Show();
		Assert.Contains("object Planet [Untagged] (0.00, 0.00, 0.00) planetDestroyed", screen);
		Assert.Contains("MushroomCloud(Clone)", screen);
		Assert.Equal(0, Play.Count("Missle") + Play.Count("Asteroid") + Play.Count("Item"));
		Assert.DoesNotContain("You lasted", screen);

		s.Wait(3);
		screen = s.Show();
		int kills = HUD.instance.NumberOfMisslesDestroyed;
		StartMenu old = StartMenu.instance;
		Assert.True(old.overallMisses > 0);
		// The game shows hits divided by overallMisses, times 100, to one decimal. For example, 3
		// hits over 12 gives "25.0".
		float accuracy = old.overallHits / old.overallMisses * 100;
		Assert.Contains("text StatsTitle: \"You lasted 1 invasion\"", screen);
		Assert.Contains("text StatsKills: \"Total Enemies Killed: " + kills + "\"", screen);
		Assert.Contains("text StatsMoney: \"Total Money Made: $" + old.overallMoneyMade + "\"", screen);
		Assert.Contains("text StatsAccuracy: \"Overall Accuracy: " + accuracy.ToString("F1") + "%\"", screen);
		Assert.Contains("image NextWaveImage: mainMenu", screen);
		// Wave and OverallWave are 1 because the first invasion was the last. OverallKilled must
		// equal the HUD's kill count, and Money the money made.
		Assert.Equal(1, PlayerPrefs.GetInt("Wave"));
		Assert.Equal(1, PlayerPrefs.GetInt("OverallWave"));
		Assert.Equal(kills, PlayerPrefs.GetFloat("OverallKilled"));
		Assert.Equal(old.overallMisses, PlayerPrefs.GetFloat("OverallMisses"));
		Assert.Equal(old.overallMoneyMade, PlayerPrefs.GetFloat("Money"));

		// The figures are saved once, not again on each frame that shows them.
		s.Wait(1);
		Assert.Equal(1, PlayerPrefs.GetInt("OverallWave"));

		// Main menu loads TitleScreen. The old StartMenu then compares equal to null, a new
		// instance exists, and the scene holds a single Manager.
		s.Click("NextWaveImage", 0);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Assert.True(old == null);
		Assert.NotNull(StartMenu.instance);
		Assert.Single(Engine.SceneObjects.FindAll(go => go.name == "Manager"));
		// TitleScreen moves to NewStartMenu by itself. MenuImage there opens planet select, and
		// Planet0 starts a new game.
		s.Wait(3.5f);
		Assert.Equal("NewStartMenu", Application.loadedLevelName);
		s.Click("MenuImage", 0);
		s.Wait(0.1f);
		s.Click("Planet0", 0);
		s.Wait(4);
		Assert.Equal("Game", Application.loadedLevelName);
		// The new game starts with full health, zero misses and no stats on screen.
		Assert.True(Player.instance.health >= 10);
		Assert.Equal(0, StartMenu.instance.overallMisses);
		Assert.DoesNotContain("You lasted", s.Show());
	}

	[Fact]
	public void QuittingFromPauseSavesStatsThatHighScoresShowAlsoInALaterRun()
	{
		string prefs = Play.NewPrefs();
		Session s = Play.Game(prefs);
		s.Wait(9.5f);
		s.Key("Space", 2);
		// Left from resume reaches the quit tab, and PauseImage quits. Time then runs again until
		// the game-over stats appear.
		s.Click("Pause", 0);
		s.Click("PauseLeft", 0);
		s.Click("PauseImage", 0);
		Assert.Equal(1, Time.timeScale);
		s.Wait(7.2f);
		Assert.Contains("You lasted 1 invasion", s.Show());
		s.Click("NextWaveImage", 0);
		s.Wait(3.6f);
		// From NewStartMenu, one step right and a click open HighScores.
		s.Click("MenuRight", 0);
		s.Click("MenuImage", 0);
		s.Wait(0.1f);
		Assert.Equal("HighScores", Application.loadedLevelName);
		string first = s.Show();
		// OverallAcc is saved as a fraction and shown as a percentage with no decimals. For
		// example, 0.25 is shown as "25".
		string accuracy = (PlayerPrefs.GetFloat("OverallAcc") * 100).ToString("F0");
		Assert.Equal(8, Scores(first).Split('\n').Length);
		Assert.Contains("text ScoreWave: \"Invasions: 1\"", first);
		Assert.Contains("text ScoreOverallWaves: \"Invasions: 1\"", first);
		Assert.Contains("text ScoreOverallAc: \"Accuracy: " + accuracy + " %\"", first);
		Assert.Contains("text ScoreEnem: \"Enemies: " + PlayerPrefs.GetFloat("EnemiesKIA") + "\"", first);

		// A later run reads the same figures back from the prefs file.
		string later = Play.NewPrefs();
		// Only the prefs file is carried over to the later run, so matching Score lines must come
		// from what was saved.
		File.Copy(Path.Combine(prefs, "playerprefs.txt"), Path.Combine(later, "playerprefs.txt"));
		s = Play.Start("NewStartMenu", later);
		s.Click("HighScoreButton", 0);
		s.Wait(0.1f);
		Assert.Equal(Scores(first), Scores(s.Show()));
	}

	[Fact]
	public void BestFiguresAreKeptUntilBeatenWhileOverallFiguresAddUp()
	{
		// TitleScreen is loaded only so that Save.instance exists.
		Play.Start("TitleScreen");
		Save save = Save.instance;
		// The arguments are kills, hits, shots, money and waves. Best wave 3 and best kills 10
		// come from the first call, and best money 60 from the second. Best accuracy is the higher
		// of 6/12 and 9/9, which is 100. The overall figures add up: kills 15, money 100 and waves
		// 5, and accuracy is (6+9)/(12+9) = 15/21.
		save.SaveStats(10, 6, 12, 40, 3);
		save.SaveStats(5, 9, 9, 60, 2);
		save.Load();
		Assert.Equal(3, save.GetBestWave());
		Assert.Equal(10, save.GetBestKilled());
		Assert.Equal(60, save.GetBestMoney());
		Assert.Equal(100, save.GetBestAcc(), 3);
		Assert.Equal(15, save.GetOverallKilled());
		Assert.Equal(100, save.GetOverallMoney());
		Assert.Equal(5, save.GetOverallWaves());
		Assert.Equal(15f / 21 * 100, save.GetOverallAcc(), 3);
	}
}
