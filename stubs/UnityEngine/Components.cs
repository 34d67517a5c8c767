// Stand-in for the Unity engine (not Unity's code): the engine's components and services, with the
// least behaviour the game's code needs. No pixels, no physics simulation, no animation curves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum KeyCode { None = 0, F = 102 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string> ();
		static HashSet<string> down = new HashSet<string> (), pressed = new HashSet<string> ();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		internal static void Set (string name, bool on)
		{
			if (on && held.Add (name)) pressed.Add (name);
			if (!on) held.Remove (name);
		}
		internal static void NewFrame ()
		{
			down = pressed;
			pressed = new HashSet<string> ();
		}
		internal static void Clear ()
		{
			held.Clear ();
			down.Clear ();
			pressed.Clear ();
			axes.Clear ();
		}
		public static bool GetKey (KeyCode key) { return held.Contains (key.ToString ()); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key.ToString ()); }
		public static bool GetButton (string buttonName) { return held.Contains (buttonName); }
		public static bool GetButtonDown (string buttonName) { return down.Contains (buttonName); }
		/// <summary>
		/// An axis or button never set reads as 0 or false here; Unity throws an ArgumentException
		/// for a name not set up in the Input Manager.
		/// </summary>
		public static float GetAxisRaw (string axisName) { float v; return axes.TryGetValue (axisName, out v) ? v : 0; }
	}

	public static class Debug
	{
		static void Write (object message, LogType type)
		{
			string text = message == null ? "Null" : message.ToString ();
			Console.WriteLine (type == LogType.Log ? text : type + ": " + text);
			Application.Raise (text, type);
		}
		public static void Log (object message) { Write (message, LogType.Log); }
		public static void LogError (object message) { Write (message, LogType.Error); }
		public static void LogException (Exception exception) { Write (exception, LogType.Exception); }
		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public delegate void LogCallback (string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		/// <summary>
		/// Always true here; Unity gives false in edit mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		internal static void Raise (string text, LogType type) { if (logMessageReceived != null) logMessageReceived (text, "", type); }
	}

	// The host sets these as a device would report them.
	public static class SystemInfo
	{
		public static int graphicsMemorySize { get; set; } = 1024;
		public static bool supportsImageEffects { get; set; } = true;
	}

	public static class QualitySettings
	{
		static int level = 5;
		public static void SetQualityLevel (int index) { level = index; }
		public static int GetQualityLevel () { return level; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> prefs = new Dictionary<string, string> ();
		public static string GetString (string key, string defaultValue) { string v; return prefs.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetString (string key, string value) { prefs[key] = value; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}

	// A source plays its clip for the clip's length (scaled time); no sound is made.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		float start, end = -1, oneShotEnd = -1;

		public float time
		{
			get { return end > Time.time ? Time.time - start : 0; }
			set { start = Time.time - value; if (end > Time.time) end = start + Length; }
		}
		/// <summary>
		/// Pitch is ignored, so a clip lasts its length at any pitch; Unity plays it faster or
		/// slower.
		/// </summary>
		float Length { get { return clip ? clip.length : 0; } }
		public bool isPlaying { get { return loop && end >= 0 || end > Time.time || oneShotEnd > Time.time; } }
		public void Play ()
		{
			start = Time.time;
			end = start + Length;
		}
		public void Stop () { end = oneShotEnd = -1; }
		public void PlayOneShot (AudioClip oneShot) { if (oneShot) oneShotEnd = Time.time + oneShot.length; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
	}

	// Keeps its parameters; no state machine.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();
		public void SetBool (string name, bool value) { parameters[name] = value; }
		public void SetFloat (string name, float value) { parameters[name] = value; }
		/// <summary>
		/// The damped overload sets the value at once; Unity moves toward it over dampTime.
		/// </summary>
		public void SetFloat (string name, float value, float dampTime, float deltaTime) { parameters[name] = value; }
		public void SetInteger (string name, int value) { parameters[name] = value; }
		public int GetInteger (string name) { object v; return parameters.TryGetValue (name, out v) ? (int)v : 0; }
		/// <summary>
		/// A trigger stays set here because nothing consumes it; Unity resets a trigger when a
		/// transition uses it.
		/// </summary>
		public void SetTrigger (string name) { parameters[name] = true; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1, time;
		internal bool playing;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	// A clip plays for its length divided by its speed, then stops and rewinds.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		public void AddClip (AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue (name, out s) ? s : null; } }
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
		public bool Play (string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState s in states.Values)
				if (s != state) Rewind (s);
			state.playing = true;
			return true;
		}
		public void Stop () { foreach (AnimationState s in states.Values) Rewind (s); }
		static void Rewind (AnimationState s)
		{
			s.playing = false;
			s.time = 0;
		}
		internal void Tick ()
		{
			foreach (AnimationState s in states.Values)
				if (s.playing && (s.time += Time.deltaTime * s.speed) >= s.length) Rewind (s);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Unity's base Collider has no radius; here every collider, CharacterController included,
		/// counts as a sphere of this radius.
		/// </summary>
		public float radius = 0.5f;
		public Vector3 center;
	}
	public class SphereCollider : Collider { }

	// Moves by what it is told; the ground is the height it first stood at.
	public class CharacterController : Collider
	{
		float? ground;
		public bool isGrounded { get; private set; } = true;
		public Vector3 velocity { get; private set; }
		public void Move (Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			if (ground == null) ground = from.y;
			isGrounded = to.y <= ground.Value;
			if (isGrounded) to.y = ground.Value;
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1;
		public Vector3 velocity;
		/// <summary>
		/// The force changes velocity at once by force / mass, like an impulse; Unity's default
		/// ForceMode.Force adds force * fixedDeltaTime / mass per call.
		/// </summary>
		public void AddForce (Vector3 force) { if (!isKinematic) velocity += force / mass; }
		public void AddRelativeForce (float x, float y, float z) { AddForce (transform.rotation * new Vector3 (x, y, z)); }
		/// <summary>
		/// Does nothing; Unity adds spin about the body's local axes.
		/// </summary>
		public void AddRelativeTorque (float x, float y, float z) { }
	}

	public class Collision { }

	// Rays meet each active collider as a sphere; a ray that starts inside one passes through it.
	public static class Physics
	{
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			float best = maxDistance;
			bool hit = false;
			foreach (Collider c in Engine.Live<Collider> ())
			{
				if (!c.enabled) continue;
				Vector3 s = c.transform.lossyScale, centre = c.transform.TransformPoint (c.center), oc = centre - ray.origin;
				float r = c.radius * Math.Max (Math.Abs (s.x), Math.Max (Math.Abs (s.y), Math.Abs (s.z)));
				float along = Vector3.Dot (oc, ray.direction), d2 = oc.sqrMagnitude - along * along;
				if (oc.sqrMagnitude <= r * r || d2 > r * r) continue;
				float t = along - (float)Math.Sqrt (r * r - d2);
				if (t < 0 || t > best) continue;
				best = t;
				hit = true;
				hitInfo.point = ray.origin + ray.direction * t;
				hitInfo.normal = (hitInfo.point - centre).normalized;
				hitInfo.distance = t;
				hitInfo.collider = c;
			}
			return hit;
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, maxDistance);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live<Camera> ()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
	}

	public class Shader : Object
	{
		public static Shader Find (string name) { return Engine.Shaders.Contains (name) ? new Shader { name = name } : null; }
	}

	public class Texture : Object { }
	public class RenderTexture : Texture
	{
		public int width, height;
		public RenderTexture (int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public Texture mainTexture;
		public Material (Shader shader) { }
		public void SetFloat (string name, float value) { values[name] = value; }
		public void SetColor (string name, Color value) { values[name] = value; }
		public void SetVector (string name, Vector4 value) { values[name] = value; }
		public float GetFloat (string name) { object v; return values.TryGetValue (name, out v) ? (float)v : 0; }
	}

	public static class Graphics
	{
		/// <summary>
		/// Copies no pixels; Unity renders source into dest.
		/// </summary>
		public static void Blit (Texture source, RenderTexture dest) { Engine.LastBlit = null; }
		public static void Blit (Texture source, RenderTexture dest, Material mat) { Engine.LastBlit = mat; }
	}

	public class Sprite : Object { }
	public class Renderer : Component { public bool enabled = true; }
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Emits nothing; Unity spawns count particles.
		/// </summary>
		public void Emit (int count) { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}
}
