/*
 * Checks the scene flow at boot and at the start of a game. Splash shows its texture, hides it,
 * then loads TitleScreen, which moves on to NewStartMenu. LoadInStatsBuffer goes straight to the
 * title, and planet 0 opens a Game scene whose enemies come after the intro.
 */
using Host;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void BootGoesFromSplashThroughTitleToTheMenu()
	{
		Session s = Play.Start();
		s.Wait(0.4f);
		Assert.True(Play.Find("Splash").guiTexture.enabled);
		s.Wait(0.2f);
		Assert.Equal("Splash", Application.loadedLevelName);
		// Just after half a second the splash texture is hidden, but the scene has not changed
		// yet.
		Assert.False(Play.Find("Splash").guiTexture.enabled);
		s.Wait(0.5f);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		s.Wait(3.5f);
		Assert.Equal("NewStartMenu", Application.loadedLevelName);
		Assert.Contains("image MenuImage: menuStart", s.Show());
	}

	[Fact]
	public void StatsBufferMovesOnToTheTitle()
	{
		Session s = Play.Start("LoadInStatsBuffer");
		s.Wait(0.1f);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void PlanetZeroStartsAGameWhoseEnemiesComeAfterTheIntro()
	{
		Session s = Play.Game();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Null(Play.Find("MenuPlanet"));
		Assert.Null(Play.Find("TitleBar"));
		s.Wait(7);
		Assert.True(WaveText.instance.spawnWave);
		s.Wait(3);
		GameObject enemy = GameObject.FindGameObjectWithTag("Missle") ?? GameObject.FindGameObjectWithTag("Asteroid");
		Assert.NotNull(enemy);
		float before = enemy.transform.position.magnitude;
		s.Wait(1);
		// The enemy's distance from the planet at the origin must shrink within one second.
		Assert.True(enemy.transform.position.magnitude < before);
	}
}
