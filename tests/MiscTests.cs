/*
 * Checks the game's smaller parts: the sound manager and each scene's music, the timer's formats
 * and stop, the camera filter's statics and blits, quality chosen from graphics memory, menu
 * decorations, weapon sway and shells, the minimap bob cycle, and the test scripts that only log.
 * Tests that change engine settings outside StaticVariables put them back themselves, since
 * GameTest's reset does not cover them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiscTests : GameTest
{
	[Fact]
	public void SoundManagerStopsAllAndEachSceneStartsItsMusic ()
	{
		Wait (0.1f);
		Sound_Manager sound = Sound_Manager._instance;
		Assert.True (sound.Sound_Menu.isPlaying);
		Do ("Sound_Manager.Stop_AllSounds");
		// Stop_AllSounds stops every one of the manager's 12 sources; loading a scene then starts
		// that scene's music.
		Assert.Equal (12, sound.mlist_Sounds.Count);
		Assert.DoesNotContain (sound.mlist_Sounds, s => s.isPlaying);
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level 1");
		Wait (1);
		Assert.True (sound.Sound_Upgrade.isPlaying);
		Do ("UpgradeManager.OnBtnClick Btn_Play");
		Wait (1);
		Assert.True (sound.Sound_PlayBG.isPlaying && !sound.Sound_Upgrade.isPlaying);
	}

	[Fact]
	public void TimerCountsInEachFormatAndStops ()
	{
		PlayLevel (1);
		TimerHandler timer = TimerHandler._instance;
		Text text = Get<Text> ("Text_Timer");
		float before = timer.TimeInSec;
		Wait (1);
		// The timer counts down one per second.
		Assert.Equal (before - 1, timer.TimeInSec, 1);
		// The display rounds 65.3 up to 66 s, shown as 01:06 or, for SS, 06; Auto at 65.3 shows
		// minutes, but at 30.3 it shows 31 with fractions and no minutes.
		timer.TimeInSec = 65.3f;
		foreach ((TimerHandler.e_TimeFormat format, string shown) in new[] {
			(TimerHandler.e_TimeFormat.MM_SS, "^01:06$"), (TimerHandler.e_TimeFormat.SS, "^06$"), (TimerHandler.e_TimeFormat.SS_MS, "^06:[0-9]+s$"),
			(TimerHandler.e_TimeFormat.MM_SS_MS, "^01:06:[0-9]+s$"), (TimerHandler.e_TimeFormat.Auto, "^01:06:[0-9]+s$") })
		{
			timer.m_TimeFormat = format;
			Wait (0.02f);
			Assert.Matches (shown, text.text);
		}
		timer.TimeInSec = 30.3f;
		Wait (0.02f);
		Assert.Matches ("^31:[0-9]+s$", text.text);
		timer.TimeInSec = 0.03f;
		Wait (0.1f);
		// Once the time runs out the timer stops, and switching to Increment does not restart it
		// until TimerCanRun is set again.
		Assert.False (timer.TimerCanRun);
		string last = text.text;
		timer.m_TimeType = TimerHandler.e_TimeType.Increment;
		Wait (0.1f);
		Assert.Equal (last, text.text);
		timer.TimeInSec = 10;
		timer.TimerCanRun = true;
		Wait (1);
		Assert.Equal (11, timer.TimeInSec, 1);
	}

	[Fact]
	public void SuperComputerFilterFollowsItsStaticsAndBlits ()
	{
		Wait (0.1f);
		CameraFilterPack_AAA_SuperComputer filter = Find ("MenuCamera").GetComponent<CameraFilterPack_AAA_SuperComputer> ();
		// The filter copies the static ChangeRadius into Radius and the shader's _Radius, and
		// _TimeX grows between frames; with no shader no blit happens.
		Assert.Equal (0.77f, CameraFilterPack_AAA_SuperComputer.ChangeRadius);
		Assert.Equal (0.77f, Engine.LastBlit.GetFloat ("_Radius"));
		float time = Engine.LastBlit.GetFloat ("_TimeX");
		CameraFilterPack_AAA_SuperComputer.ChangeRadius = 0.5f;
		Wait (0.2f);
		Assert.Equal (0.5f, filter.Radius);
		Assert.Equal (0.5f, Engine.LastBlit.GetFloat ("_Radius"));
		Assert.True (Engine.LastBlit.GetFloat ("_TimeX") > time);
		filter.SCShader = null;
		Wait (0.02f);
		Assert.Null (Engine.LastBlit);
	}

	[Fact]
	public void QualityFollowsGraphicsMemory ()
	{
		// Pairs of memory size and expected quality level; the host restarts for each so quality
		// is chosen again.
		foreach (int[] memoryAndLevel in new[] { new[] { 512, 0 }, new[] { 1024, 3 }, new[] { 2048, 5 } })
		{
			SystemInfo.graphicsMemorySize = memoryAndLevel[0];
			Host.Start ();
			Wait (0.02f);
			Assert.Equal (memoryAndLevel[1], QualitySettings.GetQualityLevel ());
		}
		// Puts memory back to 1024, since GameTest's reset does not cover SystemInfo.
		SystemInfo.graphicsMemorySize = 1024;
	}

	[Fact]
	public void DecorationsMove ()
	{
		Transform earth = Find ("Earth").transform, dino = Find ("Dino").transform;
		Quaternion turned = earth.rotation;
		Wait (7.5f);
		Assert.NotEqual (turned.eulerAngles, earth.rotation.eulerAngles);
		// The dino reaches x 5 by 7.5 s and returns to between 0 and 1 after 7.6 more.
		Assert.Equal (5, dino.position.x, 1);
		Assert.Contains (dino.GetComponent<MenuDino> ()._mat.mainTexture, dino.GetComponent<MenuDino> ()._tex);
		Wait (7.6f);
		Assert.InRange (dino.position.x, 0, 1);

		PlayLevel (1);
		weaponSway sway = genericShooter.myScript.GetComponent<weaponSway> ();
		Quaternion rest = sway.transform.localRotation;
		Do ("aim Wall");
		// Aiming tilts the weapon by 15 on y unzoomed and by 2.5 when zoomed.
		Assert.Equal (15, Math.Abs (sway.Ytilt));
		Assert.NotEqual (rest.eulerAngles, sway.transform.localRotation.eulerAngles);
		Do ("slide ZoomSliderPanel 1");
		Wait (0.1f);
		Do ("aim Barrel");
		Assert.Equal (2.5f, Math.Abs (sway.Ytilt));

		Do ("GameManager.CheckFire true");
		Wait (0.6f);
		GameObject shell = Find ("Shell(Clone)");
		// A shell hitting something plays its sound and is destroyed within 2 s.
		shell.SendMessage ("OnCollisionEnter", new Collision ());
		Assert.True (shell.GetComponent<AudioSource> ().isPlaying);
		Wait (2);
		Assert.False (shell);
	}

	[Fact]
	public void BobCycleRisesAndSettlesAtZero ()
	{
		UGUIMiniMap.bl_LerpControlledBob bob = new UGUIMiniMap.bl_LerpControlledBob { BobDuration = 0.2f, BobAmount = 1 };
		// RotateObject only hosts the coroutine; the bob peaks between 0.85 and 1 and ends at
		// exactly 0.
		new GameObject ("Bob").AddComponent<RotateObject> ().StartCoroutine (bob.DoBobCycle ());
		float peak = 0;
		for (int i = 0; i < 30; i++)
		{
			Engine.Step ();
			peak = Math.Max (peak, bob.Offset ());
		}
		Assert.InRange (peak, 0.85f, 1);
		Assert.Equal (0, bob.Offset ());
	}

	[Fact]
	public void ScratchScriptsLogTheirLines ()
	{
		Do ("add Test_Int", "add MyPartialClass", "MyPartialClass.Test1 4", "MyPartialClass.Test2 9");
		// Test1 with 4 logs 40, and each part of the partial class logs its own argument.
		Assert.Contains ("---- Multiplication Res :::: 40", logs);
		Assert.Contains ("---- Addition Res :::: hai hello", logs);
		Assert.Contains ("---- P1 ::::4", logs);
		Assert.Contains ("---- P2 ::::9", logs);
		foreach (string name in new[] { "mynamespaceA.firstclass", "mynamespaceB.firstclass" })
		{
			Type type = typeof (GameManager).Assembly.GetType (name);
			type.GetMethod ("oneclass").Invoke (Activator.CreateInstance (type, true), null);
		}
		Assert.Contains ("----1111111", logs);
		Assert.Contains ("----22222222222", logs);
	}
}
