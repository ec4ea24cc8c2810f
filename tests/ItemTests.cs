/*
 * Shoots crates and uses bombs in a fresh game per test to check what each item does to the
 * player, the HUD, the weapon and the enemies. Shoot moves the named crates onto the gun's line
 * with OnGunLine, fires once and waits for the shots to land. Enemies and Named then find objects
 * by tag or by exact name, and the asserts read the game's singletons and the text from
 * Session.Show. Waits are timed so that enemies have spawned, effects have started or ended, and
 * bombs have cooled down before each check.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6 (items) and 7 (bombs): crates from the start are moved onto the gun's line (the
/// gun points up at the start) and shot with Space; bombs by the Bomb button.</summary>
public class ItemTests
{
	/// <summary>
	/// Moves every crate tagged Item with the given name to the same point straight above the
	/// planet; copies carry the (Clone) suffix that Instantiate gives a root object, so the name
	/// must include it.
	/// </summary>
	static void OnGunLine(string crate, float distance)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Item"))
			if (go.name == crate + "Crate(Clone)") go.transform.position = new Vector3(0, distance, 0);
	}

	static Session Shoot(Session s, params string[] crates)
	{
		// Crates are spaced 0.3 apart starting 1.2 up, and the wait grows with their number: seven
		// crates sit from 1.2 to 3.0 and the wait is 0.4 + 0.15 × 7 = 1.45 s.
		for (int i = 0; i < crates.Length; i++) OnGunLine(crates[i], 1.2f + 0.3f * i);
		s.Key("Space", 0.05f);
		s.Wait(0.4f + 0.15f * crates.Length);
		return s;
	}

	static List<GameObject> Enemies()
	{
		// Only enemies that are active and in the scene are found, because FindGameObjectsWithTag
		// filters out all others.
		var list = new List<GameObject>(GameObject.FindGameObjectsWithTag("Missle"));
		list.AddRange(GameObject.FindGameObjectsWithTag("Asteroid"));
		return list;
	}

	/// <summary>
	/// Counts by exact name, which tells shots, crates and their clones apart.
	/// </summary>
	static int Named(string name) { return Engine.SceneObjects.FindAll(go => go.name == name).Count; }

	[Fact]
	public void ShotCratesFromTheStartApplyTheirType()
	{
		Session s = Play.Game();
		s.Wait(2);
		Player.instance.health = 6;
		HUD.instance.Progress = 0.3f;
		// The start values set here make the changes measurable: health 6 rises to about 8, and an
		// energy bar at 0.3 ends at 0.9 or above.
		Shoot(s, "Shieldbouns", "Pointbouns", "Health", "Increasemultiplyer", "Destroyallonscreen", "Energy", "Tripleshot");
		s.Wait(1);
		string screen = s.Show();
		// Health sits at 1.8 and Tripleshot, the farthest crate, at 3.0; both must be gone.
		Assert.Equal(0, Named("HealthCrate(Clone)") + Named("TripleshotCrate(Clone)"));
		Assert.Contains("drawn texture shieldFull", screen);
		Assert.DoesNotContain("forceField (scaled to 0)", screen);
		Assert.Contains("text Money: \"$20\"", screen);
		Assert.InRange(Player.instance.health, 8, 8.1f);
		Assert.Equal(10, Attributes.instance.enemyPointAmount);
		// Four bombs is one more than the 3 a game starts with.
		Assert.Contains("text BombAmmo: \"4\"", screen);
		Assert.InRange(HUD.instance.Progress, 0.9f, 1);
		Assert.Contains("image Fire: fireTriple", screen);
		Assert.Contains("drawn texture powerFull", screen);
		s.Key("Space", 0.3f);
		Assert.Equal(2, Named("TripleShot(Clone)"));
	}

	[Fact]
	public void ALaterTimedWeaponReplacesTheFirstAndRunningOutGivesSingleShots()
	{
		Session s = Shoot(Play.Game(), "Tripleshot");
		// Laser time is cut to one second, so it runs out during the one-second wait below.
		Weapon.instance.LaserTime = 1;
		s.Wait(0.5f);
		Shoot(s, "Lazer");
		Assert.False(HUD.instance.tripleGunStart);
		Assert.Equal(Weapon.AMMOTYPE.LASER, Weapon.instance.AmmoType);
		Assert.Contains("image Fire: fireLaser", s.Show());
		s.Wait(1);
		Assert.Contains("image Fire: fireSingle", s.Show());
		Assert.DoesNotContain("powerFull", s.Show());
		// Counts taken before the next shot: afterwards only the single-shot count may grow, and
		// by exactly one.
		int shots = Named("Shot(Clone)"), others = Named("Laser(Clone)") + Named("TripleShot(Clone)");
		s.Key("Space", 0.05f);
		Assert.Equal(Weapon.AMMOTYPE.SINGLE, Weapon.instance.AmmoType);
		Assert.Equal(shots + 1, Named("Shot(Clone)"));
		Assert.Equal(others, Named("Laser(Clone)") + Named("TripleShot(Clone)"));
	}

	[Fact]
	public void NoEnergyLostKeepsTheBarForThreeSeconds()
	{
		Session s = Shoot(Play.Game(), "Noenergylost");
		// Firing during the effect leaves the bar where it was; after three seconds the flag is
		// off and a shot lowers the bar.
		float before = HUD.instance.Progress;
		s.Key("Space", 0.05f);
		Assert.Equal(before, HUD.instance.Progress);
		s.Wait(3);
		Assert.False(HUD.instance.NoEnergyLost);
		before = HUD.instance.Progress;
		s.Key("Space", 0.05f);
		Assert.True(HUD.instance.Progress < before);
	}

	[Fact]
	public void TheBombButtonBlowsUpEnemiesNearThePlanet()
	{
		Session s = Play.Game();
		s.Wait(21.5f);
		// Enemies within 2.5 of (0, 0.7) count as near and those beyond 3 as far; enemies between
		// 2.5 and 3 are in neither list.
		List<GameObject> near = Enemies().FindAll(e => Vector3.Distance(e.transform.position, new Vector3(0, 0.7f, 0)) < 2.5f);
		List<GameObject> far = Enemies().FindAll(e => Vector3.Distance(e.transform.position, new Vector3(0, 0.7f, 0)) > 3);
		Assert.Equal(0, Play.Count("Item"));
		Assert.NotEmpty(near);
		Assert.NotEmpty(far);
		int kills = HUD.instance.NumberOfMisslesDestroyed;
		s.Click("Bomb", 0);
		s.Wait(1);
		// A destroyed enemy compares equal to null through Object's == operator, so the kept lists
		// can be checked after the blast; one bomb of three is used, leaving 2.
		Assert.True(near.TrueForAll(e => e == null));
		Assert.True(far.TrueForAll(e => e != null));
		Assert.Equal(kills + near.Count, HUD.instance.NumberOfMisslesDestroyed);
		Assert.Contains("text BombAmmo: \"2\"", s.Show());
	}

	[Fact]
	public void BombsWaitThreeSecondsBetweenAndStopWhenNoneIsLeft()
	{
		Session s = Play.Game();
		s.Wait(15);
		// Timeline from this click at T: a touch at T + 0.1 and a click at T + 2.8 are both
		// ignored, leaving ammo at 3 - 1 = 2; the touch at T + 3.0 fires, leaving 1.
		s.Click("Bomb", 0);
		s.Touch("Bomb", 0.1f);
		s.Wait(2.7f);
		s.Click("Bomb", 0);
		Assert.Equal(2, Weapon.instance.BombAmmo);
		s.Wait(0.2f);
		s.Touch("Bomb", 0.1f);
		Assert.Equal(1, Weapon.instance.BombAmmo);
		// After the last bomb the button and its count are hidden, a click on the button is
		// refused, and a touch three seconds later neither fires nor leaves a BombColl object.
		s.Wait(3);
		s.Click("Bomb", 0);
		s.Wait(1);
		Assert.Equal(0, Weapon.instance.BombAmmo);
		string screen = s.Show();
		Assert.DoesNotContain("image Bomb", screen);
		Assert.DoesNotContain("text BombAmmo", screen);
		Assert.Equal("Bomb is hidden\n", s.Click("Bomb", 0));
		s.Wait(3);
		s.Touch("Bomb", 0.1f);
		Assert.Equal(0, Weapon.instance.BombAmmo);
		Assert.Equal(0, Play.Count("BombColl"));
	}

	[Fact]
	public void MinesComeOnePerUpgradeLevelAroundThePlanetAndKillWhatTouchesThem()
	{
		Session s = Play.Game();
		// Six mines for an upgrade level of six; each lands with both |x| and |y| between 0.8 and
		// 3.
		UpgradeInfo.instance.numberOfMines = 6;
		Shoot(s, "Mine");
		GameObject[] mines = GameObject.FindGameObjectsWithTag("Mine");
		Assert.Equal(6, mines.Length);
		foreach (GameObject m in mines)
		{
			Assert.InRange(System.Math.Abs(m.transform.position.x), 0.8f, 3);
			Assert.InRange(System.Math.Abs(m.transform.position.y), 0.8f, 3);
		}
		Enemy enemy = null;
		// Waits up to 20 s for an enemy that one bullet would kill.
		for (int i = 0; i < 40 && enemy == null; i++)
		{
			s.Wait(0.5f);
			enemy = Enemies().ConvertAll(e => e.GetComponent<Enemy>()).Find(e => e != null && e.health <= Bullet.instance.bulletDamage);
		}
		// Scaling the enemy's position by 0.8 puts the mine on the line from the planet to the
		// enemy, closer in, where the enemy runs into it within 3 s.
		mines[0].transform.position = enemy.transform.position * 0.8f;
		int kills = HUD.instance.NumberOfMisslesDestroyed;
		s.Wait(3);
		Assert.True(enemy == null && mines[0] == null);
		Assert.Equal(kills + 1, HUD.instance.NumberOfMisslesDestroyed);
	}

	/// <summary>
	/// Waits in half-second steps, with no limit, until an enemy is out. It then moves the first
	/// one to the spot and lets one second pass before returning it, so the result is null by then
	/// if the enemy was destroyed.
	/// </summary>
	static GameObject EnemyAt(Session s, Vector3 at)
	{
		while (Enemies().Count == 0) s.Wait(0.5f);
		GameObject e = Enemies()[0];
		e.transform.position = at;
		s.Wait(1);
		return e;
	}

	[Fact]
	public void TheInvulnerableShieldKillsEnemiesNearThePlanetForTenSeconds()
	{
		Session s = Play.Game();
		s.Wait(4);
		Shoot(s, "Invunerable");
		Assert.Contains("particles Invulnerable", s.Show());
		int kills = HUD.instance.NumberOfMisslesDestroyed;
		Assert.True(EnemyAt(s, new Vector3(0, 1.3f, 0)) == null);
		Assert.Equal(kills + 1, HUD.instance.NumberOfMisslesDestroyed);
		// Waiting until game time 16 goes past ten seconds from the shot, which lands by about 4.6
		// s (4 s, 0.05 s of Space and a 0.55 s wait).
		s.Wait(16 - Time.time);
		Assert.False(Player.instance.emitInvunerable);
		Assert.DoesNotContain("particles Invulnerable", s.Show());
		Assert.True(EnemyAt(s, new Vector3(0, 1.3f, 0)) != null);
	}

	[Fact]
	public void TheSlowCrateSlowsTheEnemiesForTenSecondsThoughANewCrateDrops()
	{
		Session s = Shoot(Play.Game(), "Slow");
		Assert.True(Item.instance.GetSlowStatus());
		float end = Time.time + UpgradeInfo.instance.slowTimer;
		// A fresh drop crate appears while the effect is running, and the slow must still end at
		// the time taken above.
		Object.Instantiate(ItemSpawnList.instance.itemDropObject[0], new Vector3(2, 1.5f, 0), Quaternion.identity);
		s.Wait(9);
		Enemy enemy = Enemies()[0].GetComponent<Enemy>();
		float before = enemy.transform.position.magnitude;
		s.Wait(0.5f);
		// In half a second a slowed enemy gets closer by 0.22 to 0.28 times its speed, about a
		// quarter.
		Assert.InRange(before - enemy.transform.position.magnitude, 0.22f * enemy.speed, 0.28f * enemy.speed);
		s.Wait(end - Time.time);
		Assert.False(Item.instance.GetSlowStatus());
	}

	[Fact]
	public void TheBuddyOrbitsAndFiresWhileThereAreTargetsThenLeaves()
	{
		Session s = Shoot(Play.Game(), "Buddy");
		Assert.Contains("object Buddy [", s.Show());
		// In one second the buddy moves between 0.5 and 0.55 from where it was. It fires no
		// seekers in its first second but has fired some by ten seconds, and it is gone by twenty.
		// Its seekers are gone 3.1 s later, although enemies remain.
		Vector3 at = Play.Find("Buddy").transform.position;
		s.Wait(1);
		Assert.InRange(Vector3.Distance(at, Play.Find("Buddy").transform.position), 0.5f, 0.55f);
		Assert.Equal(0, Named("BuddySeeker(Clone)"));
		s.Wait(9);
		Assert.True(Named("BuddySeeker(Clone)") > 0);
		s.Wait(10);
		Assert.DoesNotContain("object Buddy [", s.Show());
		s.Wait(3.1f);
		Assert.NotEmpty(Enemies());
		Assert.Equal(0, Named("BuddySeeker(Clone)"));
	}
}
