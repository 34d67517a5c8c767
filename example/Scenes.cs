// The scenes, built as Unity's scene files would build them: the game's real components, wired
// field by field, with blank placeholders for art, sounds and prefabs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register ()
	{
		Register ("0_Menu", Menu);
		Register ("LoadingScene", () => Wire (Obj ("Loading").AddComponent<LoadingHandler> ()));
		Register ("Upgrade", Upgrade);
		Register ("ZombieTheme_1", Level);
		Register ("ZombieTheme_2", Level);
	}

	// The host keeps the screen as the scene file builds it, before any script runs.
	static void Register (string name, Action build)
	{
		// Each build is wrapped so that Host.Opened is taken straight after the builder returns.
		// When a line switches scenes, Host.PrintChanges diffs against this snapshot rather than
		// the previous scene's screen.
		Engine.RegisterScene (name, () => { build (); Host.Opened = Host.Screen (); });
	}

	#region Helpers
	/// <summary>
	/// The object is parented with worldPositionStays false, so local positions set later stay
	/// relative to the parent. It is activated or deactivated only after parenting; active defaults
	/// to true.
	/// </summary>
	static GameObject Obj (string name, Transform parent = null, bool active = true, params Type[] types)
	{
		GameObject go = new GameObject (name, types);
		if (parent) go.transform.SetParent (parent, false);
		go.SetActive (active);
		return go;
	}
	/// <summary>
	/// RectTransform is put first among the types. Host.Screen lists only objects whose transform
	/// is a RectTransform, so anything built with UI shows up in the printed screen changes and
	/// anything built with Obj does not.
	/// </summary>
	static GameObject UI (string name, Transform parent, bool active = true, params Type[] types)
	{
		Type[] all = new Type[types.Length + 1];
		all[0] = typeof (RectTransform);
		types.CopyTo (all, 1);
		return Obj (name, parent, active, all);
	}
	/// <summary>
	/// Used for objects the scripts spawn rather than place, such as shells, bullets, impacts,
	/// blood and explosions; the object built here is handed to Engine.MakeAsset and its result
	/// returned.
	/// </summary>
	static GameObject Prefab (string name, params Type[] types) { return Engine.MakeAsset (new GameObject (name, types)); }
	/// <summary>
	/// Calls make with indexes 0 to count-1, so Many(3, ...) fills slots 0, 1 and 2. A count of 0
	/// gives an empty array.
	/// </summary>
	static T[] Many<T> (int count, Func<int, T> make)
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++) items[i] = make (i);
		return items;
	}
	static T Named<T> (string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

	// Gives every unassigned inspector reference of a script a fresh placeholder: a UI object under
	// the script's object for GameObjects and components, a blank asset for art and sound.
	public static T Wire<T> (T script) where T : Component
	{
		// Only public instance fields are visited, so private serialized fields are never filled.
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			// Skips types outside the engine assembly (game scripts stay null, except
			// PageAnimHandler), fields marked HideInInspector, and fields already holding a live
			// object. Because assigned fields are skipped, every builder sets its own fields first
			// and calls Wire last.
			if (!typeof (UnityEngine.Object).IsAssignableFrom (t) || (t.Assembly != typeof (GameObject).Assembly && t != typeof (PageAnimHandler))
				|| f.IsDefined (typeof (HideInInspector)) || (UnityEngine.Object)f.GetValue (script)) continue;
			object value;
			// GameObject, Transform and Component fields each get their own new UI child named
			// after the field, with the component added to that child. Any other engine asset
			// type, such as a sprite, clip or material, is created through its constructor,
			// non-public ones included.
			if (t == typeof (GameObject)) value = UI (f.Name, script.transform);
			else if (typeof (Transform).IsAssignableFrom (t)) value = UI (f.Name, script.transform).transform;
			else if (typeof (Component).IsAssignableFrom (t)) value = UI (f.Name, script.transform).AddComponent (t);
			else value = Activator.CreateInstance (t, true);
			// Only assets are renamed here; components and GameObjects already carry the field's
			// name through their child object.
			if (value is UnityEngine.Object && !(value is Component || value is GameObject)) ((UnityEngine.Object)value).name = f.Name;
			f.SetValue (script, value);
		}
		return script;
	}
	#endregion

	#region 0_Menu
	/// <summary>
	/// The menu scene also holds Sound_Manager and AdManager on plain objects, so neither appears
	/// in the screen diff.
	/// </summary>
	static void Menu ()
	{
		Sound_Manager sound = Obj ("Sound_Manager").AddComponent<Sound_Manager> ();
		// Every public AudioSource field of Sound_Manager gets a child source with a two-second
		// clip named after the field.
		foreach (FieldInfo f in typeof (Sound_Manager).GetFields ())
			if (f.FieldType == typeof (AudioSource))
			{
				AudioSource source = Obj (f.Name, sound.transform).AddComponent<AudioSource> ();
				source.clip = new AudioClip { name = f.Name, length = 2 };
				// Only the menu, background and upgrade music loop; every other source plays once.
				source.loop = f.Name == "Sound_Menu" || f.Name == "Sound_PlayBG" || f.Name == "Sound_Upgrade";
				f.SetValue (sound, source);
			}
		Obj ("AdManager").AddComponent<AdManager> ();

		// The canvas root is itself a UI object, so every page under it is tracked on screen.
		Transform canvas = UI ("Canvas", null).transform;
		MenuHandler menu = UI ("MenuHandler", canvas).AddComponent<MenuHandler> ();
		// Index 0 is MainPage, 1 SettingsPage and 2 StorePage; all start hidden and carry
		// PageAnimHandler.
		menu.mg_UIObjs = Many (3, i => UI (new[] { "MainPage", "SettingsPage", "StorePage" }[i], canvas, false, typeof (PageAnimHandler)));
		menu.mg_LvlSel = UI ("LevelSelection", canvas, false);
		menu.mg_Store = UI ("Store", canvas, false, typeof (CanvasGroup));
		menu.mg_Packs = UI ("Packs", canvas, false, typeof (CanvasGroup));
		menu.mg_BtnStore = UI ("Btn_Store", canvas, true, typeof (Image));
		menu.mg_BtnPacks = UI ("Btn_Packs", canvas, true, typeof (Image));
		menu.mg_UALPopup = UI ("UnlockAllPopup", canvas, false);
		menu.mg_BtnUAlvls = Many (2, i => UI ("Btn_UALevels_" + (i + 1), canvas));

		LevelSelectionHandler select = Obj ("LevelSelectionHandler").AddComponent<LevelSelectionHandler> ();
		select._content = UI ("Content", menu.mg_LvlSel.transform).transform;
		GameObject mission = UI ("MissionPanel", menu.mg_LvlSel.transform, true, typeof (Image), typeof (CanvasGroup));
		Text[] missionTexts = Many (4, i => UI (new[] { "Text_LevelNum", "Text_ReqFireRate", "Text_Difficulty", "Text_Rewards" }[i], mission.transform, true, typeof (Text)).GetComponent<Text> ());
		// Fifteen level buttons, each with children in the order Details, Face (LevelImage,
		// LevelNum, Lock), Status, StatusIcon.
		for (int i = 0; i < 15; i++)
		{
			Transform button = UI ("Level_" + (i + 1), select._content, true, typeof (Image)).transform;
			LevelDetails details = UI ("Details", button, true, typeof (Animator)).AddComponent<LevelDetails> ();
			GameObject face = UI ("Face", button);
			UI ("LevelImage", face.transform, true, typeof (Image));
			UI ("LevelNum", face.transform, true, typeof (Text));
			UI ("Lock", face.transform, true, typeof (Image));
			UI ("Status", button, true, typeof (Text));
			UI ("StatusIcon", button, true, typeof (Image));
			// Each Details animator starts disabled and is collected in menu.animators.
			details.GetComponent<Animator> ().enabled = false;
			menu.animators.Add (details.GetComponent<Animator> ());
			details.mi_LevelNum = i + 1;
			// All fifteen buttons share one mission panel and its four texts.
			details.mg_MissionPanel = mission;
			details.Text_LevelNum = missionTexts[0];
			details.Text_ReqFireRate = missionTexts[1];
			details.Text_Difficulty = missionTexts[2];
			details.Text_Rewards = missionTexts[3];
			// Values grow per level: level 1 (i = 0) needs fire rate 40 and rewards 10, level 15
			// (i = 14) needs 96 and rewards 80. Levels 1 to 5 are Basic, 6 to 10 Medium and 11 to
			// 15 Hard.
			details.mi_FireRate = 40 + 4 * i;
			details.mi_Rewards = 10 + 5 * i;
			details.ms_Difficulty = i < 5 ? "Basic" : i < 10 ? "Medium" : "Hard";
			details.clr_Sniper = new Color (0.2f, 0.4f, 1);
			details.clr_Assault = new Color (1, 0.4f, 0.2f);
			Wire (details);
		}
		// Locked and unlocked sprite lists run in parallel: index i belongs to level i + 1.
		select.mlist_sprL = new List<Sprite> (Many (15, i => Named<Sprite> ("Locked_" + (i + 1))));
		select.mlist_sprUL = new List<Sprite> (Many (15, i => Named<Sprite> ("Unlocked_" + (i + 1))));
		select.spr_LvlStatsus = Many (2, i => Named<Sprite> ("Status_" + i));
		select.mg_RecentUnlock = UI ("RecentUnlock", menu.mg_LvlSel.transform);
		select.scrollBar = UI ("ScrollBar", menu.mg_LvlSel.transform, true, typeof (Scrollbar)).GetComponent<Scrollbar> ();
		Wire (select);
		Wire (menu);

		Obj ("Earth").AddComponent<RotateObject> ().RoteationSpeed = 20;
		UI ("Rotater", canvas).AddComponent<Rotater_Obj> ().RotationSpeed = 30;
		MenuDino dino = Obj ("Dino").AddComponent<MenuDino> ();
		dino.mt_Pos = Obj ("DinoPoint").transform;
		dino.mt_Pos.position = new Vector3 (10, 0, 0);
		dino._mat = new Material (null);
		dino._tex = Many (3, i => Named<Texture> ("DinoSkin_" + i));
		Obj ("Quality").AddComponent<QualitySettingsInGame> ();
		// Tagged MainCamera, so Camera.main, which the host's aim command uses, finds this camera
		// in the menu. Because the camera is enabled, Host.UnityCalls invokes the filter's
		// OnRenderImage every frame.
		GameObject camera = Obj ("MenuCamera", null, true, typeof (Camera));
		camera.tag = "MainCamera";
		// The shader name is added to Engine.Shaders before the filter component is attached.
		Engine.Shaders.Add ("CameraFilterPack/AAA_Super_Computer");
		camera.AddComponent<CameraFilterPack_AAA_SuperComputer> ();
	}
	#endregion

	#region Upgrade
	static void Upgrade ()
	{
		Transform canvas = UI ("Canvas", null).transform;
		UpgradeManager up = UI ("UpgradeManager", canvas).AddComponent<UpgradeManager> ();
		// All gun arrays are parallel with five entries, where index i is gun i + 1. For example,
		// sniper index 2 is Viper, with accuracy 80, fire rate 50, reload 3, magazine 3 and cost
		// 3000.
		up.mg_SniperGuns = Many (5, i => Obj ("SniperModel_" + (i + 1)));
		up.mg_AssaultGuns = Many (5, i => Obj ("AssaultModel_" + (i + 1)));
		up.ms_SniperGunNames = new[] { "Hunter", "Ranger", "Viper", "Falcon", "Reaper" };
		up.mf_SniperAccuracy = new[] { 60f, 70, 80, 90, 100 };
		up.mf_SniperFireRate = new[] { 30f, 40, 50, 60, 70 };
		up.mf_SniperReloadTime = new[] { 4f, 3.5f, 3, 2.5f, 2 };
		up.mf_SniperMagazine = new[] { 1f, 2, 3, 4, 5 };
		up.ms_Assault_GunNames = new[] { "Striker", "Raptor", "Storm", "Thunder", "Titan" };
		up.mf_AssaultAccuracy = new[] { 50f, 60, 70, 80, 90 };
		up.mf_AssaultFireRate = new[] { 60f, 70, 80, 90, 100 };
		up.mf_AssaultReloadTime = new[] { 3f, 2.5f, 2, 1.5f, 1 };
		up.mf_AssaultMagazine = new[] { 1f, 2, 3, 4, 5 };
		// The first two guns of each type cost 0.
		up.mi_SniperCost = new[] { 0, 0, 3000, 5000, 8000 };
		up.mi_AssaultCost = new[] { 0, 0, 2500, 4500, 7000 };
		// Five upgrade pages, all hidden at build time.
		up.mg_UIObjs = Many (5, i => UI (new[] { "Upgrade_Page", "Upgrade_Assault", "Upgrade_Store", "Upgrade_WarningMessage", "Upgrade_Appreciation_Popup" }[i], canvas, false, typeof (PageAnimHandler)));
		up.mg_BtnUnlockAllUpgrades = Many (2, i => UI ("Btn_UnlockAllUpgrades_" + i, canvas));
		up.mg_WarnPanel = UI ("WarnPanel", canvas, false);
		up.mg_ApprObj = UI ("AppreciationPanel", canvas, false);
		up.mg_Store = UI ("Store", canvas, false, typeof (CanvasGroup));
		up.mg_Packs = UI ("Packs", canvas, false, typeof (CanvasGroup));
		up.mg_BtnStore = UI ("Btn_Store", canvas, true, typeof (Image));
		up.mg_BtnPacks = UI ("Btn_Packs", canvas, true, typeof (Image));
		Wire (up);
	}
	#endregion

	#region ZombieTheme
	static void Level ()
	{
		Transform canvas = UI ("Canvas", null).transform;
		InGameUIHandler ui = UI ("InGameUIHandler", canvas).AddComponent<InGameUIHandler> ();
		ui.mg_Objective = UI ("ObjectivePage", canvas, false).AddComponent<PageAnimHandler> ();
		ui.mg_PlayArea = UI ("PlayArea", canvas, false).AddComponent<PageAnimHandler> ();
		ui.mg_LC = UI ("LevelComplete", canvas, false).AddComponent<PageAnimHandler> ();
		ui.mg_LF = UI ("LevelFail", canvas, false).AddComponent<PageAnimHandler> ();
		ui.mg_Revive = UI ("Revive", canvas, false).AddComponent<PageAnimHandler> ();
		ui.mg_Pause = UI ("PausePanel", canvas, false);
		// The zoom slider lives under PlayArea, and both start hidden. The host's slide command
		// needs it active in hierarchy, so PlayArea and the panel must both be shown first.
		ui.mg_Slider = UI ("ZoomSliderPanel", ui.mg_PlayArea.transform, false, typeof (Slider));
		ui.mg_BtnZoom = UI ("Btn_Zoom", ui.mg_PlayArea.transform, false);
		ui.mg_BtnDbleReward = UI ("Btn_DbleReward", ui.mg_LC.transform);
		ui.mg_Tuto = Many (2, i => UI (i == 0 ? "SniperTutorial" : "AssaultTutorial", canvas, false));
		ui.mg_XRayTuto = UI ("XRayTutorial", canvas, false);
		ui.mg_WKPt = UI ("WeakPoint", ui.mg_Objective.transform, false);
		ui.mg_ObjPanel = UI ("MissionObjective", canvas, false);
		// The enemy health bar sits inside an EnemyHealth panel that starts hidden.
		ui.im_EnemyHealthBar = UI ("im_EnemyHealthBar", UI ("EnemyHealth", canvas, false).transform, true, typeof (Image)).GetComponent<Image> ();
		// One objective message per level, for the same fifteen levels LevelManager holds.
		ui.ms_LvlObjmsgs = Many (15, i => "Mission " + (i + 1) + ": clear every wave of zombies");
		ui.spr_scratches = Many (3, i => Named<Sprite> ("Scratch_" + i));
		Wire (ui);

		// A 300-second countdown, shown in minutes and seconds and allowed to run from the start.
		TimerHandler timer = UI ("Timer", ui.mg_PlayArea.transform).AddComponent<TimerHandler> ();
		timer.TimeInSec = 300;
		timer.TimerCanRun = true;
		timer.m_TimeType = TimerHandler.e_TimeType.Decrement;
		timer.m_TimeFormat = TimerHandler.e_TimeFormat.MM_SS;
		Wire (timer);
		ZoomSlider zoom = Obj ("ZoomSlider").AddComponent<ZoomSlider> ();
		// ZoomSlider drives the same Slider component that InGameUIHandler shows as mg_Slider.
		zoom.MySlider = ui.mg_Slider.GetComponent<Slider> ();
		// Wire returns the script, so the Image it just created for im_Fade can be hidden in the
		// same statement.
		Wire (UI ("Fade", canvas).AddComponent<FadeInOut> ()).im_Fade.gameObject.SetActive (false);
		// The bullet camera starts off. CameraSmoothFollow switches its Camera on and off through
		// SetCameraMovementStatus, and Host.UnityCalls skips it while disabled.
		Camera bulletCamera = Obj ("BulletCamera", null, true, typeof (Camera)).GetComponent<Camera> ();
		bulletCamera.enabled = false;
		bulletCamera.gameObject.AddComponent<CameraSmoothFollow> ();
		Obj ("AssaultMovement").AddComponent<AssaultMovement> ();

		GameObject miniMap = UI ("MiniMap", canvas, false);
		MapCanvasController map = miniMap.AddComponent<MapCanvasController> ();
		map.innerMap = UI ("InnerMap", miniMap.transform).AddComponent<InnerMap> ();
		((RectTransform)map.innerMap.transform).sizeDelta = new Vector2 (200, 200);
		map.markerGroup = UI ("MarkerGroup", miniMap.transform).AddComponent<MarkerGroup> ();
		map.mapArrow = UI ("MapArrow", miniMap.transform).AddComponent<MapArrow> ();

		LevelManager levels = Obj ("LevelManager").AddComponent<LevelManager> ();
		// Fifteen level roots, numbered from 1, each with 300 as its level time.
		levels.mg_Levels = Many (15, i => Stage (i + 1));
		levels.mi_LevelTimes = Many (15, i => 300);

		GameManager game = Obj ("GameManager").AddComponent<GameManager> ();
		game.mg_SniperObj = Obj ("Snipers");
		game.mg_AssaultObj = Obj ("Assaults");
		// Each Player call returns the gun, not the player root; the roots are children of Snipers
		// or Assaults.
		game.mg_SniperGuns = Many (5, i => Player (game.mg_SniperObj.transform, "Sniper_" + (i + 1), false));
		game.mg_AssaultGuns = Many (5, i => Player (game.mg_AssaultObj.transform, "Assault_" + (i + 1), true));
		// One start position and one hidden objective object per level; objectives sit under
		// ObjectivePage.
		game.mt_LevelPos = new List<Transform> (Many (15, i => Obj ("LevelPos_" + (i + 1)).transform));
		game.mlist_LevelObjectives = new List<GameObject> (Many (15, i => UI ("Objective_" + (i + 1), ui.mg_Objective.transform, false)));
		game.mg_MiniMap = miniMap;
		game.spr_Scopes = Many (5, i => Named<Sprite> ("Scope_" + (i + 1)));
		// GameManager only ever shows the X-ray button, so the scene starts it hidden.
		Wire (game).mg_BtnXRay.SetActive (false);
	}

	// A player: the root (child of Snipers or Assaults), its controller at child 0 with the main
	// camera, the weapon root and the gun; returns the gun.
	static GameObject Player (Transform group, string name, bool assault)
	{
		// Player roots start inactive, so none of the ten players runs until something activates
		// one.
		Transform root = Obj (name, group, false).transform;
		playercontroller controller = Obj ("Controller", root, true, typeof (CharacterController), typeof (AudioSource)).AddComponent<playercontroller> ();
		controller.myAudioSource = controller.GetComponent<AudioSource> ();
		controller.footSounds = Many (2, i => new AudioClip { name = "Step_" + i, length = 0.3f });
		// Every player camera is tagged MainCamera. Its bleed and colour effects start disabled,
		// so Host.UnityCalls skips their OnRenderImage until they are enabled.
		GameObject camera = Obj ("MainCamera", controller.transform, true, typeof (Camera), typeof (BleedBehavior), typeof (CameraFilterPack_Colors_Adjust_ColorRGB));
		camera.tag = "MainCamera";
		// Eye height of 1.6 above the controller.
		camera.transform.localPosition = new Vector3 (0, 1.6f, 0);
		camera.GetComponent<BleedBehavior> ().enabled = false;
		camera.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB> ().enabled = false;
		controller.mycamera = camera.transform;
		controller.weaponRoot = Obj ("WeaponRoot", camera.transform, true, typeof (Animator)).transform;

		GameObject gun = Obj ("Gun", controller.weaponRoot, true, typeof (Animator), typeof (weaponSway));
		gun.GetComponent<weaponSway> ().myCamera = camera.transform;
		// RayFirer must be the gun's first child and Muzzle its second, because the muzzle is
		// looked up with GetChild(1). Adding another child before Muzzle would hand the shooter
		// the wrong transform.
		GameObject rayFirer = Obj ("RayFirer", gun.transform);
		Obj ("Flash", Obj ("Muzzle", gun.transform).transform, true, typeof (ParticleSystem));
		// Each player gets its own shell prefab with a Rigidbody, an AudioSource and two short
		// shell sounds.
		GameObject shell = Prefab ("Shell", typeof (Rigidbody), typeof (AudioSource));
		shell.AddComponent<shell> ().myAudioSource = shell.GetComponent<AudioSource> ();
		shell.GetComponent<shell> ().shellsounds = Many (2, i => new AudioClip { name = "ShellSound_" + i, length = 0.2f });
		GameObject[] meshes = { Obj ("GunMesh", gun.transform, true, typeof (MeshRenderer)) };
		GameObject hands = Obj ("Hands", gun.transform, true, typeof (SkinnedMeshRenderer));
		Camera weaponCamera = Obj ("WeaponCamera", gun.transform, true, typeof (Camera)).GetComponent<Camera> ();
		// Two sources on the gun: the first becomes myAudioSource, the second fireAudioSource.
		AudioSource[] sources = { gun.AddComponent<AudioSource> (), gun.AddComponent<AudioSource> () };
		GameObject impact = Prefab ("BulletImpact"), blood = Prefab ("Blood");
		// The two guns' scripts share these inspector fields.
		dynamic shooter = assault ? gun.AddComponent<GenericShooter_Assault> () : (Component)gun.AddComponent<genericShooter> ();
		// The fields are resolved at run time through dynamic, so a name missing on either shooter
		// type fails only when that line runs.
		shooter.player = controller.transform;
		shooter.weaponRoot = controller.weaponRoot;
		shooter.rayfirer = rayFirer.transform;
		shooter.muzzle = gun.transform.GetChild (1);
		shooter.shell = shell;
		shooter.myAudioSource = sources[0];
		shooter.fireAudioSource = sources[1];
		shooter.weaponcamera = weaponCamera;
		shooter.GunMesh = meshes;
		shooter.Hands = hands;
		shooter.Is_ReadyShoot = true;
		shooter.inaccuracy = 0.005f;
		// The assault gun waits 0.15 s between shots with a 30-round magazine and 120 in reserve.
		// The sniper waits 1 s with 5 rounds and 20 in reserve.
		shooter.DelayForShoot = assault ? 0.15f : 1;
		shooter.ammoToReload = shooter.currentammo = assault ? 30 : 5;
		shooter.ammo = assault ? 120 : 20;
		// Only the sniper gets animation clips, two bullet-camera points (the second 2 units to
		// the side) and the Bullet prefab with BulletControl.
		if (!assault)
		{
			Animation animation = gun.AddComponent<Animation> ();
			shooter.fireAnim = new AnimationClip { name = "Fire", length = 0.6f };
			shooter.reloadAnim = new AnimationClip { name = "Reload", length = 2 };
			shooter.readyAnim = new AnimationClip { name = "Ready", length = 0.5f };
			foreach (AnimationClip clip in new[] { shooter.fireAnim, shooter.reloadAnim, shooter.readyAnim }) animation.AddClip (clip, clip.name);
			shooter.BulletPosition = Obj ("BulletPosition", gun.transform).transform;
			shooter.CameraPosition = Many (2, i => Obj ("BulletCameraPoint_" + i, gun.transform).transform);
			shooter.CameraPosition[1].localPosition = new Vector3 (2, 0, 0);
			GameObject bullet = Prefab ("Bullet");
			bullet.AddComponent<BulletControl> ();
			shooter.Bullet = bullet;
		}
		// The cast makes this an ordinary call with Component as the type, not a dynamic one.
		Wire ((Component)shooter);
		// The ray script sits on RayFirer and gets one impact prefab and one blood prefab per
		// player.
		dynamic fire = assault ? rayFirer.AddComponent<RayCastFire_Assault> () : (Component)rayFirer.AddComponent<raycastfire> ();
		fire.impactnormal = impact;
		fire.BloodPart = blood;
		Wire ((Component)fire);
		return gun;
	}

	// Level n: two waves. Wave 0 has a zombie that goes for the player, a roaming one, a barrel and
	// a wall; wave 1 a zombie that goes for a civilian (a Truck on even levels).
	static GameObject Stage (int n)
	{
		// Level roots start inactive.
		LevelInfo info = Obj ("Level_" + n, null, false).AddComponent<LevelInfo> ();
		// X-ray mode is on only for levels 4, 6, 9, 12 and 14.
		info.m_LevelData = new LevelInfo.LevelData { mb_XRayMode = n == 4 || n == 6 || n == 9 || n == 12 || n == 14 };
		info.m_LevelData.m_Waves = Many (2, w => new LevelInfo.Waves ());
		for (int w = 0; w < 2; w++)
		{
			LevelInfo.Waves wave = info.m_LevelData.m_Waves[w];
			// Each wave has an inactive root with a Zombies child, and zombies are placed under
			// that child.
			wave.mg_WaveObj = Obj ("Wave_" + w, info.transform, false);
			wave.mg_ZombieObj = Obj ("Zombies", wave.mg_WaveObj.transform);
		}
		Transform first = info.m_LevelData.m_Waves[0].mg_WaveObj.transform;
		Zombie (info.m_LevelData.m_Waves[0], "Zombie_1", new Vector3 (0, 0, 30), ZombieBehaviour.e_ZombieBehaviour.AttacktoPlayer);
		Zombie (info.m_LevelData.m_Waves[0], "Zombie_2", new Vector3 (12, 0, 35), ZombieBehaviour.e_ZombieBehaviour.Roam);
		// The barrel is in the same wave as both zombies. With radius 6, Zombie_1 at (0, 0, 30) is
		// about 3.6 units from the barrel at (3, 0.5, 28) and falls inside. Zombie_2 at (12, 0,
		// 35) is about 11.4 units away and falls outside.
		GameObject barrel = Obj ("Barrel", first, true, typeof (SphereCollider));
		barrel.tag = "Barrel";
		barrel.transform.localPosition = new Vector3 (3, 0.5f, 28);
		barrel.AddComponent<BarrelManager> ().mg_Explosion = Prefab ("Explosion");
		barrel.GetComponent<BarrelManager> ().mf_Radius = 6;
		// An untagged sphere with radius 4.
		GameObject wall = Obj ("Wall", first, true, typeof (SphereCollider));
		wall.transform.localPosition = new Vector3 (-20, 2, 40);
		wall.GetComponent<SphereCollider> ().radius = 4;

		LevelInfo.Waves second = info.m_LevelData.m_Waves[1];
		// Even levels get a Truck, which is marked not human; odd levels get a Civilian.
		bool truck = n % 2 == 0;
		HealthChecker civilian = Obj (truck ? "Truck" : "Civilian", second.mg_WaveObj.transform, true, typeof (Animator)).AddComponent<HealthChecker> ();
		civilian.transform.localPosition = new Vector3 (-10, 0, 20);
		civilian.mf_Healthval = 100;
		civilian._isHuman = !truck;
		civilian.im_HealthBar = UI ("CivilianHealth", civilian.transform, true, typeof (Image)).GetComponent<Image> ();
		second.mg_Civilian = civilian.gameObject;
		// Only wave 1 has a player position. AssaultMovement walks the assault player there when
		// the wave number changes, while wave 0 leaves it standing.
		second.mt_PlayerPos = Obj ("PlayerPos", second.mg_WaveObj.transform).transform;
		second.mt_PlayerPos.localPosition = new Vector3 (0, 0, 8);
		Zombie (second, "Zombie_3", new Vector3 (-10, 0, 30), ZombieBehaviour.e_ZombieBehaviour.AttacktoCivilians);
		// Only level 7 is chopper based.
		if (n == 7)
		{
			info.mb_ChopperBased = true;
			info.mg_Chopper = Obj ("Chopper", info.transform);
		}
		return info.gameObject;
	}

	static void Zombie (LevelInfo.Waves wave, string name, Vector3 position, ZombieBehaviour.e_ZombieBehaviour behaviour)
	{
		// Each zombie carries Animator, NavMeshAgent and MapMarker components, and its head and
		// body colliders are children tagged so hits can tell them apart.
		GameObject go = Obj (name, wave.mg_ZombieObj.transform, true, typeof (Animator), typeof (NavMeshAgent), typeof (MapMarker));
		go.transform.localPosition = position;
		ZombieBehaviour zombie = go.AddComponent<ZombieBehaviour> ();
		zombie.m_ZombieBehaviour = behaviour;
		// Zombies start walking. Host's attack timer only counts while the state is Attack, so no
		// damage lands before that.
		zombie.m_ZombieState = ZombieBehaviour.e_ZombieState.Walk;
		zombie.mf_Healthval = 100;
		zombie.mf_WalkSpeed = 1.5f;
		zombie.mf_RunSpeed = 3;
		zombie.BloodPart = Prefab ("BloodSplat");
		GameObject head = Obj (name + "_Head", go.transform, true, typeof (SphereCollider));
		head.tag = "Zombie_Head";
		head.transform.localPosition = new Vector3 (0, 1.7f, 0);
		// The head is a 0.25 sphere at height 1.7, and the body a 0.45 sphere at height 1.
		head.GetComponent<SphereCollider> ().radius = 0.25f;
		GameObject body = Obj (name + "_Body", go.transform, true, typeof (SphereCollider), typeof (Rigidbody));
		body.tag = "Zombie_Body";
		body.transform.localPosition = new Vector3 (0, 1, 0);
		body.GetComponent<SphereCollider> ().radius = 0.45f;
		body.GetComponent<Rigidbody> ().isKinematic = true;
		// The body's Rigidbody is the only entry in _rigid, which BulletControl pushes on a head
		// shot.
		zombie._rigid = new[] { body.GetComponent<Rigidbody> () };
	}
	#endregion
}
