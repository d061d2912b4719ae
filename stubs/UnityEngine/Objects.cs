// Stand-in for the Unity engine's object model: Object (with the engine's null rule), GameObject,
// Component, Behaviour, MonoBehaviour, Transform and RectTransform, and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, null, null, parent);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation, null);
		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DestroyObject(Object obj) => Engine.Destroy(obj, 0);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj) => Engine.KeepOnLoad(obj);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type t)
		{
			var found = Engine.Live(true)
				.SelectMany(g => t == typeof(GameObject) ? new Object[] { g } : g.components.Where(c => t.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)).Cast<Object>())
				.ToArray();
			if (!typeof(Object).IsAssignableFrom(t)) return found;
			// As the engine does, the array is of the type asked for, so `as Rigidbody[]` works.
			var typed = (Object[])Array.CreateInstance(t, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, isAsset, keep;
		public string tag = "Untagged";
		int layer_;
		public int layer { get => layer_; set => layer_ = value; }
		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] comps)
		{
			this.name = name;
			isAsset = Engine.AssetMode;
			// Only the first type in comps is checked for RectTransform. A RectTransform later in
			// the list is skipped by the loop below, which leaves a plain Transform. Unity gives
			// the object a RectTransform wherever it appears in the list.
			transform = typeof(RectTransform).IsAssignableFrom(comps.FirstOrDefault() ?? typeof(object)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
			foreach (var t in comps) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(bool raw) { }

		public GameObject gameObject => this;
		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// <summary>
		/// RequireComponent and DisallowMultipleComponent are not honoured here, so no required
		/// components are added and duplicates are allowed. Unity enforces both attributes.
		/// </summary>
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, bool inactive, List<T> list)
		{
			if (!inactive && !g.activeInHierarchy) return;
			list.AddRange(g.GetComponents<T>());
			foreach (var c in g.transform.children.ToArray()) Collect(c.gameObject, inactive, list);
		}
		/// <summary>
		/// This stub walks up every parent whatever its active state. By default, Unity's
		/// GetComponentInParent finds components only on active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		public void SendMessage(string method, object value = null) => Engine.Send(this, method, value);

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var parts = name.Trim('/').Split('/');
				foreach (var g in Engine.Live(true).Where(g => g.transform.parent == null && g.name == parts[0]))
				{
					var t = g.transform.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.Live(true).FirstOrDefault(g => g.name == name);
		}
		/// <summary>
		/// In this stub a tag that is not defined simply gives an empty array. Unity throws a
		/// UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live(true).Where(g => g.tag == tag).ToArray();

		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public virtual Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public Component GetComponent(string t) => gameObject.GetComponent(t);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public Camera camera => gameObject.camera;
		public AudioSource audio => gameObject.audio;
		public Animation animation => gameObject.animation;
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) Engine.EnabledChanged(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) => Engine.AddInvoke(this, method, time, -1);
		public void InvokeRepeating(string method, float time, float rate) => Engine.AddInvoke(this, method, time, rate);
		public void CancelInvoke() => Engine.CancelInvoke(this, null);
		public void CancelInvoke(string method) => Engine.CancelInvoke(this, method);
	}

	public class WaitForEndOfFrame { }

	public class Transform : Component
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPosition_;
		Quaternion localRotation_ = Quaternion.identity;
		Vector3 localScale_ = Vector3.one;

		public override Transform transform => this;
		public Vector3 localPosition { get => localPosition_; set => localPosition_ = value; }
		public Quaternion localRotation { get => localRotation_; set => localRotation_ = value; }
		public Vector3 localScale { get => localScale_; set => localScale_ = value; }
		public Vector3 localEulerAngles { get => localRotation_.eulerAngles; set => localRotation_ = Quaternion.Euler(value); }

		public Transform parent { get => parent_; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parent_)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			parent_?.children.Remove(this);
			parent_ = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (p != null && p.gameObject.isAsset) Engine.MarkAsset(gameObject);
			if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, gameObject.activeInHierarchy);
		}
		static float Div(float a, float b) => Mathf.Abs(b) < 1e-9f ? a : a / b;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition_ + localRotation_ * Vector3.Scale(localScale_, p);
			return parent_ == null ? local : parent_.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 local = parent_ == null ? w : parent_.InverseTransformPoint(w);
			Vector3 v = Quaternion.Inverse(localRotation_) * (local - localPosition_);
			return new Vector3(Div(v.x, localScale_.x), Div(v.y, localScale_.y), Div(v.z, localScale_.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public Vector3 position
		{
			get => parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_);
			set => localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parent_ == null ? localRotation_ : parent_.rotation * localRotation_;
			set => localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_);
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space space) => position += space == Space.Self ? TransformDirection(v) : v;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(float x, float y, float z, Space space) => Translate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space space)
		{
			if (space == Space.Self) localRotation_ = localRotation_ * Quaternion.Euler(euler);
			else rotation = Quaternion.Euler(euler) * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
		public void Rotate(float x, float y, float z, Space space) => Rotate(new Vector3(x, y, z), space);

		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public Transform root => parent_ == null ? this : parent_.root;
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		public int GetSiblingIndex() => parent_ == null ? 0 : parent_.children.IndexOf(this);
		public void SetSiblingIndex(int i)
		{
			if (parent_ == null) return;
			parent_.children.Remove(this);
			parent_.children.Insert(Mathf.Clamp(i, 0, parent_.children.Count), this);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// This stub maps the value straight onto localPosition x and y and ignores anchors and
		/// pivot. In Unity, anchoredPosition is measured from the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector2 sizeDelta;
		/// <summary>
		/// The rect is always centred on the origin and takes sizeDelta as its size, because this
		/// stub has no pivot or anchors. Unity gives this result only when the pivot is (0.5, 0.5)
		/// and the anchors coincide.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// The header text is discarded in this stub. Unity keeps it in the attribute's header field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public class ContextMenu : Attribute { public ContextMenu(string item) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
