/*
 * Drives the engine from text commands. The constructor fixes the culture, prefs folder, data path
 * and random seed, registers the scenes and loads the starting scene. Run splits each line into
 * words and dispatches to Wait, Key, Click, Touch or Show, which step Engine.Frame and clear their
 * inputs when they finish. Seconds convert to frames at 60 per second.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>One run of the game: builds the first scene and runs frames for the commands.</summary>
	public class Session
	{
		public Session(string scene, int seed, string prefs)
		{
			// The invariant culture gives number parsing and Show's formatting a dot as the
			// decimal separator on any machine.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			PlayerPrefs.Folder = prefs ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "planet-defence");
			Application.dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
			Engine.Seed(seed);
			Scenes.Register();
			if (scene == "Splash" || scene == "TitleScreen" || scene == "LoadInStatsBuffer")
			{
				Engine.Reset(scene);
				return;
			}
			// Started in a later scene: the manager object that TitleScreen makes comes first, in
			// the state that the menu leaves it in on the way there.
			Engine.Reset("TitleScreen");
			Engine.LoadLevelNow(scene);
			if (scene == "PlanetSelect") StartMenu.instance.inPlanetSelect = true;
			if (scene == "Game" || scene == "Preloader") StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAME);
			if (scene == "HighScores") Save.instance.Load();
		}

		/// <summary>Runs one command line and returns what it printed.</summary>
		public string Run(string line)
		{
			// Blank lines return nothing. A command missing its target, such as a bare key, throws
			// at w[1] and is caught below; a badly formed number is not caught here.
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return "";
			try
			{
				switch (w[0])
				{
					case "wait": Wait(Seconds(w, 1, 0)); return "";
					case "key": return Key(w[1], Seconds(w, 2, 0));
					case "click": return Click(w[1], Seconds(w, 2, 0));
					case "touch": return Touch(w[1], Seconds(w, 2, 0));
					case "show": return Show();
				}
				return "unknown command: " + w[0] + "\n";
			}
			catch (IndexOutOfRangeException)
			{
				return "missing argument: " + line + "\n";
			}
		}

		static float Seconds(string[] w, int i, float fallback)
		{
			return w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : fallback;
		}

		/// <summary>
		/// Always at least one frame: 0.001 s rounds to 0 and becomes 1, while 0.5 s gives 30.
		/// </summary>
		static int Frames(float seconds) { return Math.Max(1, (int)Math.Round(seconds * 60)); }

		public void Wait(float seconds)
		{
			// Unlike Frames, a wait can run no frames at all: 0.005 s rounds to 0.
			int n = (int)Math.Round(seconds * 60);
			for (int i = 0; i < n; i++) Engine.Frame();
		}

		public string Key(string name, float seconds)
		{
			KeyCode key;
			// The key name is matched to a KeyCode regardless of case.
			if (!Enum.TryParse(name, true, out key)) return "no key " + name + "\n";
			Engine.KeysHeld.Add(key);
			for (int i = Frames(seconds); i > 0; i--) Engine.Frame();
			// The key is released after the last held frame, with no extra frame for the release.
			Engine.KeysHeld.Remove(key);
			return "";
		}

		public string Click(string name, float seconds)
		{
			GameObject go;
			string problem = Target(name, out go);
			if (problem != null) return problem;
			Engine.MousePosition = ScreenPoint(go);
			Engine.MouseDown = go;
			for (int i = Frames(seconds); i > 0; i--) Engine.Frame();
			// MouseDown goes in before the held frames and MouseUp before one more frame, so a
			// click runs Frames(seconds) + 1 frames.
			Engine.MouseUp = go;
			Engine.Frame();
			return "";
		}

		public string Touch(string name, float seconds)
		{
			GameObject go;
			string problem = Target(name, out go);
			if (problem != null) return problem;
			Vector3 p = ScreenPoint(go);
			int n = Frames(seconds);
			// Runs n + 1 frames: Began first, Ended last and Stationary between; 0 seconds gives n
			// = 1, so only Began and then Ended.
			for (int i = 0; i <= n; i++)
			{
				TouchPhase phase = i == 0 ? TouchPhase.Began : (i == n ? TouchPhase.Ended : TouchPhase.Stationary);
				Engine.Touches = new[] { new UnityEngine.Touch { phase = phase, position = new Vector2(p.x, p.y) } };
				Engine.Frame();
			}
			Engine.Touches = new UnityEngine.Touch[0];
			return "";
		}

		static string Target(string name, out GameObject go)
		{
			go = Engine.Find(name);
			// An object that is missing or inactive, or whose GUITexture is disabled, cannot be
			// clicked or touched.
			if (go == null || !go.activeInHierarchy) return "no " + name + " on screen\n";
			GUITexture gt = go.guiTexture;
			if (gt != null && !gt.enabled) return name + " is hidden\n";
			return null;
		}

		/// <summary>The centre of a GUI element's screen rectangle, or a 3D object's screen point.</summary>
		static Vector3 ScreenPoint(GameObject go)
		{
			GUITexture gt = go.guiTexture;
			if (gt != null)
			{
				Rect r = gt.GetScreenRect();
				return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
			}
			return Camera.main.WorldToScreenPoint(go.transform.position);
		}

		public string Show()
		{
			var s = new StringBuilder();
			// Lists GUI images and texts first, then drawn entries, then enabled renderers and
			// emitting particles, each in SceneObjects order.
			s.AppendFormat("scene {0}  time {1:F2}  timeScale {2}\n", Application.loadedLevelName, Time.time, Time.timeScale);
			foreach (GameObject go in Engine.SceneObjects)
			{
				GUITexture gt = go.guiTexture;
				if (gt != null && gt.enabled) s.AppendFormat("  image {0}: {1}\n", go.name, gt.texture == null ? "(none)" : gt.texture.name);
				GUIText t = go.guiText;
				if (t != null && t.enabled) s.AppendFormat("  text {0}: \"{1}\"\n", go.name, t.text.Replace("\n", "\\n"));
			}
			foreach (string d in Engine.Drawn) s.AppendFormat("  drawn {0}\n", d);
			foreach (GameObject go in Engine.SceneObjects)
			{
				Renderer r = go.renderer;
				if (r != null && r.enabled)
					s.AppendFormat("  object {0} [{1}] {2}{3}{4}\n", go.name, go.tag, go.transform.position,
						r.material.mainTexture == null ? "" : " " + r.material.mainTexture.name,
						go.transform.localScale.magnitude == 0 ? " (scaled to 0)" : "");
				ParticleEmitter pe = go.particleEmitter;
				if (pe != null && pe.emit) s.AppendFormat("  particles {0} {1} radius {2}\n", go.name, go.transform.position, pe.radius);
			}
			return s.ToString();
		}
	}
}
