// Stand-in for the Unity engine's components (not Unity's code): only the members that src/ and
// host/ use. Nothing is drawn or played; the holders keep what a script or the host reads back.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout { get; set; }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(inv => inv.owner == this && inv.method == methodName);
		}

		/// <summary>
		/// Returns nothing in this stub, unlike Unity, which returns a Coroutine that can be
		/// yielded or stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting it keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		internal IEnumerable<Transform> Children { get { return children; } }

		internal Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
				Vector3 s = parentT.lossyScale;
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>Host: a blank named placeholder.</summary>
		public Texture2D(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color = Color.white;
		internal Material Copy() { return new Material { name = name, mainTexture = mainTexture, color = color }; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material mat;
		public Material material
		{
			// Returns the stored material itself, making a blank one named after the object when
			// none is set; Unity instead hands each renderer its own copy of the shared material.
			get { return mat ?? (mat = new Material { name = gameObject.name }); }
			set { mat = value; }
		}
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth, endWidth;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>Host: the sphere's radius before scaling.</summary>
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>Host: half the view's height in world units.</summary>
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.tag != "MainCamera" || !go.inScene || !go.activeInHierarchy) continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Treats the camera as orthographic, unrotated and looking along +z, without using its
			// projection; Unity's version uses the camera's full projection and rotation.
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width * 0.5f) * unit, c.y + (p.y - Screen.height * 0.5f) * unit, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
		}

		/// <summary>Host: the screen point of a world position.</summary>
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / unit + Screen.width * 0.5f, (w.y - c.y) / unit + Screen.height * 0.5f, w.z - c.z);
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>True where the point lies on the element's screen rectangle while it shows.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}

		public virtual Rect GetScreenRect() { return new Rect(0, 0, 0, 0); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>
		/// Ignores the transform's scale; in Unity a GUITexture's rectangle also grows by its
		/// localScale times the screen size.
		/// </summary>
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	/// <summary>
	/// Has no screen rectangle here, so HitTest on text never succeeds; in Unity the rectangle
	/// covers the drawn text.
	/// </summary>
	public sealed class GUIText : GUIElement
	{
		public string text = "";
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>Host: a blank named placeholder of the given length.</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		float startedAt = -1;

		public void Play() { startedAt = Time.time; }

		public bool isPlaying
		{
			get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); }
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; private set; }
		/// <summary>Host: a blank named placeholder of the given length.</summary>
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		/// <summary>Host: the clip last played.</summary>
		public AnimationClip playing;
		public void Play() { playing = clip; }
	}

	public sealed class TextMesh : Component
	{
		public string text;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		/// <summary>Host: how far the particles reach.</summary>
		public float radius = 1;
	}

	public class GUISkin : Object { }
}
