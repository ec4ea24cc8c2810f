// Stand-in for the Unity engine's player loop and static services (not Unity's code): messages by
// name, the frame loop, invokes and coroutines in scaled time, plain sphere physics, scene loads
// through the host's scene table, input set by the host, a record of what OnGUI drew, PlayerPrefs in
// a file. Only the members that src/ and host/ use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's loop, driven by the host one frame at a time.</summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame advances scaled time by exactly this much, whatever the real clock does; in
		/// Unity the frame length follows real time.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedTime;
		static int frame;
		internal static bool building;
		internal static string pendingLevel;

		/// <summary>Host: the builder of each scene, by name.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<string> Drawn = new List<string>();
		/// <summary>Host: input for the coming frame.</summary>
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		public static Touch[] Touches = new Touch[0];
		public static Vector3 MousePosition;
		/// <summary>Host: objects that get OnMouseDown / OnMouseUp in the coming frame.</summary>
		public static GameObject MouseDown, MouseUp;

		internal class Invoke { public MonoBehaviour owner; public string method; public float next, rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; public int frame; }

		/// <summary>Every active object in the scene, in the order they were made.</summary>
		public static List<GameObject> SceneObjects
		{
			get { return objects.FindAll(go => go.inScene && go.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			return objects.Find(go => go.inScene && go.name == name);
		}

		/// <summary>Host: an object kept outside the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.prefab = true;
			return go;
		}

		/// <summary>Drops every object and pending task and starts the named scene, as a fresh start of
		/// the player: the scripts' static fields are cleared too.</summary>
		public static void Reset(string scene)
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a.GetName().Name == "Assembly-CSharp")
					foreach (Type t in a.GetTypes())
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			objects.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
			KeysHeld.Clear(); keysBefore.Clear(); Touches = new Touch[0]; MouseDown = MouseUp = null;
			Time.timeScale = 1; Time.time = 0; fixedTime = 0; frame = 0; pendingLevel = null;
			LoadLevelNow(scene);
		}

		public static void LoadLevelNow(string name)
		{
			Action build;
			if (!Scenes.TryGetValue(name, out build))
			{
				Console.Error.WriteLine("Application.LoadLevel: scene '" + name + "' is not in the scene table");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.inScene && !go.kept) DestroyNow(go);
			Application.loadedLevelName = name;
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && go.inScene) Wake(go);
		}

		/// <summary>Awake for each script of an active object that has not woken yet.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken && !mb.destroyed) { mb.awoken = true; Send(mb, "Awake"); }
			}
			foreach (Transform child in go.transform.Children) Wake(child.gameObject);
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			fixedTime += FrameTime * Time.timeScale;
			while (fixedTime >= 0.02f - 1e-6f)
			{
				fixedTime -= 0.02f;
				Time.deltaTime = 0.02f;
				Broadcast("FixedUpdate");
				PhysicsStep();
			}
			Time.deltaTime = FrameTime * Time.timeScale;
			if (MouseDown != null) SendAll(MouseDown, "OnMouseDown");
			if (MouseUp != null) SendAll(MouseUp, "OnMouseUp");
			MouseDown = MouseUp = null;
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunRoutines();
			Drawn.Clear();
			Broadcast("OnGUI");
			RunDestroys();
			keysBefore.Clear();
			keysBefore.UnionWith(KeysHeld);
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(level);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.inScene || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					var mb = c as MonoBehaviour;
					if (mb != null && mb.awoken && !mb.destroyed && go.activeInHierarchy) yield return mb;
				}
			}
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (mb.started || !mb.enabled) continue;
				mb.started = true;
				Send(mb, "Start");
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.enabled) Send(mb, message);
		}

		static void SendAll(GameObject go, string message, params object[] args)
		{
			if (!go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				var mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed) Send(mb, message, args);
			}
		}

		/// <summary>Calls the named message, at any access level, as the engine does; an exception is
		/// printed and the frame goes on.</summary>
		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, args.Length);
			if (m == null) return;
			try
			{
				object result = m.Invoke(mb, args);
				var routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(mb.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static void RunInvokes()
		{
			foreach (Invoke inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (!inv.owner.gameObject.activeInHierarchy) continue;
				while (Time.time >= inv.next && !inv.owner.destroyed)
				{
					inv.next += inv.rate;
					Send(inv.owner, inv.method);
				}
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(r.owner.GetType().Name + " coroutine: " + e);
				return false;
			}
			// Only WaitForSeconds delays; any other yielded value, a nested routine included,
			// resumes on the next frame, whereas Unity waits for a yielded coroutine to finish.
			var wait = r.body.Current as WaitForSeconds;
			r.resumeAt = wait != null ? Time.time + wait.seconds : -1;
			r.frame = frame;
			return true;
		}

		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				bool due = r.resumeAt >= 0 ? Time.time >= r.resumeAt : frame > r.frame;
				if (due && !Step(r)) routines.Remove(r);
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (var d in doomed.ToArray())
			{
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				if (!d.Key) continue;
				var go = d.Key as GameObject;
				if (go != null) DestroyNow(go);
				else
				{
					var c = (Component)d.Key;
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		/// <summary>
		/// Sends no OnDisable or OnDestroy to the removed scripts, unlike Unity, which calls both.
		/// </summary>
		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in objects)
			{
				if (!go.inScene || !go.activeInHierarchy) continue;
				Collider c = go.GetComponent<Collider>();
				if (c != null && c.enabled && c.WorldRadius > 0) list.Add(c);
			}
			return list;
		}

		static Rigidbody Body(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
				if (rb != null) return rb;
			}
			return null;
		}

		/// <summary>Moves bodies by their velocity, then sends OnTriggerEnter to both sides of each
		/// pair that begins to overlap, where one is a trigger and one has a Rigidbody; then
		/// OnParticleCollision from each emitting particle emitter to the colliders it reaches.</summary>
		static void PhysicsStep()
		{
			// Bodies move only by their velocity, with no gravity, mass or drag; a Unity Rigidbody
			// falls under gravity by default.
			foreach (GameObject go in objects.ToArray())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null && go.inScene && go.activeInHierarchy)
					go.transform.position = go.transform.position + rb.velocity * 0.02f;
			}
			List<Collider> cols = LiveColliders();
			Rigidbody[] bodies = cols.ConvertAll(c => Body(c.transform)).ToArray();
			var now = new HashSet<long>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null) || ra == rb) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.WorldRadius + b.WorldRadius) continue;
					long key = ((long)a.GetHashCode() << 32) ^ (uint)b.GetHashCode();
					now.Add(key);
					if (touching.Contains(key)) continue;
					// Only the entering contact is reported: there is no OnTriggerStay or
					// OnTriggerExit, and two non-trigger colliders send no OnCollisionEnter,
					// unlike Unity.
					SendAll(a.gameObject, "OnTriggerEnter", b);
					SendAll(b.gameObject, "OnTriggerEnter", a);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (GameObject go in objects.ToArray())
			{
				ParticleEmitter pe = go.GetComponent<ParticleEmitter>();
				if (pe == null || !pe.emit || !go.inScene || !go.activeInHierarchy) continue;
				foreach (Collider c in cols)
				{
					if (c.transform.root == go.transform.root) continue;
					if (Vector3.Distance(c.transform.position, go.transform.position) < pe.radius + c.WorldRadius)
						SendAll(c.gameObject, "OnParticleCollision", go);
				}
			}
		}

		internal static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in LiveColliders())
			{
				Vector3 oc = c.transform.position - ray.origin;
				float along = Vector3.Dot(oc, ray.direction);
				float r = c.WorldRadius;
				float d2 = Vector3.Dot(oc, oc) - along * along;
				if (d2 > r * r) continue;
				float dist = along - (float)Math.Sqrt(r * r - d2);
				// A collider that the ray starts inside counts as a hit at distance 0 here, while
				// Unity's raycast does not detect colliders that contain its origin.
				if (dist < 0) dist = 0;
				if (along + r >= 0 && dist < best) { best = dist; hit.collider = c; hit.distance = dist; }
			}
			return hit.collider != null;
		}

		internal static bool KeyBefore(KeyCode k) { return keysBefore.Contains(k); }

		/// <summary>Host: the seed of Random.</summary>
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size here; Unity reports the real window or device size.
		/// </summary>
		public static int width = 480, height = 320;
	}

	public static class Input
	{
		public static int touchCount { get { return Engine.Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])Engine.Touches.Clone(); } }
		public static Touch GetTouch(int index) { return Engine.Touches[index]; }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		public static bool GetKey(KeyCode key) { return Engine.KeysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Engine.KeysHeld.Contains(key) && !Engine.KeyBefore(key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		/// <summary>
		/// Always false here; Unity returns true when run inside the editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>Set by the host.</summary>
		public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float a, float b) { return a + (b - a) * (float)rng.NextDouble(); }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Engine.Raycast(ray, out hitInfo); }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing here; Unity frees assets that are no longer referenced and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Records what is drawn, for the host's screen print; no pixels are drawn.</summary>
	public static class GUI
	{
		public static GUISkin skin { get; set; }
		public static void DrawTexture(Rect position, Texture image) { Engine.Drawn.Add("texture " + Name(image) + " " + position); }
		public static void Label(Rect position, string text) { Engine.Drawn.Add("label \"" + text + "\" " + position); }
		public static void Label(Rect position, Texture image) { Engine.Drawn.Add("label " + Name(image) + " " + position); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Engine.Drawn.Add("scroll view " + position);
			// Returns the position it was given, since no input scrolls the view; Unity's version
			// returns the position after the user scrolls.
			return scrollPosition;
		}
		public static void EndScrollView() { }
		static string Name(Texture t) { return t == null ? "(none)" : t.name; }
	}

	/// <summary>A key/value store kept in a file in the folder that the host sets.</summary>
	public static class PlayerPrefs
	{
		/// <summary>Set by the host.</summary>
		public static string Folder = ".";
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(Folder, "playerprefs.txt");
				if (values == null || loadedFrom != file)
				{
					values = new Dictionary<string, string>();
					loadedFrom = file;
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		static void Write()
		{
			Directory.CreateDirectory(Folder);
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(loadedFrom, lines);
		}

		static string Get(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : "0";
		}

		/// <summary>
		/// Each set rewrites the whole file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or until the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Write(); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); Write(); }
		public static int GetInt(string key) { int v; int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v); return v; }
		public static float GetFloat(string key) { float v; float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v); return v; }
		public static void DeleteAll() { Values.Clear(); Write(); }
	}
}
