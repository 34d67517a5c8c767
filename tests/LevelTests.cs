/*
 * Plays whole levels through the host's text commands and checks what the game does in play: level
 * setup, per-level tutorials, sniper and assault fire, waves, level complete and fail, pause,
 * zombie and player movement, the X-ray gauge, the minimap and the in-level labels. Each test
 * inherits GameTest's reset, so the statics start as a new player's, and most tests enter a level
 * through PlayLevel, which waits fixed times for the loading and upgrade scenes. Checks are tied
 * to scene object names such as Zombie_1, Barrel and Truck, and to exact waits, so lengthening or
 * shortening a Wait can move an assertion before or after the event it expects. Host.Start between
 * levels returns to the menu but keeps the statics the earlier level left.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Reads the object's own activeSelf flag, so it stays true under an inactive parent; if Find
	/// returns null the property access throws.
	/// </summary>
	static bool Shown (string name) { return Find (name).activeSelf; }
	static ZombieBehaviour Zombie (string name) { return Get<ZombieBehaviour> (name); }

	/// <summary>
	/// Aim, press and release run as one batch with no Wait between them, so each call is a single
	/// shot at the named collider.
	/// </summary>
	static void Shoot (string target)
	{
		Do ("aim " + target, "GameManager.CheckFire true", "GameManager.CheckFire false");
	}

	/// <summary>
	/// Reads wave data through GameManager's singleton, so it only works once a level scene has
	/// loaded.
	/// </summary>
	static LevelInfo.Waves Wave (int index) { return GameManager._instance.scr_LevelInfo.m_LevelData.m_Waves[index]; }

	[Fact]
	public void StartingALevelPlacesTheGunAndItsWaves ()
	{
		StaticVariables.strUnlockedSnipers = "11000";
		StaticVariables.mi_UnlockedLevels = 15;
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level 4");
		Wait (2);
		Do ("UpgradeManager.OnBtnClick Btn_NextUpgrade");
		Wait (0.5f);
		Do ("UpgradeManager.OnBtnClick Btn_Play");
		Wait (1);
		// Level 4 loads ZombieTheme_2, so levels share scenes and are told apart by which Level_
		// root is active.
		Assert.Equal ("ZombieTheme_2", Engine.CurrentScene);
		Assert.Equal (2, StaticVariables.mi_Selected_Sniper);
		Assert.True (Shown ("Sniper_2") && !Shown ("Sniper_1"));
		Assert.Equal (Find ("LevelPos_4").transform.position, Find ("Sniper_2").transform.position);
		// Of the 15 Level_ roots only Level_4 is active; the rest stay hidden in the shared scene.
		for (int i = 1; i <= 15; i++) Assert.Equal (i == 4, Shown ("Level_" + i));
		Assert.True (Wave (0).mg_WaveObj.activeSelf && !Wave (1).mg_WaveObj.activeSelf);
		Assert.Equal ("3", Get<Text> ("Text_TtlTargets").text);
		Assert.Equal (GameManager.mg_CurrentPlayer, Zombie ("Zombie_1").mg_TaregtObj);
		// Level 4 shows the X-ray tutorial, the X-ray button and the minimap but not the sniper
		// tutorial, unlike level 1 in the next test.
		Assert.True (Shown ("XRayTutorial") && Shown ("mg_BtnXRay") && Shown ("MiniMap") && !Shown ("SniperTutorial"));
		Assert.Equal (Camera.main.transform, MapCanvasController.Instance.playerTransform);
		Do ("GameManager.Show_Objective");
		Wait (0.5f);
		// WeakPoint stays hidden for this level; level 7 in the next test shows it.
		Assert.True (Shown ("ObjectivePage") && Shown ("Objective_4") && !Shown ("WeakPoint"));
		Assert.Equal ("Mission 4: clear every wave of zombies", Get<Text> ("Text_Objective").text);
		Do ("InGameUIHandler.OnBtnClick Btn_Begin");
		Wait (0.1f);
		// Within 0.1 s of Btn_Begin the fade is up and the play area shown; 1.5 s later the fade
		// and objective page are gone and the state is GamePlay.
		Assert.True (Shown ("im_Fade") && !Shown ("Objective_4") && Shown ("PlayArea"));
		Wait (1.5f);
		Assert.False (Shown ("im_Fade") || Shown ("ObjectivePage"));
		Assert.Equal (GameManager.e_GameState.GamePlay, GameManager._instance.m_GameState);
	}

	[Fact]
	public void LevelsDifferInTutorialChopperAndWeakPoint ()
	{
		PlayLevel (1);
		Assert.True (Shown ("SniperTutorial") && !Shown ("mg_BtnXRay"));
		Do ("InGameUIHandler.OnBtnClick Btn_SniperTuto");
		Assert.False (Shown ("SniperTutorial"));
		Host.Start ();
		PlayLevel (4);
		Assert.False (Shown ("mg_BtnXRay") || Shown ("XRayTutorial"));
		Host.Start ();
		PlayLevel (2);
		Assert.True (Shown ("AssaultTutorial") && Shown ("mg_BtnReload"));
		Host.Start ();
		PlayLevel (7);
		// On level 7 the player object sits under an object named Chopper.
		Assert.Equal ("Chopper", GameManager.mg_CurrentPlayer.transform.parent.name);
		Do ("GameManager.Show_Objective");
		Wait (0.1f);
		Assert.True (Shown ("WeakPoint"));
	}

	[Fact]
	public void SniperShotsHitBodyHeadBarrelAndWalls ()
	{
		PlayLevel (1);
		GameObject barrel = Find ("Barrel");
		// The barrel shot is logged at once, but the barrel is only gone after the 0.1 s wait;
		// Assert.False uses Unity's object truth test, which is false for a destroyed object and
		// not only for null.
		Shoot ("Barrel");
		Assert.Contains ("---- Barrel Exploded", logs);
		Wait (0.1f);
		Assert.False (barrel);
		Assert.NotNull (Find ("Explosion(Clone)"));
		// Zombie_1 is never shot; it dies from the barrel explosion.
		Assert.Equal (ZombieBehaviour.e_ZombieState.Died, Zombie ("Zombie_1").m_ZombieState);
		Wait (1.2f);
		ZombieBehaviour roamer = Zombie ("Zombie_2");
		Shoot ("Zombie_2_Body");
		// One body shot halves Zombie_2 from 100 to 50 and makes it run; the health bar shown
		// while aiming at it reads 0.5 to match.
		Assert.Equal (50, roamer.mf_Healthval);
		Assert.Equal (ZombieBehaviour.e_ZombieState.Run, roamer.m_ZombieState);
		Do ("aim Zombie_2_Body");
		Assert.True (Shown ("EnemyHealth"));
		Assert.Equal (0.5f, Get<Image> ("im_EnemyHealthBar").fillAmount);
		// The 1.2 s waits cover the time after a shot while Is_ReadyShoot is false, as the
		// head-shot checks below show.
		Wait (1.2f);
		// A head shot starts the kill camera: the zombie's agent stops, the follow camera turns on
		// and the gun is not ready; 0.8 s later the camera is in CP3, and 1.5 s after that the
		// zombie is dead, the camera off and the gun ready again.
		Shoot ("Zombie_2_Head");
		Assert.False (roamer.m_Agent.enabled);
		Assert.True (CameraSmoothFollow._instance.GetComponent<Camera> ().enabled);
		Assert.False (genericShooter.myScript.Is_ReadyShoot);
		Wait (0.8f);
		Assert.Equal (CameraSmoothFollow.eCameraMode.CP3, CameraSmoothFollow._instance.m_CameraMode);
		Wait (1.5f);
		Assert.Equal (ZombieBehaviour.e_ZombieState.Died, roamer.m_ZombieState);
		Assert.Equal (1, raycastfire._instance.mi_HeadShots);
		Assert.False (CameraSmoothFollow._instance.GetComponent<Camera> ().enabled);
		Assert.True (genericShooter.myScript.Is_ReadyShoot);
		// Zombie_1 and Zombie_2 were wave 0, so the second kill logs wave 1 as activated.
		Assert.Contains ("---- Activate Next Wave :::: 1", logs);

		Wait (1);
		Shoot ("Wall");
		// A wall hit parents a BulletShot object under the wall as its first child.
		Assert.Equal ("BulletShot", Find ("Wall").transform.GetChild (0).name);
		// Slider value 1 enters zoom mode and shows the scope; moving it to 0.5 leaves zoom mode.
		Do ("slide ZoomSliderPanel 1");
		Wait (0.2f);
		Assert.True (genericShooter.myScript.Is_ZoomMode && Shown ("Scope"));
		Do ("slide ZoomSliderPanel 0.5");
		Assert.False (genericShooter.myScript.Is_ZoomMode);
		// Barrel, body, head and wall shots used 4 of the 5 rounds; the next wall shot empties the
		// magazine and the automatic reload refills 5, leaving 15 in reserve, so the reserve held
		// 20.
		Assert.Equal (1, genericShooter.myScript.currentammo);
		Wait (1.2f);
		Shoot ("Wall");
		Wait (3);
		Assert.Equal (5, genericShooter.myScript.currentammo);
		Assert.Equal (15, genericShooter.myScript.ammo);
		// With magazine and reserve both at zero, pressing Fire1 still starts the gun's audio
		// source.
		genericShooter.myScript.currentammo = 0;
		genericShooter.myScript.ammo = 0;
		Wait (0.1f);
		Do ("press Fire1");
		Assert.True (genericShooter.myScript.myAudioSource.isPlaying);
	}

	[Fact]
	public void AssaultKeepsFiringAndReloads ()
	{
		PlayLevel (2);
		GenericShooter_Assault gun = GenericShooter_Assault.myScript;
		// The assault rifle starts with a full 30-round magazine.
		Assert.Equal ("30 / 30", Get<Text> ("Text_BulletCount").text);
		Do ("aim Zombie_1_Head", "GameManager.CheckFire true", "GameManager.CheckFire false");
		Assert.Equal (ZombieBehaviour.e_ZombieState.Died, Zombie ("Zombie_1").m_ZombieState);
		Assert.Equal ("HeadShot", Get<Text> ("Text_ShotName").text);
		Wait (0.2f);
		ZombieBehaviour roamer = Zombie ("Zombie_2");
		// Fire is held down while 25 aim commands run, so the shots fired depend on how time
		// passes per command; hence ranges, 3 to 5 rounds and Zombie_2 at 20 to 60 health, rather
		// than exact values.
		Do ("GameManager.CheckFire true");
		for (int i = 0; i < 25; i++) Do ("aim Zombie_2_Body");
		Assert.InRange (gun.currentammo, 25, 27);
		Assert.Equal (gun.currentammo + " / 30", Get<Text> ("Text_BulletCount").text);
		Assert.InRange (roamer.mf_Healthval, 20, 60);
		for (int i = 0; i < 25; i++) Do ("aim Zombie_2_Body");
		Do ("GameManager.CheckFire false");
		Assert.Equal (ZombieBehaviour.e_ZombieState.Died, roamer.m_ZombieState);
		// Several rounds hit Zombie_2 yet mi_BodyShots is 1, so the counter does not count every
		// hit.
		Assert.Equal (1, RayCastFire_Assault.myScript.mi_BodyShots);
		Assert.Equal ("BodyShot", Get<Text> ("Text_ShotName").text);
		// Zooming hides the screen pointer and narrows the field of view below 55.
		Do ("GenericShooter_Assault.SetZoom true");
		Wait (0.5f);
		Assert.False (Shown ("PointerOnScreen"));
		Assert.True (Camera.main.fieldOfView < 55);
		int left = gun.currentammo;
		// The first reload fills the magazine from the reserve; the second finds it full and
		// changes nothing. The reserve ends at 90 + left, so it held 120; with left 26 it drops to
		// 116, and after emptying the magazine, to 86.
		Do ("InGameUIHandler.OnBtnClick Btn_AssaultReload", "InGameUIHandler.OnBtnClick Btn_AssaultReload");
		Assert.Equal ("30 / 30", Get<Text> ("Text_BulletCount").text);
		Assert.Equal (90 + left, gun.ammo);
		Wait (2);
		gun.currentammo = 0;
		Wait (0.1f);
		Assert.Equal (30, gun.currentammo);
		Assert.Equal (60 + left, gun.ammo);
	}

	[Fact]
	public void ClearingTheWavesCompletesTheLevel ()
	{
		// Enters level 1 by hand, leaving mi_UnlockedLevels at its starting value, which
		// completing level 1 raises to 2.
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level 1");
		Wait (2);
		Do ("UpgradeManager.OnBtnClick Btn_Play");
		Wait (1.5f);
		Shoot ("Zombie_1_Head");
		Wait (3);
		Assert.Equal ("1", Get<Text> ("Text_CurrentTargets").text);
		Shoot ("Zombie_2_Head");
		Wait (3);
		// The second kill clears wave 0 and activates wave 1, whose zombie targets the Civilian.
		Assert.True (Wave (1).mg_WaveObj.activeSelf);
		Assert.Equal (Find ("Civilian"), Zombie ("Zombie_3").mg_TaregtObj);
		Shoot ("Zombie_3_Head");
		Wait (3);
		Assert.Equal ("3", Get<Text> ("Text_CurrentTargets").text);
		// The state turns to LC right after the third kill, but the results page only shows after
		// 5 more seconds.
		Assert.Equal (GameManager.e_GameState.LC, GameManager._instance.m_GameState);
		Wait (5);
		Assert.True (Shown ("LevelComplete") && !Shown ("PlayArea"));
		Assert.Equal (2, StaticVariables.mi_UnlockedLevels);
		// Coins start from zero, so the total equals this level's reward of 1600; Btn_DbleReward
		// doubles both the total and the shown reward and then hides itself.
		Assert.Equal (1600, StaticVariables.mi_TotalCoins);
		Assert.Equal ("3", Get<Text> ("Text_Headshots").text);
		Assert.Equal ("1600", Get<Text> ("Text_LevelRewards").text);
		Do ("InGameUIHandler.OnBtnClick Btn_DbleReward");
		Wait (1.5f);
		Assert.Equal (3200, StaticVariables.mi_TotalCoins);
		Assert.Equal ("3200", Get<Text> ("Text_LevelRewards").text);
		Assert.False (Shown ("Btn_DbleReward"));
		// Btn_NextLevel returns to the menu with level selection open rather than loading the next
		// level.
		Do ("InGameUIHandler.OnBtnClick Btn_NextLevel");
		Wait (1);
		Assert.Equal ("0_Menu", Engine.CurrentScene);
		Assert.True (Shown ("LevelSelection"));
	}

	[Fact]
	public void ZombieHitsFailTheLevel ()
	{
		PlayLevel (2);
		// The playercontroller is on the first child of the current player object.
		playercontroller player = GameManager.mg_CurrentPlayer.transform.GetChild (0).GetComponent<playercontroller> ();
		// Waits up to 30 s for the first zombie hit; one hit takes 20 of 100 health, shown as a
		// 0.8 bar fill.
		WaitUntil (() => player.mf_PlayerHealth < 100);
		Assert.Equal (ZombieBehaviour.e_ZombieState.Attack, Zombie ("Zombie_1").m_ZombieState);
		Assert.Equal (80, player.mf_PlayerHealth);
		Assert.True (Camera.main.GetComponent<BleedBehavior> ().enabled);
		Assert.Equal (0.8f, Get<Image> ("im_PlayerHealth").fillAmount, 4);
		// The bleed effect turns off within 1.1 s of the hit.
		Wait (1.1f);
		Assert.False (Camera.main.GetComponent<BleedBehavior> ().enabled);
		Wait (5);
		Assert.Equal (0, player.mf_PlayerHealth);
		Wait (5);
		Assert.True (Shown ("LevelFail") && !Shown ("PlayArea"));
		// A failed level pays 50 coins, the whole total for a new player.
		Assert.Equal ("50", Get<Text> ("Text_LFRewards").text);
		Assert.Equal (50, StaticVariables.mi_TotalCoins);
		Do ("InGameUIHandler.OnBtnClick Btn_LFRetry");
		Wait (1);
		Assert.Equal ("Upgrade", Engine.CurrentScene);
	}

	[Fact]
	public void PauseFreezesAndRetryFails ()
	{
		PlayLevel (1);
		Do ("InGameUIHandler.OnBtnClick Btn_Pause");
		Vector3 at = Find ("Zombie_1").transform.position;
		Wait (2);
		// The 2 s wait runs frames, yet with timeScale 0 Zombie_1 stays exactly where it was.
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (at, Find ("Zombie_1").transform.position);
		Assert.True (Shown ("PausePanel"));
		Do ("InGameUIHandler.OnBtnClick Btn_Resume");
		Wait (1);
		Assert.NotEqual (at, Find ("Zombie_1").transform.position);
		Assert.False (Shown ("PausePanel"));
		// Retrying from the pause panel counts as a level fail and puts timeScale back to 1.
		Do ("InGameUIHandler.OnBtnClick Btn_Pause", "InGameUIHandler.OnBtnClick Btn_PauseRetry");
		Wait (1);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Shown ("LevelFail"));
		Assert.Equal (GameManager.e_GameState.LF, GameManager._instance.m_GameState);
		Do ("InGameUIHandler.OnBtnClick Btn_Menu");
		Wait (1);
		Assert.Equal ("0_Menu", Engine.CurrentScene);
		// Leaving a failed level for the menu shows the main page, not level selection.
		Assert.True (Shown ("MainPage") && !Shown ("LevelSelection"));
	}

	[Fact]
	public void AProtectedCivilianAtZeroFailsTheLevel ()
	{
		PlayLevel (2);
		// Ten calls bring the truck to zero, the same 10 per hit seen from a zombie attack in
		// ZombiesChaseRoamAndDie.
		for (int i = 0; i < 10; i++) Do ("Truck:HealthChecker.DecreaseHealth");
		Assert.Equal (0, Get<HealthChecker> ("Truck").mf_Healthval);
		Assert.Contains ("---- U Failed to Protect", logs);
		Wait (4.5f);
		Assert.True (Shown ("LevelFail"));
	}

	[Fact]
	public void ZombiesChaseRoamAndDie ()
	{
		PlayLevel (2);
		ZombieBehaviour chaser = Zombie ("Zombie_1"), roamer = Zombie ("Zombie_2");
		Vector3 chaseStart = chaser.transform.position, roamStart = roamer.transform.position;
		Wait (3);
		// Zombie_1 moves more than 3 units toward lower z in 3 s and stops to attack at z 3.9 to
		// 4.05.
		Assert.True (chaser.transform.position.z < chaseStart.z - 3);
		Assert.NotEqual (roamStart, roamer.transform.position);
		WaitUntil (() => chaser.m_ZombieState == ZombieBehaviour.e_ZombieState.Attack);
		Assert.InRange (chaser.transform.position.z, 3.9f, 4.05f);
		Do ("aim Zombie_1_Head", "GameManager.CheckFire true", "GameManager.CheckFire false");
		Wait (0.3f);
		Do ("aim Zombie_2_Head", "GameManager.CheckFire true", "GameManager.CheckFire false");
		// After the head shot, Zombie_1's body rigidbody is no longer kinematic, its map marker is
		// off and it is removed from wave 0's list.
		Assert.False (Find ("Zombie_1_Body").GetComponent<Rigidbody> ().isKinematic);
		Assert.False (chaser.GetComponent<MapMarker> ().enabled);
		Assert.DoesNotContain (chaser, Wave (0).mlist_Zombies);
		ZombieBehaviour civilianAttacker = Zombie ("Zombie_3");
		Assert.Equal (Find ("Truck"), civilianAttacker.mg_TaregtObj);
		WaitUntil (() => civilianAttacker.m_ZombieState == ZombieBehaviour.e_ZombieState.Attack);
		// Zombie_3 stops about 6 units from the truck; one attack in 1.6 s takes it from 100 to
		// 90.
		Assert.InRange (Vector3.Distance (civilianAttacker.transform.position, Find ("Truck").transform.position), 5.9f, 6.05f);
		Wait (1.6f);
		Assert.Equal (90, Get<HealthChecker> ("Truck").mf_Healthval);
		Wait (5);
		// The dead zombie is destroyed within the following 5 seconds.
		Assert.False (chaser);
	}

	[Fact]
	public void PlayerMovesByCameraYawJumpsAndAutoWalks ()
	{
		PlayLevel (2);
		Transform controller = GameManager.mg_CurrentPlayer.transform.GetChild (0);
		playercontroller player = controller.GetComponent<playercontroller> ();
		Do ("aim Wall");
		// Aiming at Wall first fixes the camera yaw that movement follows.
		Vector3 start = controller.position, look = Camera.main.transform.forward;
		Do ("axis Vertical 1");
		Wait (1);
		Do ("axis Vertical 0");
		Vector3 moved = controller.position - start;
		// One second of forward input moves 3.5 to 4.2 units along the camera's forward vector
		// flattened onto the ground.
		Assert.InRange (moved.magnitude, 3.5f, 4.2f);
		Assert.Equal (new Vector3 (look.x, 0, look.z).normalized, moved.normalized);
		Assert.StartsWith ("Step_", player.myAudioSource.clip.name);
		Do ("press Jump");
		Assert.True (controller.position.y > 0);
		Do ("release Jump");
		Wait (1);
		Assert.Equal (0, controller.position.y);

		// Killing both wave-0 zombies starts the auto walk: partway after 1 s, and at PlayerPos
		// with the walk flag off 2 s later.
		Do ("aim Zombie_1_Head", "GameManager.CheckFire true", "GameManager.CheckFire false");
		Wait (0.3f);
		Do ("aim Zombie_2_Head", "GameManager.CheckFire true", "GameManager.CheckFire false");
		Wait (1);
		Assert.True (player.mb_AutoMove);
		Assert.InRange (GameManager.mg_CurrentPlayer.transform.position.z, 1, 7);
		Wait (2);
		Assert.False (player.mb_AutoMove);
		Assert.Equal (Find ("PlayerPos").transform.position, GameManager.mg_CurrentPlayer.transform.position);
	}

	[Fact]
	public void XRayRunsOnAGaugeOverHalf ()
	{
		// The test sets the unlock string and selected sniper to 2 before PlayLevel (4), as the
		// first test reaches by the upgrade screen.
		StaticVariables.strUnlockedSnipers = "11000";
		StaticVariables.mi_Selected_Sniper = 2;
		PlayLevel (4);
		Image gauge = Get<Image> ("im_XRayFill");
		CameraFilterPack_Colors_Adjust_ColorRGB filter = Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB> ();
		Do ("InGameUIHandler.OnBtnClick Btn_XRay");
		Assert.True (GameManager._instance.mb_XRayOn && filter.enabled);
		Assert.False (Shown ("XRayTutorial"));
		Wait (8);
		// From a full gauge, 8 s of X-ray leaves about 0.6, so it drains about 0.05 a second.
		Assert.InRange (gauge.fillAmount, 0.58f, 0.62f);
		Do ("InGameUIHandler.OnBtnClick Btn_XRay");
		Assert.False (GameManager._instance.mb_XRayOn || filter.enabled);
		float left = gauge.fillAmount;
		Wait (1);
		// With X-ray off, the gauge holds still instead of refilling while it is above half.
		Assert.Equal (left, gauge.fillAmount);
		Do ("InGameUIHandler.OnBtnClick Btn_XRay");
		Wait (20.1f);
		Assert.False (GameManager._instance.mb_XRayOn || filter.enabled);
		Wait (4);
		Assert.InRange (gauge.fillAmount, 0.35f, 0.45f);
		// At about 0.4 the button does not turn X-ray on; 6.5 s more of refill brings the gauge to
		// exactly 1, so filling stops at full.
		Do ("InGameUIHandler.OnBtnClick Btn_XRay");
		Assert.False (GameManager._instance.mb_XRayOn);
		Wait (6.5f);
		Assert.Equal (1, gauge.fillAmount);
	}

	[Fact]
	public void MinimapTurnsTheArrowAndPlacesMarkers ()
	{
		PlayLevel (1);
		Do ("aim Wall");
		Wait (0.1f);
		// The arrow's z rotation is 360 minus the camera's yaw, within one degree.
		Assert.Equal (360 - Camera.main.transform.eulerAngles.y, Find ("MapArrow").transform.rotation.eulerAngles.z, 1);
		RectTransform marker = (RectTransform)Find ("Marker_Zombie_1").transform;
		Vector3 offset = Find ("Zombie_1").transform.position - Camera.main.transform.position;
		// Markers sit at twice the world x and z offset from the camera.
		Assert.Equal (offset.x * 2, marker.anchoredPosition.x, 1);
		Assert.Equal (offset.z * 2, marker.anchoredPosition.y, 1);
		Find ("Zombie_2").transform.position = Camera.main.transform.position + new Vector3 (300, 0, 0);
		Wait (0.02f);
		// An offset of 300 would give 600, but the marker stops at 100.
		Assert.Equal (100, Find ("Marker_Zombie_2").GetComponent<RectTransform> ().anchoredPosition.x, 1);
		Shoot ("Zombie_1_Head");
		Wait (2);
		Assert.False (marker.gameObject.activeSelf);
		Wait (5);
		// The dead zombie's marker hides within 2 s and is destroyed within 5 more.
		Assert.False (marker);
	}

	[Fact]
	public void LevelManagerTestModeForcesItsLevel ()
	{
		// Loads a level scene directly, skipping the menu; LevelManager's test mode then sets the
		// current level and gun type from mi_SelectedLevel.
		Engine.LoadScene ("ZombieTheme_1");
		LevelManager._instance.Is_Test = true;
		LevelManager._instance.mi_SelectedLevel = 2;
		Wait (0.1f);
		Assert.Equal (2, StaticVariables.mi_CurrentLevel);
		Assert.Equal (2, StaticVariables.mi_Guntype);
		Assert.True (Shown ("Assault_1") && Shown ("Level_2") && !Shown ("Level_1"));
	}

	[Fact]
	public void InLevelLabelsShowAndClear ()
	{
		PlayLevel (1);
		Text shot = Get<Text> ("Text_ShotName");
		Do ("InGameUIHandler.Show_ShotName HeadShot");
		Assert.Equal ("HeadShot", shot.text);
		Wait (0.5f);
		// The shot name rises above y 20 within 0.5 s; by 1.1 s it is cleared and back at the
		// origin.
		Assert.True (shot.transform.localPosition.y > 20);
		Wait (0.6f);
		Assert.Equal ("", shot.text);
		Assert.Equal (Vector3.zero, shot.transform.localPosition);
		Do ("InGameUIHandler.Show_Scratch");
		Assert.StartsWith ("Scratch_", Get<Image> ("im_Scratch").sprite.name);
		Wait (1);
		Assert.Equal (1, Get<Image> ("im_Scratch").fillAmount);
		Do ("InGameUIHandler.DisplayName Hunter");
		Assert.Equal ("Hunter", Get<Text> ("Text_DisplayName").text);
		Assert.True (Shown ("SniperTutorial"));
		// Pressing fire hides the sniper tutorial.
		Do ("GameManager.CheckFire true");
		Assert.False (Shown ("SniperTutorial"));
	}
}
