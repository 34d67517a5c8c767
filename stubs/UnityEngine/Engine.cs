// Stand-in for the Unity engine (not Unity's code): the player loop (lifecycle messages, coroutines,
// Invoke, SendMessage, Destroy, scene loading) and a small host API of its own, not Unity's, for
// example/ and tests/: register scene builders, load a scene, run frames or seconds, set input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static string CurrentScene { get; private set; }
		public static int FrameCount { get; private set; }
		// Host hook, run at the end of every frame (before destroys and scene loads).
		public static event Action FrameEnd;
		// Shader names the project holds; Shader.Find finds only these.
		public static readonly HashSet<string> Shaders = new HashSet<string> ();
		// The material of the last Graphics.Blit (null when it blitted without one).
		public static Material LastBlit { get; internal set; }

		class Invocation { public MonoBehaviour owner; public string method; public float due; public int frame; public bool done; }
		class PendingDestroy { public Object target; public float due; }

		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static List<Component> built;
		static string pendingScene;
		const float Eps = 1e-4f;

		#region Host API
		public static void RegisterScene (string name, Action build) { scenes[name] = build; }

		public static IEnumerable<GameObject> Objects
		{
			get { foreach (GameObject go in objects.ToArray ()) if (!go.destroyed && !go.asset) yield return go; }
		}

		// Marks a placeholder prefab: it takes no part in the frame loop and is only cloned.
		public static GameObject MakeAsset (GameObject go)
		{
			go.asset = true;
			foreach (Transform child in go.transform.children) MakeAsset (child._go);
			return go;
		}

		public static void SetInput (string keyOrButton, bool held) { Input.Set (keyOrButton, held); }
		public static void SetAxis (string axis, float value) { Input.axes[axis] = value; }

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / FrameTime); i > 0; i--) Step ();
		}

		public static void Step ()
		{
			FrameCount++;
			// Every frame lasts exactly FrameTime before scaling, so one second is 50 frames;
			// Unity's deltaTime follows real frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NewFrame ();
			// FixedUpdate runs exactly once per frame, even at timeScale 0; Unity runs it as often
			// as scaled time covers fixedDeltaTime, so not at all while paused.
			Broadcast ("FixedUpdate");
			ResumeCoroutines (true);
			Broadcast ("Update");
			RunInvokes ();
			ResumeCoroutines (false);
			foreach (NavMeshAgentTick agent in Live<NavMeshAgentTick> ()) agent.Tick ();
			foreach (Animation anim in Live<Animation> ()) anim.Tick ();
			Broadcast ("LateUpdate");
			if (FrameEnd != null) FrameEnd ();
			foreach (PendingDestroy d in destroys.ToArray ())
				if (Time.time + Eps >= d.due)
				{
					destroys.Remove (d);
					DestroyNow (d.target);
				}
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene (scene);
			}
		}

		// Builds the scene at once: every object not kept by DontDestroyOnLoad goes first.
		public static void LoadScene (string name)
		{
			foreach (GameObject go in objects.ToArray ())
				if (!go.destroyed && !go.keep && go.transform._parent == null) DestroyNow (go);
			CurrentScene = name;
			Action build;
			if (!scenes.TryGetValue (name, out build))
			{
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			built = new List<Component> ();
			try { build (); }
			finally
			{
				List<Component> made = built;
				built = null;
				foreach (Component c in made) InitSerialized (c, 0);
				foreach (GameObject go in objects.ToArray ())
					if (go.transform._parent == null) Refresh (go, true);
			}
		}

		// Drops every object, pending call and setting: a fresh start for the host or a test.
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ()) if (go.transform._parent == null) DestroyNow (go);
			objects.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			pendingScene = null;
			CurrentScene = null;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear ();
			PlayerPrefs.prefs.Clear ();
			AudioListener.volume = 1;
			LastBlit = null;
			FrameEnd = null;
		}
		#endregion

		#region Objects and lifecycle
		internal static void Register (GameObject go) { objects.Add (go); }
		internal static void RequestScene (string name) { pendingScene = name; }

		internal static IEnumerable<T> Live<T> () where T : class
		{
			foreach (GameObject go in objects.ToArray ())
			{
				if (go.destroyed || go.asset || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray ())
					if (c is T && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c)._enabled)) yield return c as T;
			}
		}

		internal static void Added (Component c)
		{
			InitSerialized (c, 0);
			if (built != null) built.Add (c);
			else Refresh (c._go, false);
		}

		// Sends Awake, OnEnable and OnDisable as the object's active and enabled state asks.
		internal static void Refresh (GameObject go, bool children)
		{
			if (built != null || go.asset || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray ())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (active && !mb.awoken)
				{
					mb.awoken = true;
					Call (mb, "Awake", null);
				}
				bool on = active && mb._enabled && !mb.destroyed && go.activeInHierarchy;
				if (on != mb.onEnabled)
				{
					mb.onEnabled = on;
					Call (mb, on ? "OnEnable" : "OnDisable", null);
				}
			}
			if (children)
				foreach (Transform child in go.transform.children.ToArray ()) Refresh (child._go, true);
		}

		static void Broadcast (string message)
		{
			foreach (MonoBehaviour mb in Live<MonoBehaviour> ())
			{
				if (!mb.started)
				{
					mb.started = true;
					Call (mb, "Start", null);
				}
				if (mb.isActiveAndEnabled && !mb.destroyed) Call (mb, message, null);
			}
		}

		internal static void Destroy (Object obj, float t)
		{
			if (obj) destroys.Add (new PendingDestroy { target = obj, due = Time.time + t });
		}

		internal static void DestroyNow (Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray ()) DestroyNow (child._go);
				foreach (Component c in go.components.ToArray ()) Remove (c);
				if (go.transform._parent != null) go.transform._parent.children.Remove (go.transform);
				objects.Remove (go);
			}
			else if (comp != null && !(comp is Transform))
			{
				Remove (comp);
				comp._go.components.Remove (comp);
			}
			obj.destroyed = true;
		}

		static void Remove (Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.onEnabled)
			{
				mb.onEnabled = false;
				Call (mb, "OnDisable", null);
			}
			if (mb != null && mb.awoken) Call (mb, "OnDestroy", null);
			c.destroyed = true;
		}
		#endregion

		#region Messages
		static MethodInfo Find (Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue ((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters ().Length <= 1)
					{
						m = candidate;
						break;
					}
			return methods[(type, name)] = m;
		}

		static object Convert (object value, Type type)
		{
			if (value == null || type.IsInstanceOfType (value)) return value;
			return System.Convert.ChangeType (value, type);
		}

		// Calls a method by name, any visibility, with one converted argument or none; an exception
		// is logged and the loop goes on, as in Unity.
		internal static object Call (MonoBehaviour target, string name, object value)
		{
			MethodInfo m = Find (target.GetType (), name);
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters ();
				return m.Invoke (target, ps.Length == 0 ? null : new[] { Convert (value, ps[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException (e.InnerException);
				return null;
			}
		}

		internal static void SendMessage (GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray ())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || Find (mb.GetType (), name) == null) continue;
				received = true;
				Call (mb, name, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + name + " has no receiver!");
		}

		internal static void AddInvoke (MonoBehaviour owner, string method, float time)
		{
			invokes.Add (new Invocation { owner = owner, method = method, due = Time.time + time, frame = FrameCount });
		}

		internal static void CancelInvoke (MonoBehaviour owner, string method)
		{
			foreach (Invocation i in invokes)
				if (i.owner == owner && (method == null || i.method == method)) i.done = true;
		}

		static void RunInvokes ()
		{
			foreach (Invocation i in invokes.ToArray ())
			{
				if (i.done || i.frame >= FrameCount || Time.time + Eps < i.due) continue;
				i.done = true;
				if (i.owner) Call (i.owner, i.method, null);
			}
			invokes.RemoveAll (i => i.done || !i.owner);
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push (routine);
			Advance (c);
			if (!c.done) coroutines.Add (c);
			return c;
		}

		static void Advance (Coroutine c)
		{
			c.frame = FrameCount;
			c.waitUntil = -1;
			c.waitFixed = false;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek ();
				try
				{
					if (!top.MoveNext ())
					{
						c.stack.Pop ();
						continue;
					}
				}
				catch (Exception e)
				{
					Debug.LogException (e);
					break;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c.stack.Push ((IEnumerator)y);
					continue;
				}
				// Only WaitForSeconds and WaitForFixedUpdate wait longer; null or any other value,
				// a yielded Coroutine included, waits one frame here, whereas Unity waits for that
				// coroutine to finish.
				if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForFixedUpdate) c.waitFixed = true;
				return;
			}
			c.done = true;
		}

		static void ResumeCoroutines (bool fixedStep)
		{
			foreach (Coroutine c in coroutines.ToArray ())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (c.frame >= FrameCount || c.waitFixed != fixedStep || Time.time + Eps < c.waitUntil) continue;
				Advance (c);
			}
			coroutines.RemoveAll (c => c.done);
		}
		#endregion

		#region Serializer and Instantiate
		static bool Serialized (FieldInfo f)
		{
			// Only public instance fields count; Unity also serializes private fields marked
			// [SerializeField] and skips public ones marked [NonSerialized].
			return f.IsPublic && !f.IsStatic && !f.IsInitOnly;
		}

		static bool IsSerializableClass (Type t)
		{
			return t.IsClass && !t.IsAbstract && t != typeof (string) && !typeof (Object).IsAssignableFrom (t)
				&& t.IsDefined (typeof (SerializableAttribute), false) && t.Assembly != typeof (object).Assembly;
		}

		// Unity's serializer gives null public lists, arrays, strings and serializable classes a value.
		static void InitSerialized (object o, int depth)
		{
			// Nesting past depth 4 is left as is; Unity's serializer goes down to a depth of 10.
			if (depth > 4) return;
			for (Type t = o.GetType (); t != null && t.Assembly != typeof (Engine).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (!Serialized (f)) continue;
					Type ft = f.FieldType;
					object v = f.GetValue (o);
					if (v == null)
					{
						if (ft.IsArray) v = Array.CreateInstance (ft.GetElementType (), 0);
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition () == typeof (List<>)) v = Activator.CreateInstance (ft);
						else if (ft == typeof (string)) v = "";
						else if (IsSerializableClass (ft)) v = Activator.CreateInstance (ft);
						if (v != null) f.SetValue (o, v);
					}
					if (v != null && IsSerializableClass (v.GetType ())) InitSerialized (v, depth + 1);
					else if (v is IList)
						foreach (object item in (IList)v)
							if (item != null && IsSerializableClass (item.GetType ())) InitSerialized (item, depth + 1);
				}
		}

		internal static T Clone<T> (T original, Vector3? position, Quaternion rotation) where T : Object
		{
			GameObject source = original is Component ? (original as Component)._go : original as GameObject;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			List<Component> made = new List<Component> (), outer = built;
			built = made;
			GameObject clone = CloneTree (source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields ((Component)pair.Key, (Component)pair.Value, map);
			built = outer;
			if (position.HasValue)
			{
				clone.transform.position = position.Value;
				clone.transform.rotation = rotation;
			}
			if (outer != null) outer.AddRange (made);
			else Refresh (clone, true);
			return (T)map[original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = source.transform is RectTransform ? new GameObject (source.name, typeof (RectTransform)) : new GameObject (source.name);
			go.tag = source.tag;
			go._active = source._active;
			Transform t = go.transform, st = source.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (t is RectTransform) ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
			if (parent != null)
			{
				t._parent = parent;
				parent.children.Add (t);
			}
			map[source] = go;
			map[st] = t;
			foreach (Component c in source.components.ToArray ())
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance (c.GetType (), true);
				copy._go = go;
				go.components.Add (copy);
				built.Add (copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children.ToArray ()) CloneTree (child._go, t, map);
			return go;
		}

		// Copies what Unity would: serialized fields of game scripts, the state of engine components;
		// references into the cloned tree point at the clone's own parts.
		static void CopyFields (Component from, Component to, Dictionary<object, object> map)
		{
			Behaviour b = to as Behaviour;
			if (b != null) b._enabled = ((Behaviour)from)._enabled;
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof (Engine).Assembly;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine ? !f.IsInitOnly : Serialized (f)) f.SetValue (to, Remap (f.GetValue (from), map));
			}
		}

		static object Remap (object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v is Object && map.TryGetValue (v, out mapped)) return mapped;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone ();
				for (int i = 0; i < a.Length; i++) a.SetValue (Remap (a.GetValue (i), map), i);
				return a;
			}
			if (v is IList && v.GetType ().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance (v.GetType ());
				foreach (object item in (IList)v) list.Add (Remap (item, map));
				return list;
			}
			return v;
		}
		#endregion
	}

	// Implemented by NavMeshAgent so that the loop moves it each frame.
	internal interface NavMeshAgentTick { void Tick (); }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal bool done, waitFixed;
		internal float waitUntil;
		internal int frame;
	}
}
