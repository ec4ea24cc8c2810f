/*
 * Plays waves through a Session with a simple gunner that turns by holding A or D and fires with
 * Space, then checks kills, pay, hits on the planet, energy, shields and the stats between waves.
 * Angle and Wrap give angles in degrees and signed differences. Aim turns the gun in timed key
 * presses, Shoot repeats Aim until its target is gone, and Defend keeps shooting whatever tagged
 * object is nearest. Until and NextHit step time one 60 Hz frame at a time. FirstWaveStats runs
 * the first wave to its stats screen for the tests that start from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class WaveTests
{
	/// <summary>
	/// Degrees counterclockwise from +x, in (-180, 180]. For example, (0, 1) gives 90.
	/// </summary>
	static double Angle(Vector3 p) { return Math.Atan2(p.y, p.x) * 180 / Math.PI; }

	/// <summary>
	/// Maps any angle into [-180, 180). For example, 350 becomes (890 % 360) - 180 = -10.
	/// </summary>
	static double Wrap(double degrees) { return (degrees % 360 + 540) % 360 - 180; }

	// Turns the gun toward p, plus lead degrees, with A / D; true once it points there.
	static bool Aim(Session s, Vector3 p, double lead)
	{
		// d is the signed turn from where the gun points to the target plus the lead. A positive d
		// is counterclockwise, which A turns toward.
		double d = Wrap(Angle(p) + lead - Angle(Player.instance.transform.TransformDirection(Vector3.up)));
		// The tolerance widens with the lead. For example, a lead of 10 allows 4.5 degrees.
		if (Math.Abs(d) < 2.5 + Math.Abs(lead) / 5) return true;
		// Held n fixed steps, the gun turns 0.4, 1.2, 2.4 ... degrees (4 a step at full speed).
		int n = 1;
		// n becomes the longest hold that does not overshoot. For |d| = 5, the turn goes 0.4, 1.2,
		// 2.4, 4.0 and stops at n = 4, because the next step would reach 6.0.
		for (double turned = 0.4; turned + 0.4 * Math.Min(n + 1, 10) <= Math.Abs(d); n++) turned += 0.4 * Math.Min(n + 1, 10);
		// For n = 4 the key is held Math.Round(4.8) = 5 sixtieths of a second.
		s.Key(d > 0 ? "A" : "D", (float)Math.Round(n * 1.2) / 60);
		// One more frame lets the next call read the new heading. Returning false makes the caller
		// aim again.
		s.Wait(1 / 60f);
		return false;
	}

	// Aims at the target, leading one that circles the planet, and fires with Space until it is gone.
	static void Shoot(Session s, GameObject target, float seconds = 15)
	{
		Vector3 p0 = target.transform.position;
		float end = Time.time + seconds;
		s.Wait(0.2f);
		// Unity's bool test is false for a destroyed object, so a target killed during the sample
		// ends the shooting.
		if (!target) return;
		// The 0.2 s sample gives the target's turn rate in degrees per second.
		double rate = Wrap(Angle(target.transform.position) - Angle(p0)) / 0.2;
		// A time scale other than 1 means the game is paused or on its stats, where stepping on
		// would only burn the time limit.
		while (target && Time.time < end && Time.timeScale == 1)
		{
			Vector3 p = target.transform.position;
			// The lead grows with distance. For example, a rate of 20 degrees per second at
			// distance 2.7 gives 20 × 1.05 = 21 degrees. Space is tapped for one frame only when
			// Aim reports the gun on target.
			if (Aim(s, p, rate * ((p.magnitude - 0.7) / 2 + 0.05))) s.Key("Space", 1 / 60f);
		}
	}

	static GameObject Nearest(params string[] tags)
	{
		GameObject best = null;
		foreach (string tag in tags)
			foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
				if (best == null || go.transform.position.magnitude < best.transform.position.magnitude) best = go;
		return best;
	}

	// Runs frames until the condition holds (or the time is up).
	static bool Until(Session s, Func<bool> done, float seconds)
	{
		// The limit is counted in frames. For example, 9 s is 540 steps. done is checked once more
		// so that a condition met on the last frame counts.
		for (int i = 0; i < seconds * 60 && !done(); i++) s.Wait(1 / 60f);
		return done();
	}

	// Shoots the nearest of the tagged objects until the condition holds (or the time is up).
	static bool Defend(Session s, Func<bool> done, float seconds, params string[] tags)
	{
		for (float end = Time.time + seconds; Time.time < end && Time.timeScale == 1 && !done(); )
		{
			GameObject target = Nearest(tags);
			// With no target it waits 0.1 s and looks again. Otherwise it shoots for at most 0.6
			// s, so it soon switches to whatever has come closer.
			if (target == null) s.Wait(0.1f);
			else Shoot(s, target, 0.6f);
		}
		return done();
	}

	// What Next invasion does to the wave figures, for waves that a test skips.
	static void Skip(int waves)
	{
		Attributes.instance.waveNumberString += waves;
		// For one wave, 10 enemies per wave become 11.5, the same figure that a played Next
		// invasion gives.
		Attributes.instance.misslesSpawnedPerWave *= (float)Math.Pow(1.15, waves);
		StartMenu.instance.upgradeSpawnEnemies += waves;
	}

	static string Text(string name) { return Play.Find(name).guiText.text; }

	// The first wave played through, with or without shooting, to its stats.
	static Session FirstWaveStats(bool defend = false)
	{
		Session s = Play.Game();
		// With defend, the incoming enemies are shot. Either way, the call waits up to 60 s for
		// time to stop at the wave's end.
		if (defend) Defend(s, () => Time.timeScale == 0, 60, "Missle", "Asteroid");
		Assert.True(Until(s, () => Time.timeScale == 0, 60));
		// StartMenu shows the stats on the frame after time stops.
		s.Wait(0.05f);
		return s;
	}

	[Fact]
	public void AWaveRunsFromItsIntroThroughKillsAndHitsToItsStats()
	{
		Session s = Play.Game();
		s.Wait(1.5f);
		Assert.Contains("image WaveText: invasionIncoming", s.Show());
		// Waits up to 9 s for the first enemy of the wave.
		Assert.True(Until(s, () => Nearest("Missle", "Asteroid") != null, 9));
		GameObject enemy = Nearest("Missle", "Asteroid");
		Shoot(s, enemy);
		Assert.False(enemy);
		s.Wait(0.05f);
		string paid = Text("MoneyText(Clone)");
		// An enemy's price starts at 4 and falls to 3 after four seconds, so the money text shows
		// one of the two.
		Assert.Matches(@"^\$[34]$", paid);
		s.Wait(0.25f);
		Assert.Equal(paid, "$" + HUD.instance.Points);
		Assert.Equal(paid, Text("Money"));
		Assert.Equal(1, InvasionComplete.instance.enemiesKilled);
		Assert.Equal(1, HUD.instance.NumberOfMisslesDestroyed);

		// Clearing the playing animation makes sure that a cameraShake seen later comes from the
		// next hit.
		Camera.main.animation.playing = null;
		Assert.True(Until(s, () => Player.instance.health < 9.9f, 30));
		Assert.Equal("cameraShake", Camera.main.animation.playing.name);
		Assert.True(Player.instance.playerHitBoarder.enabled);
		// The health bar is drawn with a width from 100 to 179 pixels after the first hit.
		Assert.Matches(@"drawn texture healthFull \(147, 6, 1[0-7]\dx16\)", s.Show());

		Assert.True(Until(s, () => Time.timeScale == 0, 60));
		s.Wait(0.05f);
		// The look follows health on each hit and every 5 s.
		Assert.InRange(Player.instance.health, 5, 9);
		string look = Play.Find("Planet").renderer.material.mainTexture.name;
		Assert.Contains(look, new[] { "planet0Look2", "planet0Look3" });
		Assert.Equal(look == "planet0Look2" ? 0.6f : 0.4f, Play.Find("Atmosphere").renderer.material.color.a);
		Assert.Equal(0, Play.Count("Missle") + Play.Count("Asteroid"));
		string show = s.Show();
		Assert.Contains("text StatsTitle: \"Invasion 1 Complete!\"", show);
		Assert.Contains("text StatsKills: \"Enemies Killed: " + InvasionComplete.instance.enemiesKilled + "\"", show);
		Assert.Contains("text StatsMoney: \"Money Made: $" + InvasionComplete.instance.moneyMade + "\"", show);
		Assert.Contains("image NextWaveImage: upgrade", show);
	}

	[Fact]
	public void TheLeftRightAndFireButtonsTurnTheGunAndShootByMouseAndTouch()
	{
		Session s = Play.Game();
		s.Wait(1.2f);
		Func<double> gun = () => Angle(Player.instance.transform.TransformDirection(Vector3.up));
		// The gun starts pointing up at 90 degrees. Left turns it counterclockwise, and Right by
		// touch turns it back by 5 to 40 degrees.
		s.Click("Left", 0.5f);
		Assert.InRange(gun(), 95, 135);
		double turned = gun();
		s.Touch("Right", 0.5f);
		Assert.InRange(gun(), turned - 40, turned - 5);
		// No enemy is out yet, so the shots fired in one second are counted in misses. The last
		// bullet flies along the gun's heading.
		s.Click("Fire", 1);
		Assert.InRange(InvasionComplete.instance.misses, 2, 3);
		Vector3 v = GameObject.FindGameObjectsWithTag("Bullet").Last().GetComponent<Rigidbody>().velocity;
		Assert.Equal(gun(), Angle(v), 3);
		s.Touch("Fire", 1);
		Assert.InRange(InvasionComplete.instance.misses, 4, 6);
	}

	[Fact]
	public void BetweenWavesTheArrowsPickNextInvasionOrUpgradeByMouseAndTouch()
	{
		Session s = FirstWaveStats();
		// Right moves the choice from upgrade to nextInvasion. Clicking it restarts time on wave
		// 1, hides the stats and raises the spawn count to 11.5.
		s.Click("NextWaveRight", 0);
		s.Wait(0.1f);
		Assert.Contains("image NextWaveImage: nextInvasion", s.Show());
		s.Click("NextWaveImage", 0);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Attributes.instance.waveNumberString);
		Assert.False(Play.Find("StatsTitle").guiText.enabled);
		s.Wait(1.1f);
		Assert.Contains("image WaveText: invasionIncoming", s.Show());
		Assert.Equal(11.5f, Attributes.instance.misslesSpawnedPerWave);
		// More than 10 enemies spawning shows the raised count is used.
		Assert.True(Until(s, () => Attributes.instance.currentMisslesSpawned > 10, 45));

		// The second pass uses touch. Left returns the choice to upgrade, and clicking it loads
		// the Upgrade scene.
		s = FirstWaveStats();
		s.Touch("NextWaveRight", 0);
		s.Wait(0.1f);
		Assert.Contains("image NextWaveImage: nextInvasion", s.Show());
		s.Touch("NextWaveLeft", 0);
		s.Wait(0.1f);
		Assert.Contains("image NextWaveImage: upgrade", s.Show());
		s.Touch("NextWaveImage", 0);
		s.Wait(1.2f);
		Assert.Equal("Upgrade", Application.loadedLevelName);
		Assert.Equal("Money: $ " + StartMenu.instance.points, Text("UpgradeMoney"));
		// The Upgrade scene shows the player's points and the next cost.
		Assert.Equal("Cost: $ 25", Text("UpgradeCost"));
	}

	[Fact]
	public void RareEnemiesComeFromTheThirdWaveActAndPayWhenShot()
	{
		Session s = FirstWaveStats(true);
		Assert.Equal(0, Play.Count("Rare"));
		// As if the second wave had been played too: Next invasion moves on to the third.
		Skip(1);
		// Skip must run before the click, so that Next invasion builds on the figures of a second
		// wave.
		s.Click("NextWaveRight", 0);
		s.Click("NextWaveImage", 0);
		Assert.True(Until(s, () => WaveText.instance.spawnWave, 8));
		float start = Time.time;
		// PlayerMissle objects are shot too. The rare enemy must appear 25 to 26.5 s after
		// spawning starts.
		Assert.True(Defend(s, () => Play.Count("Rare") > 0, 40, "Missle", "Asteroid", "PlayerMissle"));
		Assert.InRange(Time.time - start, 25, 26.5f);
		GameObject ship = GameObject.FindGameObjectWithTag("Rare");
		Assert.Equal("AlienShip(Clone)", ship.name);
		// The loop keeps shooting Missles and Asteroids for up to 3.5 s, until a PlayerMissle
		// exists, before turning on the ship.
		Assert.True(Defend(s, () => Play.Count("PlayerMissle") > 0, 3.5f, "Missle", "Asteroid"));
		Shoot(s, ship);
		Assert.False(ship);
		s.Wait(0.05f);
		Assert.Contains("text MoneyText(Clone): \"$25\"", s.Show());
	}

	static GameObject Drop(GameObject prefab, float y)
	{
		// The prefab is placed straight above the planet at height y, with no rotation.
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, y, 0), Quaternion.identity);
	}

	[Fact]
	public void GrowingSplitAndFleetEnemiesPayTheirOwnPriceOnlyWhenKilled()
	{
		Session s = Play.Game();
		GameObject[] enemies = SpawnMissles.instance.enemyGO;
		// In the intro: a split enemy that reaches the planet neither pays nor splits.
		Drop(enemies[5], 1);
		s.Wait(1);
		Assert.Equal(0, Play.Count("Missle"));
		Assert.Equal(0, HUD.instance.NumberOfMisslesDestroyed);
		Assert.True(Player.instance.health < 10);
		// A growing enemy caught by the invulnerable shield pays its price with a money text.
		Player.instance.emitInvunerable = true;
		Drop(enemies[4], 1.3f);
		s.Wait(0.5f);
		Assert.Contains("text MoneyText(Clone): \"$5\"", s.Show());
		Assert.Equal(5, HUD.instance.Points);
		Player.instance.emitInvunerable = false;

		Assert.True(Until(s, () => Nearest("Missle", "Asteroid") != null, 12));
		// The fleet prefab is taken from the MotherShip on rare enemy 3 and dropped at height 1.5,
		// then shot for its $10.
		GameObject fleet = Drop(SpawnRareEnemies.instance.rareEnemies[3].GetComponent<MotherShip>().fleetShips, 1.5f);
		Shoot(s, fleet);
		Assert.False(fleet);
		s.Wait(0.05f);
		Assert.Contains("text MoneyText(Clone): \"$10\"", s.Show());
	}

	[Fact]
	public void AWaveEndsOnlyOnceNoMissleAsteroidOrRareIsLeft()
	{
		Session s = Play.Game();
		Assert.True(Until(s, () => Attributes.instance.currentMisslesSpawned == 10, 40));
		// An asteroid and a saucer far off: they stay out there.
		var rock = (GameObject)UnityEngine.Object.Instantiate(SpawnMissles.instance.enemyGO[1], new Vector3(200, 0, 0), Quaternion.identity);
		var saucer = (GameObject)UnityEngine.Object.Instantiate(SpawnRareEnemies.instance.rareEnemies[1], new Vector3(0, 200, 0), Quaternion.identity);
		// kept counts the points beyond this wave's money made. The 50 added points change it
		// before the first frame steps.
		Func<float> kept = () => HUD.instance.Points - InvasionComplete.instance.moneyMade;
		HUD.instance.Points += 50;
		float before = kept();
		s.Wait(1 / 60f);
		Assert.Equal(before - 10, kept());
		s.Wait(1.6f);
		Assert.Equal(before - 20, kept());

		// Only the far rock is left. The wave keeps running with it, and again after it is
		// destroyed, while the saucer is still out.
		Assert.True(Until(s, () => Play.Count("Missle") + Play.Count("Asteroid") == 1, 30));
		s.Wait(2.5f);
		Assert.Equal(1, Time.timeScale);
		UnityEngine.Object.Destroy(rock);
		s.Wait(2.5f);
		Assert.Equal(1, Time.timeScale);
		// Setting the saucer's health to 0 destroys it within one frame and pays $30. Only then
		// does time stop for the stats.
		saucer.GetComponent<Saucer>().health = 0;
		s.Wait(0.05f);
		Assert.False(saucer);
		Assert.Contains("text MoneyText(Clone): \"$30\"", s.Show());
		Assert.True(Until(s, () => Time.timeScale == 0, 2.1f));
		s.Wait(0.05f);
		Assert.Contains("text StatsTitle: \"Invasion 1 Complete!\"", s.Show());
	}

	[Fact]
	public void TheHudComesOnAfterASecondInThePlanetsLooks()
	{
		Session s = Play.Game();
		// The HUD objects start inactive and are all active 1.2 s into the game.
		Assert.False(Play.Find("HudFrame").active);
		s.Wait(1.2f);
		foreach (string name in new[] { "HudFrame", "MiniMap", "Left", "Right", "Pause", "Money" }) Assert.True(Play.Find(name).active, name);
		Assert.Equal(new Color(0, 1, 0, 1), Play.Find("Money").guiText.material.color);
		Assert.Equal("60.00 FPS", Text("FPS"));
		Assert.Equal(Color.green, Play.Find("FPS").guiText.material.color);
		Assert.Equal(new Rect(380, 220, 100, 100), Play.Find("MiniMap").guiTexture.pixelInset);
		Assert.Equal(new Rect(-240, -160, 480, 320), Play.Find("StatsBackground").guiTexture.pixelInset);
		string show = s.Show();
		Assert.Contains("object Background [Untagged] (0.00, 0.00, 5.00) background0", show);
		Assert.Contains("object Planet [Untagged] (0.00, 0.00, 0.00) planet0Look1", show);
		Assert.Contains("object Atmosphere [Untagged] (0.00, 0.00, 0.00) atmosphere0", show);

		// Planet 1, once a best wave of 10 is saved.
		string prefs = Play.NewPrefs();
		// One tab-separated entry for a best wave of 10 is enough for Planet1 to be picked, and
		// the game then uses planet 1's background, look and atmosphere.
		System.IO.File.WriteAllText(System.IO.Path.Combine(prefs, "playerprefs.txt"), "Wave\t10\n");
		s = Play.Start("NewStartMenu", prefs);
		s.Click("MenuImage", 0);
		s.Wait(0.1f);
		s.Click("Planet1", 0);
		s.Wait(1.2f);
		show = s.Show();
		Assert.Contains("background1", show);
		Assert.Contains("planet1Look1", show);
		Assert.Contains("atmosphere1", show);
	}

	[Fact]
	public void AnEnemyPaysItsPriceWhichFallsEveryFourSeconds()
	{
		Session s = Play.Game();
		// Each enemy maps to three times: when it was first seen, when its price read 4 and when
		// it read 3.
		var times = new Dictionary<Enemy, float[]>();
		Enemy target = null;
		Assert.True(Until(s, () =>
		{
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Missle").Concat(GameObject.FindGameObjectsWithTag("Asteroid")))
			{
				Enemy e = go.GetComponent<Enemy>();
				if (!times.ContainsKey(e)) times[e] = new[] { Time.time, 0, 0 };
				if (e.price == 4 && times[e][1] == 0) times[e][1] = Time.time;
				// The target is an enemy whose price has just reached 3 while it is still over 1.8
				// from the planet, leaving time to shoot it before it lands.
				if (e.price == 3 && times[e][2] == 0) { times[e][2] = Time.time; if (go.transform.position.magnitude > 1.8f) target = e; }
			}
			return target != null;
		}, 30));
		float[] t = times[target];
		// The price is 4 from the first frame and falls to 3 four seconds later, give or take
		// about a frame.
		Assert.InRange(t[1] - t[0], 0, 0.02f);
		Assert.InRange(t[2] - t[1], 3.98f, 4.02f);
		Shoot(s, target.gameObject, 5);
		Assert.False(target);
		s.Wait(0.05f);
		Assert.Contains("text MoneyText(Clone): \"$3\"", s.Show());
	}

	[Fact]
	public void EachShotCostsEnergyWhichRefillsAndNoShotGoesWithoutIt()
	{
		Session s = Play.Game();
		s.Wait(1);
		// Progress is the energy. One frame of Space fires one bullet and takes SingleEnergy, and
		// one second refills 0.05.
		float energy = HUD.instance.Progress;
		s.Key("Space", 1 / 60f);
		Assert.Equal(1, Play.Count("Bullet"));
		Assert.Equal(energy - Weapon.instance.SingleEnergy, HUD.instance.Progress, 2);
		s.Wait(1);
		Assert.Equal(energy - Weapon.instance.SingleEnergy + 0.05f, HUD.instance.Progress, 2);
		// The energy bar's height is -160 × Progress, rounded. For example, a Progress of 0.9 is
		// drawn as -144.
		Assert.Contains("drawn texture energyFull (10, 288, 14x" + (-160 * HUD.instance.Progress).ToString("F0") + ")", s.Show());

		// Fires in 0.1 s bursts, for at most 30 s, until less than one shot's energy is left.
		// Holding Space after that adds no miss and does not push energy below zero.
		for (int i = 0; i < 300 && HUD.instance.Progress >= Weapon.instance.SingleEnergy; i++) s.Key("Space", 0.1f);
		Assert.True(HUD.instance.Progress < Weapon.instance.SingleEnergy);
		float misses = InvasionComplete.instance.misses;
		s.Key("Space", 0.2f);
		Assert.Equal(misses, InvasionComplete.instance.misses);
		Assert.True(HUD.instance.Progress >= 0);
	}

	// How much health the next hit on the planet takes.
	static float NextHit(Session s, float seconds)
	{
		for (int i = 0; i < seconds * 60; i++)
		{
			float health = Player.instance.health;
			s.Wait(1 / 60f);
			// A drop of more than 0.1 within one frame counts as a hit, and its size is returned.
			// 0 means no hit came within the time given.
			if (Player.instance.health < health - 0.1f) return health - Player.instance.health;
		}
		return 0;
	}

	[Fact]
	public void EachHitOnThePlanetTakesMoreInLaterWaves()
	{
		Session s = Play.Game();
		// A hit takes about 0.4 in the first wave and about 0.6 in the second.
		Assert.InRange(NextHit(s, 40), 0.39f, 0.4f);
		Assert.True(Until(s, () => Time.timeScale == 0, 60));
		s.Wait(0.05f);
		s.Click("NextWaveRight", 0);
		s.Click("NextWaveImage", 0);
		Assert.InRange(NextHit(s, 40), 0.59f, 0.6f);
	}

	[Fact]
	public void AShieldTakesTheHitAndFlashes()
	{
		Session s = Play.Game();
		s.Wait(1);
		// One shield brings up the ForceField. The wait lasts until that shield is used up, with
		// health still at 10.
		HUD.instance.IncreaseShields(1);
		s.Wait(0.05f);
		GameObject field = Play.Find("ForceField");
		string show = s.Show();
		Assert.Contains("drawn texture shieldFull", show);
		Assert.Contains("object ForceField [Force Field] (0.00, 0.00, 0.00) forceField\n", show);
		Assert.True(Until(s, () => HUD.instance.GetShields() == 0, 40));
		Assert.InRange(Player.instance.health, 9.99f, 10.01f);
		// Once the shield is spent, the field's scale is zero and its alpha runs through the
		// values below, kept when they change.
		Assert.Equal(new Vector3(0, 0, 0), field.transform.localScale);
		var alphas = new List<double> { 1 };
		for (int i = 0; i < 60; i++)
		{
			s.Wait(1 / 60f);
			double a = Math.Round(field.renderer.material.color.a, 2);
			if (a != alphas[alphas.Count - 1]) alphas.Add(a);
		}
		Assert.Equal(new double[] { 1, 0.8, 0.6, 0.4, 0.6, 0.8 }, alphas);
		// Without the shield, the next hit takes the first wave's usual 0.4 again.
		Assert.InRange(NextHit(s, 20), 0.39f, 0.4f);
	}
}
