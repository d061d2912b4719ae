// Stand-in for the Unity engine's rendering, sound, animation and camera types. Nothing is drawn or
// heard: renderers, textures, materials, particles and audio sources hold their values; Animator and
// Animation start a clip by name, and a clip given events sends those messages at their times, as
// the engine's animation events do. Camera converts between screen, viewport and world orthographically.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Find gives a new shader for any name in this stub, where Unity gives null for a shader it
	/// cannot find.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }

	public class Texture : Object
	{
		public int width, height;
	}
	public enum TextureFormat { ARGB32, RGB24, RGBA32, Alpha8 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void Apply() { }
		// There is no frame buffer: what is read is a blank screen.
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100;
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader s) { shader = s; }
		public Material(Material m) { color = m.color; shader = m.shader; textures = new Dictionary<string, Texture>(m.textures); offsets = new Dictionary<string, Vector2>(m.offsets); }
		public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
		public void SetTexture(string name, Texture t) => textures[name] = t;
		public void SetTextureOffset(string name, Vector2 o) => offsets[name] = o;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;
		/// <summary>This renderer's own copy of its material, made on first use as the engine does.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		/// <summary>
		/// The size here is the lossy scale, unlike Unity, whose renderer bounds enclose the drawn
		/// mesh or sprite in world space.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
	}
	/// <summary>
	/// Mesh returns the shared mesh itself here, where Unity's getter makes and returns an instance
	/// of it.
	/// </summary>
	public class MeshFilter : Component { public Mesh sharedMesh; public Mesh mesh { get => sharedMesh; set => sharedMesh = value; } }

	public class ParticleSystem : Component
	{
		bool playing;
		public bool playOnAwake = true, loop = true;
		public bool isPlaying => playing;
		public void Play() => playing = true;
		public void Stop() => playing = false;
		void Awake() { if (playOnAwake) playing = true; }
	}

	public class AudioClip : Object { public float length; }
	public class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public bool isPlaying => playing;
		public void Play() { playing = true; Engine.Log("sound: " + (clip != null ? clip.name : name)); }
		public void Stop() => playing = false;
		void Awake() { if (playOnAwake && clip != null) Play(); }
	}

	/// <summary>Shared part of Animator and Animation: the playing clip, and the events the host gave clips.</summary>
	public class ClipPlayer : Behaviour
	{
		public Dictionary<string, List<KeyValuePair<float, string>>> clipEvents = new Dictionary<string, List<KeyValuePair<float, string>>>();
		public float speed = 1;
		string current;
		float clock;
		int next;
		public string currentClip => current;
		/// <summary>Not a Unity API: the host gives a clip an event sending a message at a time.</summary>
		public void AddClipEvent(string clip, float time, string message)
		{
			if (!clipEvents.TryGetValue(clip, out var list)) clipEvents[clip] = list = new List<KeyValuePair<float, string>>();
			list.Add(new KeyValuePair<float, string>(time, message));
			list.Sort((a, b) => a.Key.CompareTo(b.Key));
		}
		protected void Begin(string clip) { current = clip; clock = 0; next = 0; Engine.Log("animation: " + name + " " + clip); }
		void Update()
		{
			if (current == null || !clipEvents.TryGetValue(current, out var list)) return;
			clock += Time.deltaTime * speed;
			string playing = current;
			while (next < list.Count && list[next].Key <= clock && current == playing)
				gameObject.SendMessage(list[next++].Value);
		}
	}
	public class Animator : ClipPlayer
	{
		public void Play(string state) => Begin(state);
		/// <summary>
		/// The layer and time arguments are ignored here; Unity uses them.
		/// </summary>
		public void Play(string state, int layer) => Begin(state);
		public void Play(string state, int layer, float time) => Begin(state);
		/// <summary>
		/// A trigger starts the clip of the same name here, unlike Unity, which sets a parameter
		/// for the state machine's transitions.
		/// </summary>
		public void SetTrigger(string name) => Begin(name);
	}
	public class Animation : ClipPlayer
	{
		public bool Play() => Play(currentClip ?? "");
		public bool Play(string clip) { Begin(clip); return true; }
		public void Stop() => Begin(null);
		public bool isPlaying => currentClip != null;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera") ?? FindObjectOfType<Camera>();
		/// <summary>
		/// Current is the main camera here; in Unity it is the camera rendering at that moment.
		/// </summary>
		public static Camera current => main;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>
		/// The mapping is always orthographic here, even with orthographic false, where Unity would
		/// use a perspective projection.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographicSize, w = h * aspect;
			return transform.TransformPoint(new Vector3((v.x * 2 - 1) * w, (v.y * 2 - 1) * h, v.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = orthographicSize, w = h * aspect;
			return new Vector3((l.x / w + 1) / 2, (l.y / h + 1) / 2, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
	}
}
