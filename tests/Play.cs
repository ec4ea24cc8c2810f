using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through host/'s scene table, with PlayerPrefs in a fresh folder.</summary>
static class Play
{
	public static Session Start(string scene = "Splash", string prefs = null, int seed = 1)
	{
		prefs = prefs ?? NewPrefs();
		return new Session(scene, seed, prefs);
	}

	public static string NewPrefs()
	{
		string dir = Path.Combine(Path.GetTempPath(), "planet-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>From planet select, planet 0, to the Game scene.</summary>
	public static Session Game(string prefs = null, int seed = 1)
	{
		Session s = Start("PlanetSelect", prefs, seed);
		s.Click("Planet0", 0);
		s.Wait(1);
		return s;
	}

	public static GameObject Find(string name) { return Engine.Find(name); }

	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
}
