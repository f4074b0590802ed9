// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour/MonoBehaviour and the built-in components the game uses. Messages and frames are driven
// by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal readonly int m_id = ++s_nextId;
		internal bool m_destroyed;
		internal string m_name = string.Empty;

		public string name
		{
			get { Component c = this as Component; return (object)c != null ? c.gameObject.m_name : m_name; }
			set { Component c = this as Component; if ((object)c != null) c.gameObject.m_name = value; else m_name = value; }
		}

		internal static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Unity adds the full type name in parentheses after the name, as in "Cube
		/// (UnityEngine.GameObject)"; this stub gives the bare name.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.root.m_persistent = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null); }

		/// Every component of the type on an active object of the running scene.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is T)
							list.Add((T)(Object)c);
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_persistent;
		internal bool m_prefab;
		Transform m_transform;
		public int layer;

		public GameObject() : this("New Game Object") { }

		/// A RectTransform among the types becomes the object's transform.
		public GameObject(string name, params Type[] components)
		{
			m_name = name;
			Type tr = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			m_transform = (Transform)Activator.CreateInstance(tr);
			Attach(m_transform);
			Engine.Register(this);
			foreach (Type t in components)
				if (t != tr)
					AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		internal GameObject root { get { Transform t = m_transform; while ((object)t.m_parent != null) t = t.m_parent; return t.gameObject; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; (object)t != null; t = t.m_parent)
					if (!t.gameObject.m_activeSelf)
						return false;
				return true;
			}
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (!was && now)
				Engine.Activate(this);
			else if (was && !now)
				Engine.Deactivate(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is Behaviour && activeInHierarchy)
				Engine.Wake((Behaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// Depth first, this object first; objects that are not active are skipped, as in Unity.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(m_transform, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, List<T> list)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			foreach (Component c in t.gameObject.m_components)
				if (c is T)
					list.Add((T)(object)c);
			foreach (Transform child in t.m_children)
				Collect(child, list);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 lossyScale { get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, m_localPosition); }
			set
			{
				if ((object)m_parent == null) { m_localPosition = value; return; }
				Vector3 local = Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
				Vector3 s = m_parent.lossyScale;
				m_localPosition = new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform parent { get { return m_parent; } set { SetParent(value); } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		/// Moves in the object's own axes.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		/// Keeps the world position, rotation and scale.
		public void SetParent(Transform parent)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if ((object)m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = parent;
			if ((object)parent != null)
			{
				parent.m_children.Add(this);
				Vector3 ps = parent.lossyScale;
				m_localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			else
				m_localScale = scale;
			position = pos;
			rotation = rot;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return new Vector2(m_localPosition.x, m_localPosition.y); }
			set { m_localPosition.x = value.x; m_localPosition.y = value.y; }
		}
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_enableSent;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (value && gameObject.activeInHierarchy)
					Engine.Wake(this);
				else if (!value && m_enableSent)
					Engine.Disable(this);
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal int m_frame;
	}

	public class MonoBehaviour : Behaviour
	{
		/// Runs to the first yield now; each `yield return` resumes on the next frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Unity logs an error and starts nothing when the owner's object is inactive; here the
			// routine still runs to its first yield, and Frame drops it on the next step.
			Coroutine co = new Coroutine { m_owner = this, m_routine = routine, m_frame = Engine.frameCount };
			if (routine.MoveNext())
				Engine.s_coroutines.Add(co);
			return co;
		}
	}

	/// <summary>
	/// No gravity, mass or drag act here: a body moves only by the velocity set on it, and
	/// angularVelocity never turns it.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		/// <summary>
		/// The rotation is set at once, whereas Unity applies MoveRotation during the next physics
		/// step.
		/// </summary>
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal virtual Vector3 boxCenter { get { return Vector3.zero; } }
		internal virtual Vector3 boxSize { get { return Vector3.one; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 boxCenter { get { return center; } }
		internal override Vector3 boxSize { get { return size; } }
	}

	public class TextAsset : Object
	{
		internal byte[] m_bytes;
		public byte[] bytes { get { return m_bytes; } }
	}

	public class AudioClip : Object
	{
		internal float m_length;
		public float length { get { return m_length; } }
	}

	public class Texture : Object { }
	public class Material : Object { }
	public class Sprite : Object { }

	/// Plays nothing aloud: a clip counts as playing until its length has passed (real time), or while it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public float spatialBlend;
		bool m_playing;
		float m_startTime;

		public void Play()
		{
			m_playing = (object)clip != null;
			m_startTime = Time.realtimeSinceStartup;
		}

		public void Stop() { m_playing = false; }

		public bool isPlaying
		{
			get { return m_playing && (loop || Time.realtimeSinceStartup - m_startTime < clip.length); }
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;
		public bool IsName(string name) { return m_name == name; }
	}

	/// No animation controller runs here: the animator stays in its unnamed entry state.
	public class Animator : Behaviour
	{
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_name = string.Empty }; }
		public void SetTrigger(string name) { }
	}

	/// No clips play here: Play returns at once and nothing is ever playing.
	public class Animation : Behaviour
	{
		public bool Play(string animation) { return false; }
		public bool isPlaying { get { return false; } }
	}
}
