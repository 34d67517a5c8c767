// The start: a console host doing Unity's part. It builds the scenes, runs the frame loop and turns
// typed lines into what a player does; after each line it prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	// One attack clip of a zombie; its animation event hits at the end of each cycle.
	public const float AttackCycle = 1.5f;
	static readonly Dictionary<ZombieBehaviour, float> attacks = new Dictionary<ZombieBehaviour, float> ();
	static readonly RenderTexture screen = new RenderTexture (1280, 720, 24);
	// Called only by the store's paid answer (AdManager.BuyItem); no button sends them.
	static readonly string[] storeOnly = { "LevelSelectionHandler.UnlockAllLvls", "UpgradeManager.UnlockAllUpgrades" };
	// The screen of the newest scene as it was built.
	public static Dictionary<GameObject, string> Opened;

	public static void Start ()
	{
		Engine.Reset ();
		attacks.Clear ();
		Scenes.Register ();
		Engine.FrameEnd += UnityCalls;
		Engine.LoadScene ("0_Menu");
	}

	// What Unity itself calls and no script does: the attack clip's event and OnRenderImage.
	static void UnityCalls ()
	{
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			ZombieBehaviour zombie = go.GetComponent<ZombieBehaviour> ();
			if (zombie && zombie.enabled)
			{
				float t;
				attacks.TryGetValue (zombie, out t);
				attacks[zombie] = t = zombie.m_ZombieState == ZombieBehaviour.e_ZombieState.Attack && zombie.m_Animator.enabled ? t + Time.deltaTime : 0;
				if (t >= AttackCycle)
				{
					attacks[zombie] = 0;
					zombie.ApplyDamagetoOthers ();
				}
			}
			Camera camera = go.GetComponent<Camera> ();
			if (camera && camera.enabled)
				foreach (MonoBehaviour effect in go.GetComponents<MonoBehaviour> ())
				{
					MethodInfo render = effect.GetType ().GetMethod ("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (render == null || !effect.enabled) continue;
					try { render.Invoke (effect, new object[] { screen, screen }); }
					catch (TargetInvocationException e) { Debug.LogException (e.InnerException); }
				}
		}
	}

	public static GameObject Find (string name)
	{
		GameObject[] all = Engine.Objects.Where (go => go.name == name).ToArray ();
		return all.FirstOrDefault (go => go.activeInHierarchy) ?? all.FirstOrDefault ();
	}

	// Runs one typed line; false for a line it does not know.
	public static bool Do (string line)
	{
		string[] words = line.Trim ().Split (new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1].Trim () : null;
		switch (words[0])
		{
		case "wait":
			Engine.Run (float.Parse (arg, CultureInfo.InvariantCulture));
			return true;
		case "press":
		case "release":
			Engine.SetInput (arg, words[0] == "press");
			break;
		case "axis":
			string[] axis = arg.Split (' ');
			Engine.SetAxis (axis[0], float.Parse (axis[1], CultureInfo.InvariantCulture));
			break;
		case "slide":
			// A finger drags a shown slider, within its range.
			string[] slide = arg.Split (' ');
			GameObject handle = Find (slide[0]);
			Slider slider = handle ? handle.GetComponent<Slider> () : null;
			if (!slider || !handle.activeInHierarchy) return false;
			slider.value = Mathf.Clamp01 (float.Parse (slide[1], CultureInfo.InvariantCulture));
			break;
		case "aim":
			GameObject target = Find (arg);
			if (!target || !Camera.main) return false;
			Camera.main.transform.LookAt (target.transform);
			break;
		case "add":
			Type script = typeof (GameManager).Assembly.GetType (arg);
			if (script == null || !typeof (MonoBehaviour).IsAssignableFrom (script)) return false;
			new GameObject (arg).AddComponent (script);
			break;
		default:
			if (!Event (words[0], arg)) return false;
			break;
		}
		Engine.Step ();
		return true;
	}

	// A UI event: [Object:]Type.Method [argument], as a button's OnClick sends it.
	static bool Event (string call, string arg)
	{
		string objectName = call.Contains (':') ? call.Substring (0, call.IndexOf (':')) : null;
		string[] parts = call.Substring (call.IndexOf (':') + 1).Split ('.');
		Type type = parts.Length == 2 ? typeof (GameManager).Assembly.GetType (parts[0]) : null;
		if (type == null || Array.IndexOf (storeOnly, parts[0] + "." + parts[1]) >= 0) return false;
		Component target = Engine.Objects.Where (go => objectName == null || go.name == objectName || go.transform.parent && go.transform.parent.name == objectName)
			.OrderBy (go => go.activeInHierarchy ? 0 : 1).Select (go => go.GetComponent (type)).FirstOrDefault (c => c);
		MethodInfo method = type.GetMethods ().FirstOrDefault (m => m.Name == parts[1] && m.GetParameters ().Length == (arg == null ? 0 : 1));
		if (!target || method == null) return false;
		object[] args = arg == null ? null : new[] { Parse (arg, method.GetParameters ()[0].ParameterType) };
		try { method.Invoke (target, args); }
		catch (TargetInvocationException e) { Debug.LogException (e.InnerException); }
		return true;
	}

	static object Parse (string text, Type type)
	{
		if (type == typeof (string)) return text;
		if (type.IsEnum) return Enum.Parse (type, text);
		return Convert.ChangeType (text, type, CultureInfo.InvariantCulture);
	}

	// What the screen shows: each UI object's own active state and text.
	public static Dictionary<GameObject, string> Screen ()
	{
		Dictionary<GameObject, string> shown = new Dictionary<GameObject, string> ();
		foreach (GameObject go in Engine.Objects)
			if (go.transform is RectTransform)
			{
				Text text = go.GetComponent<Text> ();
				shown[go] = (go.activeSelf ? "shown" : "hidden") + (text ? "\n" + text.text : "");
			}
		return shown;
	}

	public static void PrintChanges (Dictionary<GameObject, string> before, string scene)
	{
		// A new scene: what its scripts changed since it was built.
		if (Engine.CurrentScene != scene)
		{
			Console.WriteLine ("== scene " + Engine.CurrentScene + " ==");
			before = Opened;
		}
		foreach (KeyValuePair<GameObject, string> now in Screen ())
		{
			string was;
			if (!before.TryGetValue (now.Key, out was)) continue;
			string[] a = was.Split ('\n'), b = now.Value.Split ('\n');
			if (a[0] != b[0]) Console.WriteLine ("[" + b[0] + "] " + now.Key.name);
			if (b.Length > 1 && a[1] != b[1]) Console.WriteLine ("[text] " + now.Key.name + ": " + b[1]);
		}
	}
}

public static class Program
{
	public static void Main ()
	{
		Console.WriteLine ("Zombie shooter host. Lines: Type.Method [arg] | Object:Type.Method [arg] | press/release KEY | axis NAME VALUE | slide SLIDER VALUE | aim OBJECT | add SCRIPT | wait SECONDS | quit");
		Host.Start ();
		Console.WriteLine ("== scene " + Engine.CurrentScene + " ==");
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit")
		{
			if (line.TrimStart ().StartsWith ("#")) continue;
			Dictionary<GameObject, string> before = Host.Screen ();
			string scene = Engine.CurrentScene;
			bool known;
			try { known = Host.Do (line); }
			catch (Exception e) { known = false; Console.WriteLine ("? " + e.Message); }
			if (!known) Console.WriteLine ("? unknown command or name: " + line);
			Host.PrintChanges (before, scene);
		}
	}
}
