/*
 * Stores a builder for each scene name in Engine.Scenes and holds the shared building blocks the
 * builders use: Obj for placed objects, Prefab for templates, Image and Text for GUI, Look and
 * Sphere for rendering and collision, and Sound, Effect and Clip for timed extras. The menu scenes
 * are built here and the Game scene in the other part of this class. TitleScreen runs Manager,
 * which fills parallel per-upgrade lists that must line up index by index. Many layouts derive
 * positions from a loop index, so an entry added to a name or enum list shifts the later
 * positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	/// <summary>The scene table: what the Unity editor held for each scene the scripts load, with
	/// blank named placeholders for art and sound. GUI elements are laid out on a 480x320 screen.</summary>
	public static partial class Scenes
	{
		public static void Register()
		{
			// Each builder is stored as a delegate under its name; short scenes are written inline
			// as lambdas.
			Engine.Scenes["Splash"] = Splash;
			Engine.Scenes["TitleScreen"] = TitleScreen;
			Engine.Scenes["LoadInStatsBuffer"] = () => Obj("Buffer").AddComponent<LoadInStatsBuffer>();
			Engine.Scenes["NewStartMenu"] = NewStartMenuScene;
			Engine.Scenes["PlanetSelect"] = PlanetSelect;
			Engine.Scenes["Preloader"] = PreloaderScene;
			Engine.Scenes["Game"] = Game;
			Engine.Scenes["Upgrade"] = Upgrade;
			// FX is centred at 140 and Music at 260, so with Toggle's 100-wide images they span 90
			// to 190 and 210 to 310.
			Engine.Scenes["Options"] = () => { Toggle("FX", OptionSelection.Direction.FX, 140); Toggle("Music", OptionSelection.Direction.Music, 260); Return(); };
			Engine.Scenes["Music"] = () => { Toggle("Music", OptionSelection.Direction.Music, 200); Return(); };
			Engine.Scenes["Effects"] = () => { Toggle("FX", OptionSelection.Direction.FX, 200); Return(); };
			Engine.Scenes["Sound"] = Sound;
			Engine.Scenes["Credits"] = () => { Image(Obj("Credits"), "credits", 40, 60, 400, 220); Return(); };
			Engine.Scenes["Help"] = () => { Image(Obj("Help"), "instructions", 40, 60, 400, 220); Return(); };
			Engine.Scenes["HighScores"] = HighScores;
			Engine.Scenes["AchivementScene"] = AchivementScene;
		}

		// Building blocks.

		internal static GameObject Obj(string name, float x = 0, float y = 0, string tag = null, GameObject parent = null)
		{
			var go = new GameObject(name);
			// The tag is set only when given, and the parent before the position, so the position
			// is in world space; Point later overrides it with localPosition.
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.position = new Vector3(x, y, 0);
			return go;
		}

		static GameObject Prefab(string name, string tag = null)
		{
			// Unlike Obj, this takes no position or parent, and it sets a tag only when one is
			// given.
			GameObject go = Engine.Prefab(name);
			if (tag != null) go.tag = tag;
			return go;
		}

		static Texture2D[] Textures(params string[] names)
		{
			// One Texture2D per name in the same order, so callers can index the result against
			// their name lists; no names gives an empty array.
			var list = new Texture2D[names.Length];
			for (int i = 0; i < names.Length; i++) list[i] = new Texture2D(names[i]);
			return list;
		}

		/// <summary>
		/// Length defaults to 1; the mother ship's clip is the longest here at 5, the menu music at
		/// 60.
		/// </summary>
		static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }

		/// <summary>A GUITexture on a pixel rectangle of the 480x320 screen.</summary>
		static GUITexture Image(GameObject go, string texture, float x, float y, float w, float h, bool shown = true)
		{
			GUITexture g = go.AddComponent<GUITexture>();
			// A null name leaves the element blank, as the wave text uses.
			g.texture = texture == null ? null : new Texture2D(texture);
			g.pixelInset = new Rect(x, y, w, h);
			// With shown false the element stays in the scene but disabled; Session's Target then
			// reports it as hidden.
			g.enabled = shown;
			return g;
		}

		static GUIText Text(GameObject go, string text, float x = 0.5f, float y = 0.5f)
		{
			// x and y become the GUIText's position as screen fractions; the defaults 0.5, 0.5 put
			// it mid-screen, and any position Obj set is overwritten.
			go.transform.position = new Vector3(x, y, 0);
			GUIText t = go.AddComponent<GUIText>();
			t.text = text;
			return t;
		}

		static Renderer Look(GameObject go, string texture, bool shown = true)
		{
			// A null texture name gives an untextured material; with shown false, Show leaves the
			// object out of its object list.
			Renderer r = go.AddComponent<Renderer>();
			r.material.mainTexture = texture == null ? null : new Texture2D(texture);
			r.enabled = shown;
			return r;
		}

		static Collider Sphere(GameObject go, float radius, bool trigger)
		{
			// Callers can resize later through GetComponent<Collider>(), as the bomb blast does.
			Collider c = go.AddComponent<Collider>();
			c.radius = radius;
			c.isTrigger = trigger;
			return c;
		}

		static Camera MainCamera()
		{
			GameObject go = Obj("Camera", 0, 0, "MainCamera");
			// z -10 puts the camera in front of the objects at z 0; orthographic size 3.2 is half
			// the visible height, so a 480:320 screen shows 9.6 by 6.4 units, and the Spawn circle
			// of radius 3.6 leaves the screen at the top and bottom.
			go.transform.position = new Vector3(0, 0, -10);
			Camera cam = go.AddComponent<Camera>();
			cam.orthographicSize = 3.2f;
			return cam;
		}

		/// <summary>A sound object that plays its clip once and goes.</summary>
		static GameObject Sound(string name, float length = 1)
		{
			GameObject go = Prefab(name);
			// The clip shares the prefab's name; the length defaults to 1, while the bomb passes 2
			// and planetDead 3.
			go.AddComponent<AudioSpawner>().AC = Clip(name, length);
			return go;
		}

		/// <summary>An effect that removes itself after a while.</summary>
		static GameObject Effect(string name, float seconds, string tag = null)
		{
			GameObject go = Prefab(name, tag);
			// The texture is named after the effect, and TimedDestroyed receives the lifetime in
			// seconds.
			Look(go, name);
			go.AddComponent<TimedDestroyed>().timeToDestory = seconds;
			return go;
		}

		// The scenes before the game.

		static void Splash()
		{
			GameObject splash = Obj("Splash");
			// A full-screen 480x320 image with Ad on it; the loader's GoToMainMenu is marked as
			// the first scene.
			Image(splash, "splash", 0, 0, 480, 320);
			splash.AddComponent<Ad>();
			Obj("Loader").AddComponent<GoToMainMenu>().isFirstScene = true;
		}

		static void TitleScreen()
		{
			// Manager runs first, so the manager object exists before any menu object; Session
			// also builds TitleScreen first when it starts in a later scene.
			Manager();
			GameObject planet = Obj("MenuPlanet");
			Look(planet, "menuPlanet");
			planet.AddComponent<PlanetMenuRot>();
			planet.AddComponent<Rotate>();
			GameObject bar = Obj("TitleBar");
			Image(bar, "titleBar", 40, 250, 400, 60);
			bar.AddComponent<PlanetMenuRot>().isTitlebar = true;
			bar.AddComponent<TitleBarHide>();
			GoToMainMenu go = Obj("Title").AddComponent<GoToMainMenu>();
			// The title's GoToMainMenu gets a 2-second explosion effect and seconds set to 3.
			go.explosion = Effect("TitleExplosion", 2);
			go.seconds = 3;
		}

		/// <summary>The manager object: kept across scenes by Attributes.</summary>
		static void Manager()
		{
			GameObject m = Obj("Manager");
			StartMenu sm = m.AddComponent<StartMenu>();
			sm.returnButton = new Texture2D("return");
			sm.nextInvasionButton = new Texture2D("nextInvasion");
			sm.mainMenuClip = Clip("mainMenuMusic", 60);
			// Volumes within AudioSource's 0 to 1, which the mute toggles switch between.
			sm.musicVolume = sm.effectsVolume = 1;
			m.AddComponent<Attributes>();
			m.AddComponent<Save>();
			m.AddComponent<SaveData>();
			m.AddComponent<Achivements>();
			Image(m, "achievementUnlocked", 140, 270, 200, 40, false);
			m.AddComponent<AchivementUnlocked>();
			m.AddComponent<Weapon>();
			UpgradeInfo ui = m.AddComponent<UpgradeInfo>();
			// Thirteen upgrades; every per-upgrade list below has 13 entries in this order, so
			// index 0 is upgSingle throughout: price 25, numberOfUpgrades 4, and unlocked from the
			// start. Index 6, flak, costs 500.
			ui.orginalListOfAllUpgrades = new List<Texture2D>(Textures("upgSingle", "upgTriple", "upgRapid", "upgLaser", "upgSeeker", "upgBomb",
				"upgFlak", "upgMine", "upgSatellite", "upgEnergy", "upgHealth", "upgShield", "upgSlow"));
			// A separate copy, so removing from listOfAllupgrades leaves the original list intact.
			ui.listOfAllupgrades = new List<Texture2D>(ui.orginalListOfAllUpgrades);
			// new int[13] gives 13 zeros and new bool[13] gives 13 falses, so every count starts
			// at zero and only index 0 is unlocked.
			ui.upgradeValues = new List<int>(new int[13]);
			ui.upgradePrice = new List<float> { 25, 50, 50, 50, 25, 75, 500, 50, 25, 50, 50, 25, 50 };
			ui.unlockedWeapons = new List<bool>(new bool[13]);
			ui.unlockedWeapons[0] = true;
			ui.numberOfUpgrades = new List<int> { 4, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
			ui.countOfUpgrades = new List<int>(new int[13]);
			ItemSpawnList isl = m.AddComponent<ItemSpawnList>();
			isl.itemDropObject = Items();
			// The original drop list is a copy, so changes to itemDropObject do not reach it;
			// weaponList starts empty.
			isl.orginalDropList = new List<GameObject>(isl.itemDropObject);
			isl.weaponList = new List<GameObject>();
		}

		/// <summary>One crate prefab for each item type.</summary>
		static List<GameObject> Items()
		{
			var list = new List<GameObject>();
			// One pickup sound and one name-text template are shared by every crate.
			GameObject gotAudio = Sound("itemGot");
			GameObject nameText = Prefab("ItemName");
			TextMesh mesh = nameText.AddComponent<TextMesh>();
			nameText.AddComponent<GUIText>();
			nameText.AddComponent<TextDrop>();
			// Covers each enum value from SHIELDBOUNS up to, but not including, NONE; values
			// outside that range get no crate.
			for (Item.ITEM t = Item.ITEM.SHIELDBOUNS; t < Item.ITEM.NONE; t++)
			{
				// Keeps the first letter and lowercases the rest: SHIELDBOUNS becomes Shieldbouns,
				// which gives ShieldbounsCrate with texture crateShieldbouns.
				string name = t.ToString().Substring(0, 1) + t.ToString().Substring(1).ToLowerInvariant();
				GameObject crate = Prefab(name + "Crate", "Item");
				Look(crate, "crate" + name);
				Sphere(crate, 0.2f, true);
				Item item = crate.AddComponent<Item>();
				item.itemType = t;
				item.itemName = name;
				item.itemGotAudio = gotAudio;
				item.textDrop = mesh;
				list.Add(crate);
			}
			return list;
		}

		static void NewStartMenuScene()
		{
			Arrow<NewStartMenu>("MenuLeft", 20).direction = NewStartMenu.MMOption.Left;
			Arrow<NewStartMenu>("MenuRight", 400).direction = NewStartMenu.MMOption.Right;
			GameObject image = Obj("MenuImage");
			Image(image, "menuStart", 120, 100, 240, 120);
			NewStartMenu nsm = image.AddComponent<NewStartMenu>();
			nsm.direction = NewStartMenu.MMOption.Image;
			// difficultyTextures and listOfOptions line up index for index, from menuStart with
			// Start to menuInstructions with Instructions.
			nsm.difficultyTextures = Textures("menuStart", "menuHighScores", "menuCredits", "menuOptions", "menuAchivements", "menuInstructions");
			nsm.listOfOptions = new[] { NewStartMenu.MMOption.Start, NewStartMenu.MMOption.HighScores, NewStartMenu.MMOption.Credits,
				NewStartMenu.MMOption.Options, NewStartMenu.MMOption.Achivements, NewStartMenu.MMOption.Instructions };
			MenuButtons.MMButton[] buttons = { MenuButtons.MMButton.Start, MenuButtons.MMButton.Difficulty, MenuButtons.MMButton.Options,
				MenuButtons.MMButton.Sound, MenuButtons.MMButton.Credits, MenuButtons.MMButton.HighScore };
			// Six buttons 70 wide and 78 apart from x 10: the last starts at 400 and ends at 470,
			// inside 480.
			for (int i = 0; i < buttons.Length; i++)
			{
				// The enum name builds both names, so Start gives the object StartButton and the
				// texture buttonStart.
				GameObject b = Obj(buttons[i] + "Button");
				Image(b, "button" + buttons[i], 10 + i * 78, 10, 70, 40);
				b.AddComponent<MenuButtons>().mmButton = buttons[i];
			}
		}

		/// <summary>A left or right arrow at the middle height of the screen.</summary>
		static T Arrow<T>(string name, float x) where T : MonoBehaviour
		{
			GameObject go = Obj(name);
			// Only names ending in Left get the left arrow; any other name gets the right arrow.
			Image(go, name.EndsWith("Left") ? "arrowLeft" : "arrowRight", x, 130, 60, 60);
			return go.AddComponent<T>();
		}

		static void Return()
		{
			GameObject go = Obj("Return");
			// The Return button sits at the bottom right, from 380 to 470 across and 10 to 50 up.
			Image(go, "return", 380, 10, 90, 40);
			go.AddComponent<OptionSelection>().direction = OptionSelection.Direction.Return;
		}

		static void Toggle(string name, OptionSelection.Direction direction, float x)
		{
			GameObject go = Obj(name);
			// x is the centre, so the 100-wide image starts 50 to its left; FX at 140 gets fxOn at
			// 90 to 190. It starts with the On texture, index 1 of the Off, On pair below.
			Image(go, name.ToLowerInvariant() + "On", x - 50, 130, 100, 60);
			OptionSelection os = go.AddComponent<OptionSelection>();
			os.direction = direction;
			os.optionTextures = Textures(name.ToLowerInvariant() + "Off", name.ToLowerInvariant() + "On");
		}

		static void PlanetSelect()
		{
			MainCamera();
			for (int i = 0; i < 3; i++)
			{
				// Planets at x -3, 0 and 3; each except the first gets a lock 1.5 below it
				// carrying the same planetId.
				GameObject planet = Obj("Planet" + i, -3 + 3 * i, 0);
				Look(planet, "planet" + i);
				Sphere(planet, 1, false);
				planet.AddComponent<SelectPlanet>().planetId = i;
				if (i == 0) continue;
				GameObject lockTag = Obj("Lock" + i, -3 + 3 * i, -1.5f);
				Look(lockTag, "lock");
				lockTag.AddComponent<UnlockTag>().planetId = i;
			}
			Return();
		}

		static void PreloaderScene()
		{
			Image(Obj("Loading"), "loading", 0, 0, 480, 320);
			Obj("Loader").AddComponent<Preloader>();
		}

		static void Upgrade()
		{
			Image(Obj("Shop"), "upgradeShop", 0, 0, 480, 320);
			GameObject money = Obj("UpgradeMoney");
			Text(money, "", 0.1f, 0.9f);
			money.AddComponent<DisplayUpgradeMoney>();
			GameObject cost = Obj("UpgradeCost");
			Text(cost, "", 0.1f, 0.8f);
			cost.AddComponent<PriceDisplay>();
		}

		static void Sound()
		{
			Arrow<SoundOptions>("SoundLeft", 20).direction = SoundOptions.Direction.Left;
			Arrow<SoundOptions>("SoundRight", 400).direction = SoundOptions.Direction.Right;
			GameObject image = Obj("SoundImage");
			Image(image, "soundMusic", 120, 100, 240, 120);
			SoundOptions so = image.AddComponent<SoundOptions>();
			so.direction = SoundOptions.Direction.Image;
			so.optionTextures = Textures("soundMusic", "soundEffects");
			GameObject ret = Obj("Return");
			Image(ret, "return", 380, 10, 90, 40);
			// This Return object carries SoundOptions rather than the OptionSelection that
			// Return() adds.
			ret.AddComponent<SoundOptions>().direction = SoundOptions.Direction.Return;
		}

		static void HighScores()
		{
			int row = 0;
			foreach (DisplayHighScores.TextToDisplay t in System.Enum.GetValues(typeof(DisplayHighScores.TextToDisplay)))
			{
				GameObject go = Obj("Score" + t);
				// Enum order sets the layout: the first four values go in a left column at x 0.25
				// and the rest at 0.75, each column falling from 0.8 in steps of 0.15, so row 5
				// lands at (0.75, 0.65). A ninth value would repeat the fifth value's point.
				Text(go, "", row < 4 ? 0.25f : 0.75f, 0.8f - 0.15f * (row % 4));
				go.AddComponent<DisplayHighScores>().textToDisplay = t;
				row++;
			}
			Return();
		}

		/// <summary>
		/// Eleven names; the textures, the board lists and the count texts are all built from them
		/// in this order.
		/// </summary>
		static readonly string[] achivementNames = { "RoundAcc", "TotalAcc", "RoundKill", "TotalKill", "UnlockEverything",
			"UpgradeEverything", "WavesComplete", "MoneyRound", "MoneyTotal", "Mines", "All" };

		static void AchivementScene()
		{
			int n = achivementNames.Length;
			var grey = new string[n];
			var colour = new string[n];
			// RoundAcc gives achRoundAccGrey and achRoundAcc.
			for (int i = 0; i < n; i++) { grey[i] = "ach" + achivementNames[i] + "Grey"; colour[i] = "ach" + achivementNames[i]; }
			AchivementBoard board = Obj("Board").AddComponent<AchivementBoard>();
			board.greyTextures = Textures(grey);
			board.colorTexture = Textures(colour);
			board.listOfAchivements = new int[n];
			board.nameOfAchivements = achivementNames;
			string[] names = { "AchLeft", "AchRight", "AchImage", "AchReturn" };
			float[] x = { 20, 400, 150, 380 };
			for (int i = 0; i < 4; i++)
			{
				GameObject b = Obj(names[i]);
				Image(b, i == 2 ? grey[0] : names[i].Substring(3).ToLowerInvariant(), x[i], i == 3 ? 10 : 130, i == 2 ? 180 : 60, 60);
				// The loop index is cast to AchivementBoard.Button, so names and x follow that
				// enum's order. AchImage (i = 2) starts on the first grey texture and is 180 wide,
				// AchReturn (i = 3) sits at y 10, and the other names drop their Ach prefix, so
				// AchLeft uses left.
				b.AddComponent<AchivementButtons>().button = (AchivementBoard.Button)i;
			}
			GameObject count = Obj("AchCount");
			Text(count, "", 0.5f, 0.3f);
			count.AddComponent<DisplayNumberAch>();
			AchivementHolder holder = Obj("AchList").AddComponent<AchivementHolder>();
			holder.textures = Textures(colour);
			holder.blanktTextures = Textures(grey);
			holder.listOfAchivements = new int[n];
			holder.nameOfAchivements = achivementNames;
			holder.rect = new Rect(0.6f, 0.2f, 0.35f, 0.6f);
			holder.achRect = new Rect(0, 0, 0.08f, 0.1f);
			holder.skin = new GUISkin();
			for (int i = 0; i < n; i++)
			{
				GameObject t = Obj("Ach" + achivementNames[i] + "Count");
				// One count text per achievement down the left edge, 0.07 apart from 0.95, so the
				// eleventh lands at 0.25.
				Text(t, "", 0.05f, 0.95f - 0.07f * i);
				t.AddComponent<DisplayAchivements>().nameOfPref = achivementNames[i];
			}
		}
	}
}
