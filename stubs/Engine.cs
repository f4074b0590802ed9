// Stand-in for the Unity engine's player loop, scene loading and physics, and the host's side of it:
// the example registers scene builders, loads the first scene, steps frames and presses keys.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// Seconds of real time one frame takes.
		public static float step = 1f / 60f;
		public static string sceneName;
		public static bool hasQuit;
		/// Exceptions thrown by the game's messages, logged and then passed over as the engine does.
		public static readonly List<Exception> errors = new List<Exception>();
		internal static int frameCount { get; private set; }

		static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static HashSet<long> s_contacts = new HashSet<long>();
		static HashSet<KeyCode> s_keysPressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static string s_pendingScene;
		static List<GameObject> s_built;

		public static void RegisterScene(string name, Action builder) { s_builders[name] = builder; }

		/// A prefab gets no messages and no physics; Instantiate makes live copies of it.
		public static void MakePrefab(GameObject go)
		{
			go.m_prefab = true;
			foreach (Transform child in go.transform.m_children)
				MakePrefab(child.gameObject);
		}

		public static void PressKey(KeyCode key) { s_keysPressed.Add(key); }

		/// The app goes to the background (true) or comes back (false).
		public static void PauseApp(bool pause)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Ready(b))
					Send(b, "OnApplicationPause", pause);
		}

		/// Everything is destroyed, the clocks, input and random generator start again.
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
				if ((object)go.transform.m_parent == null)
					DestroyNow(go);
			s_objects.Clear();
			s_destroys.Clear();
			s_coroutines.Clear();
			s_contacts.Clear();
			s_keysPressed.Clear();
			s_keysDown.Clear();
			s_pendingScene = null;
			sceneName = null;
			hasQuit = false;
			errors.Clear();
			frameCount = 0;
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Random.InitState(0);
		}

		/// Unloads the running scene (all but the objects kept by DontDestroyOnLoad) and builds the
		/// named one; its objects wake only once the builder has set every field.
		public static void LoadScene(string name)
		{
			s_pendingScene = null;
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_persistent)
					DestroyNow(go);
			s_objects.RemoveAll(go => go.m_destroyed);
			sceneName = name;
			s_built = new List<GameObject>();
			try
			{
				s_builders[name]();
			}
			finally
			{
				List<GameObject> built = s_built;
				s_built = null;
				foreach (GameObject go in built)
					if (!go.m_destroyed && (object)go.transform.m_parent == null && go.activeInHierarchy)
						Activate(go);
			}
		}

		public static void Frame()
		{
			frameCount++;
			s_keysDown = s_keysPressed;
			s_keysPressed = new HashSet<KeyCode>();
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += step;

			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (Ready(b) && !b.m_started)
				{
					b.m_started = true;
					Send(b, "Start");
				}
			// FixedUpdate runs exactly once per frame here, with the frame's scaled deltaTime,
			// whereas Unity runs it zero or more times per frame on its own fixed timestep.
			Call(list, "FixedUpdate");
			Physics();
			Call(list, "Update");
			// Unlike Unity, the value a routine yields is never looked at, so a yielded
			// WaitForSeconds or a nested routine still resumes on the very next frame instead of
			// waiting out its time or its inner routine.
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_frame >= frameCount)
					continue;
				bool alive = !Object.IsNull(co.m_owner) && co.m_owner.gameObject.activeInHierarchy;
				try
				{
					alive = alive && co.m_routine.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					alive = false;
				}
				if (!alive)
					s_coroutines.Remove(co);
			}
			Call(list, "LateUpdate");

			foreach (KeyValuePair<Object, float> d in s_destroys.ToArray())
				if (d.Value <= Time.time)
				{
					s_destroys.Remove(d);
					DestroyNow(d.Key);
				}
			s_objects.RemoveAll(go => go.m_destroyed);
			s_keysDown.Clear();
			if (s_pendingScene != null)
				LoadScene(s_pendingScene);
		}

		#region objects
		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
			if (s_built != null)
				s_built.Add(go);
		}

		internal static List<GameObject> Live()
		{
			return s_objects.FindAll(go => !go.m_destroyed && !go.m_prefab);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is MonoBehaviour)
							list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Ready(Behaviour b)
		{
			return !b.m_destroyed && b.m_enabled && b.m_awoken && b.gameObject.activeInHierarchy;
		}

		static void Call(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour b in list)
				if (Ready(b) && b.m_started)
					Send(b, message);
		}

		/// Awake once, then OnEnable, for a behaviour on an active object of the running scene.
		internal static void Wake(Behaviour b)
		{
			if (s_built != null || b.gameObject.m_prefab || b.m_destroyed || !b.gameObject.activeInHierarchy)
				return;
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				Send(b, "Awake");
			}
			if (b.m_enabled && !b.m_enableSent && !b.m_destroyed && b.gameObject.activeInHierarchy)
			{
				b.m_enableSent = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			b.m_enableSent = false;
			Send(b, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			if (!go.m_activeSelf)
				return;
			foreach (Component c in go.m_components.ToArray())
				if (c is Behaviour)
					Wake((Behaviour)c);
			foreach (Transform child in go.transform.m_children.ToArray())
				Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is Behaviour && ((Behaviour)c).m_enableSent)
					Disable((Behaviour)c);
			foreach (Transform child in go.transform.m_children.ToArray())
				Deactivate(child.gameObject);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.IsNull(obj))
				s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Unity sends OnDestroy to each woken behaviour that is destroyed; this stub sends only
		/// OnDisable and never OnDestroy.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).m_enableSent)
					Disable((Behaviour)c);
				c.m_destroyed = true;
				c.gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
				return;
			}
			Deactivate(go);
			Transform parent = go.transform.m_parent;
			if ((object)parent != null)
				parent.m_children.RemoveAll(x => ReferenceEquals(x, go.transform));
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_destroyed = true;
			foreach (Component c in go.m_components)
				c.m_destroyed = true;
			foreach (Transform child in go.transform.m_children)
				MarkDestroyed(child.gameObject);
		}
		#endregion

		#region instantiate
		/// Copies the tree: new components with their public fields (the engine's own components with
		/// all their settings), references into the tree pointed at the copy, delegates left out.
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Clone(src, null, map);
			copy.m_name = src.m_name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform))
					CopyFields((Component)kv.Key, (Component)kv.Value, map);
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			if (copy.activeInHierarchy)
				Activate(copy);
			return map[original];
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.m_name, src.transform.GetType());
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.m_localPosition = src.transform.m_localPosition;
			go.transform.m_localRotation = src.transform.m_localRotation;
			go.transform.m_localScale = src.transform.m_localScale;
			go.transform.m_parent = parent;
			if ((object)parent != null)
				parent.m_children.Add(go.transform);
			foreach (Component c in src.m_components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
				if (c is Behaviour)
					((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
			}
			foreach (Transform child in src.transform.m_children)
				Clone(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Private fields of game scripts are left at their defaults even where Unity would copy
		/// them for SerializeField, and other reference fields (lists, plain classes) are shared
		/// with the original, while Unity gives the copy its own copies of serializable ones.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if ((!engine && !f.IsPublic) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(ft))
						continue;
					if (engine && !ft.IsValueType && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft))
						continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if ((object)o != null)
				return map.TryGetValue(o, out mapped) ? mapped : o;
			Array array = value as Array;
			if (array == null)
				return value;
			array = (Array)array.Clone();
			if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Remap(array.GetValue(i), map), i);
			return array;
		}
		#endregion

		#region messages
		static MethodInfo FindMessage(Type type, string message, int argc)
		{
			string key = type.FullName + ":" + message;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == message && m.GetParameters().Length == argc)
					{
						found = m;
						break;
					}
			s_methods[key] = found;
			return found;
		}

		static void Send(Behaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMessage(b.GetType(), message, args.Length);
			if (m == null)
				return;
			try
			{
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine("[exception] " + e);
		}
		#endregion

		#region physics
		/// Non-kinematic bodies move by their velocity; overlapping boxes, at least one a trigger and
		/// neither inside the other's tree, send OnTriggerEnter on the first frame and OnTriggerStay
		/// on each frame to the scripts of both collider objects.
		static void Physics()
		{
			// Unlike Unity, a trigger pair fires here with no Rigidbody on either side, every
			// collider is treated as a box, bodies get no gravity, and no OnTriggerExit is sent
			// when a pair stops overlapping.
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
					{
						Rigidbody rb = c as Rigidbody;
						if ((object)rb != null && !rb.isKinematic)
							rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
						if (c is Collider)
							colliders.Add((Collider)c);
					}

			Vector3[] min = new Vector3[colliders.Count], max = new Vector3[colliders.Count];
			for (int i = 0; i < colliders.Count; i++)
			{
				Transform t = colliders[i].transform;
				Vector3 s = t.lossyScale;
				Vector3 center = t.position + Vector3.Scale(s, colliders[i].boxCenter);
				Vector3 size = Vector3.Scale(s, colliders[i].boxSize);
				Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) * 0.5f;
				min[i] = center - half;
				max[i] = center + half;
			}

			HashSet<long> contacts = new HashSet<long>();
			List<KeyValuePair<int, int>> pairs = new List<KeyValuePair<int, int>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					if (max[i].x < min[j].x || max[j].x < min[i].x || max[i].y < min[j].y || max[j].y < min[i].y || max[i].z < min[j].z || max[j].z < min[i].z)
						continue;
					if (Within(a.transform, b.transform) || Within(b.transform, a.transform))
						continue;
					contacts.Add(Key(a, b));
					pairs.Add(new KeyValuePair<int, int>(i, j));
				}

			foreach (KeyValuePair<int, int> p in pairs)
			{
				Collider a = colliders[p.Key], b = colliders[p.Value];
				if (!s_contacts.Contains(Key(a, b)))
				{
					SendTrigger(a, "OnTriggerEnter", b);
					SendTrigger(b, "OnTriggerEnter", a);
				}
				SendTrigger(a, "OnTriggerStay", b);
				SendTrigger(b, "OnTriggerStay", a);
			}
			s_contacts = contacts;
		}

		static long Key(Collider a, Collider b) { return ((long)a.m_id << 32) | (uint)b.m_id; }

		/// True when t is inside the tree of ancestor (or is it).
		static bool Within(Transform ancestor, Transform t)
		{
			for (; (object)t != null; t = t.m_parent)
				if (ReferenceEquals(t, ancestor))
					return true;
			return false;
		}

		static void SendTrigger(Collider self, string message, Collider other)
		{
			if (Object.IsNull(self) || Object.IsNull(other) || !self.gameObject.activeInHierarchy)
				return;
			foreach (Component c in self.gameObject.m_components.ToArray())
				if (c is MonoBehaviour && Ready((MonoBehaviour)c))
					Send((MonoBehaviour)c, message, other);
		}
		#endregion
	}
}
