/*
 * Presses the menu screens' controls by mouse click and by touch and checks which scene loads,
 * what picture each control shows and the menu state kept on the StartMenu and Attributes
 * singletons. Press requires the empty reply that means the control took the press, then lets 0.05
 * s pass so the scene change shows. Tests that need saved progress first point PlayerPrefs at a
 * new folder, so they start from only the values they set.
 */
using System;
using Host;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Press(Session s, string name, bool touch)
	{
		// A hidden control replies with its name and "is hidden" instead, as the sound test shows,
		// so pressing a hidden control fails the test here.
		if (touch) Assert.Equal("", s.Touch(name, 0));
		else Assert.Equal("", s.Click(name, 0));
		s.Wait(0.05f);
	}

	[Fact]
	public void MenuImageOpensEachOptionByClickAndTouchAndEachReturnLeadsBack()
	{
		// Menu options in carousel order, index 0 to 5; each pass opens one option by click and by
		// touch, returns, then steps right to the next.
		string[] scenes = { "PlanetSelect", "HighScores", "Credits", "Options", "AchivementScene", "Help" };
		Session s = Play.Start("NewStartMenu");
		for (int i = 0; i < scenes.Length; i++)
		{
			foreach (bool touch in new[] { false, true })
			{
				Press(s, "MenuImage", touch);
				Assert.Equal(scenes[i], Application.loadedLevelName);
				// The achievement scene has its own return control, AchReturn.
				Press(s, scenes[i] == "AchivementScene" ? "AchReturn" : "Return", touch);
				Assert.Equal("NewStartMenu", Application.loadedLevelName);
				Assert.False(StartMenu.instance.inPlanetSelect);
			}
			s.Click("MenuRight", 0);
		}
	}

	[Fact]
	public void CarouselWrapsAtBothEndsByClickAndTouch()
	{
		Session s = Play.Start("NewStartMenu");
		foreach (bool touch in new[] { false, true })
		{
			// From option 0 a step left wraps to 5, and a step right wraps back to 0.
			Press(s, "MenuLeft", touch);
			Assert.Equal(5, Attributes.instance.menuAmount);
			Assert.Contains("image MenuImage: menuInstructions", s.Show());
			Press(s, "MenuRight", touch);
			Assert.Equal(0, Attributes.instance.menuAmount);
			Assert.Contains("image MenuImage: menuStart", s.Show());
		}
		// Each tap counts, whether or not its frame has a physics step.
		for (int i = 1; i <= 6; i++)
		{
			// Six taps right from 0 run through 1 to 5 and then wrap to 6 % 6 = 0.
			Press(s, "MenuRight", true);
			Assert.Equal(i % 6, Attributes.instance.menuAmount);
		}
	}

	[Theory]
	[InlineData("StartButton", "PlanetSelect")]
	[InlineData("DifficultyButton", "Preloader")]
	[InlineData("OptionsButton", "Options")]
	[InlineData("SoundButton", "Sound")]
	[InlineData("CreditsButton", "Credits")]
	[InlineData("HighScoreButton", "HighScores")]
	public void MenuButtonOpensItsScene(string button, string scene)
	{
		// A fresh session for each way of pressing, so the second press starts from the menu
		// again.
		foreach (bool touch in new[] { false, true })
		{
			Session s = Play.Start("NewStartMenu");
			Press(s, button, touch);
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void TitleBarHidesOnPlanetSelectAndShowsAgainBackInTheMenu()
	{
		// Started with no scene named; five seconds in, the menu picture opens planet select, and
		// the title bar is checked 1.1 s after each change.
		Session s = Play.Start();
		s.Wait(5);
		s.Click("MenuImage", 0);
		s.Wait(1.1f);
		string screen = s.Show();
		Assert.StartsWith("scene PlanetSelect", screen);
		Assert.DoesNotContain("image TitleBar", screen);
		Assert.Contains("object MenuPlanet", screen);
		s.Click("Return", 0);
		s.Wait(1.1f);
		Assert.Contains("image TitleBar: titleBar", s.Show());
	}

	[Fact]
	public void WithNoSavedProgressOnlyPlanetZeroStartsAGame()
	{
		Session s = Play.Start("PlanetSelect");
		s.Wait(0.05f);
		// Planets 1 and 2 stay locked without saved progress: both presses leave planet select
		// showing, and their lock objects remain.
		Press(s, "Planet1", false);
		Press(s, "Planet2", true);
		string screen = s.Show();
		Assert.StartsWith("scene PlanetSelect", screen);
		Assert.Contains("object Lock1", screen);
		Assert.Contains("object Lock2", screen);
		Press(s, "Planet0", true);
		Assert.Equal("Preloader", Application.loadedLevelName);
		// One second in the preloader is enough to reach the game scene with planet 0's look.
		s.Wait(1);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Contains(" planet0Look", s.Show());
	}

	/// <summary>Planet 1 opens at 75 overall waves or a best wave of 10, planet 2 at 150 or 16;
	/// below that its lock tag stays and a click or touch leaves the player on planet select.</summary>
	[Theory]
	[InlineData(1, "OverallWave", 74, false)]
	[InlineData(1, "OverallWave", 75, true)]
	[InlineData(1, "Wave", 9, false)]
	[InlineData(1, "Wave", 10, true)]
	[InlineData(2, "OverallWave", 149, false)]
	[InlineData(2, "OverallWave", 150, true)]
	[InlineData(2, "Wave", 15, false)]
	[InlineData(2, "Wave", 16, true)]
	public void PlanetOpensAtEitherSavedThreshold(int planet, string key, int value, bool open)
	{
		string prefs = Play.NewPrefs();
		// Each case writes one pref into a new folder, so only that value decides the lock; for
		// example, Wave 9 leaves planet 1 locked and Wave 10 opens it.
		PlayerPrefs.Folder = prefs;
		PlayerPrefs.SetInt(key, value);
		foreach (bool touch in new[] { false, true })
		{
			Session s = Play.Start("NewStartMenu", prefs);
			// StartButton opens planet select; the lock object is absent only when the planet is
			// open, and a locked planet leaves planetId at 0.
			Press(s, "StartButton", false);
			Assert.Equal(open, Play.Find("Lock" + planet) == null);
			Press(s, "Planet" + planet, touch);
			Assert.Equal(open ? "Preloader" : "PlanetSelect", Application.loadedLevelName);
			Assert.Equal(open ? planet : 0, Attributes.instance.planetId);
		}
	}

	[Fact]
	public void OptionsTogglesMuteWithItsPictures()
	{
		Session s = Play.Start("Options");
		foreach (string name in new[] { "FX", "Music" })
		{
			// For FX this reads "image FX: fx", to which Off or On is appended.
			string pic = "image " + name + ": " + name.ToLowerInvariant();
			Func<float> volume = () => name == "FX" ? StartMenu.instance.effectsVolume : StartMenu.instance.musicVolume;
			foreach (bool touch in new[] { false, true })
			{
				Press(s, name, touch);
				Assert.Equal(0, volume());
				Assert.Contains(pic + "Off", s.Show());
				Press(s, name, touch);
				Assert.Equal(1, volume());
				Assert.Contains(pic + "On", s.Show());
			}
		}
		// Each name was pressed four times, ending at full volume, so this fifth Music press mutes
		// the music source itself.
		Press(s, "Music", false);
		Assert.Equal(0, StartMenu.instance.audio.volume);
		Assert.True(StartMenu.instance.isMusicMuted);
		Press(s, "Return", false);
		Assert.Equal("NewStartMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SoundArrowsHideAtTheEndsAndThePictureOpensMusicOrEffects()
	{
		Session s = Play.Start("Sound");
		// Option 0 has no left arrow, so a click on it is refused; one step right to option 1
		// shows the effects picture and hides the right arrow.
		s.Wait(0.05f);
		Assert.Equal("SoundLeft is hidden\n", s.Click("SoundLeft", 0));
		Press(s, "SoundRight", false);
		Assert.Equal(1, StartMenu.instance.soundOption);
		string screen = s.Show();
		Assert.Contains("image SoundImage: soundEffects", screen);
		Assert.Contains("image SoundLeft", screen);
		Assert.DoesNotContain("image SoundRight", screen);
		Press(s, "SoundImage", true);
		Assert.Equal("Effects", Application.loadedLevelName);

		// Right then left returns to option 0, the music picture, which opens the Music scene; its
		// Return goes to the start menu, while Return from the sound screen goes to Options.
		s = Play.Start("Sound");
		Press(s, "SoundRight", true);
		Press(s, "SoundLeft", true);
		Assert.Contains("image SoundImage: soundMusic", s.Show());
		Press(s, "SoundImage", false);
		Assert.Equal("Music", Application.loadedLevelName);
		Press(s, "Return", false);
		Assert.Equal("NewStartMenu", Application.loadedLevelName);

		s = Play.Start("Sound");
		Press(s, "Return", true);
		Assert.Equal("Options", Application.loadedLevelName);
	}
}
