// Shared start for the tests: a fresh game at "0_Menu" through the host's own scenes and commands.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly List<string> logs = new List<string> ();
	readonly List<string> errors = new List<string> ();
	// The game's state as a new player starts it.
	static readonly Dictionary<FieldInfo, object> start = new Dictionary<FieldInfo, object> ();

	static GameTest ()
	{
		foreach (FieldInfo f in typeof (StaticVariables).GetFields ())
			start[f] = f.FieldType == typeof (List<int>) ? new List<int> ((List<int>)f.GetValue (null)) : f.GetValue (null);
	}

	protected GameTest ()
	{
		foreach (FieldInfo f in typeof (StaticVariables).GetFields ())
			f.SetValue (null, f.FieldType == typeof (List<int>) ? new List<int> ((List<int>)start[f]) : start[f]);
		AdManager.StorePaid = false;
		UnityEngine.Random.InitState (7);
		Application.logMessageReceived += Log;
		Host.Start ();
	}

	void Log (string text, string stack, LogType type)
	{
		logs.Add (text);
		if (type == LogType.Error || type == LogType.Exception) errors.Add (text);
	}

	public void Dispose ()
	{
		Application.logMessageReceived -= Log;
		Assert.Empty (errors);
	}

	protected static void Do (params string[] lines)
	{
		foreach (string line in lines) Assert.True (Host.Do (line), line);
	}

	protected static void Wait (float seconds) { Engine.Run (seconds); }

	protected static void WaitUntil (Func<bool> condition, float most = 30)
	{
		for (float t = 0; !condition () && t < most; t += Engine.FrameTime) Engine.Step ();
		Assert.True (condition ());
	}

	protected static GameObject Find (string name) { return Host.Find (name); }

	protected static T Get<T> (string name) { return Find (name).GetComponent<T> (); }

	// From the menu through level select and the upgrade screen into the level, with every level
	// unlocked as a saved game would have them.
	protected static void PlayLevel (int level)
	{
		StaticVariables.mi_UnlockedLevels = StaticVariables.mi_TotalLevels;
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level " + level);
		Wait (1);
		Do ("UpgradeManager.OnBtnClick Btn_Play");
		Wait (1.5f);
	}
}
