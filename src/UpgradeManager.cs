/*
 * Drives the gun upgrade screen, showing one sniper or assault gun at a time based on
 * StaticVariables.mi_Guntype (1 means sniper, any other value assault), along with its stats, lock
 * state and cost. UI buttons call OnBtnClick with a string, which moves mi_GunID, buys the gun
 * with coins, switches to the store pages or loads the next scene. Unlock state lives in
 * StaticVariables as one character per gun, where '1' at index mi_GunID - 1 marks an owned gun,
 * and purchases rewrite that string. After each selection Display_Gun runs, then
 * Assign_GunDetails, then Check_GunAvailability, while Update re-runs Check_BtnVisibility every
 * frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
public class UpgradeManager : MonoBehaviour {

	/// <summary>
	/// Singleton reference, set in Awake and, when empty, in OnEnable, so other code can reach this
	/// screen as UpgradeManager._instance.
	/// </summary>
	public static UpgradeManager _instance;

	/// <summary>
	/// 1-based gun number: every array lookup uses mi_GunID - 1, so gun 1 reads index 0. Next and
	/// Prev keep it between 1 and the length of the current gun array.
	/// </summary>
	public int 			mi_GunID;					// To identify the ID of the gun selected
	public GameObject[] mg_SniperGuns;				// All the gun gameobjects....
	public GameObject[] mg_AssaultGuns;				// Gun Gameobjects

	// Gun Stats
	[Header ("Sniper_Details")]
	public Text 		Text_SniperGunName;			// Name of the Gun
	public Text 		Text_SniperAccuracy;						// Accuracy ( In %)
	public Text 		Text_SniperFireRate;						// Fire Rate ( In %)
	public Text 		Text_SniperReloadTime;					// Ammo Reload Time
	public Text 		Text_SniperMagazine;						// Magazine Capacity	
	public Image 		im_SniperAccuracy;						// Accuracy ( In %)
	public Image 		im_SniperFireRate;						// Fire Rate ( In %)
	public Image 		im_SniperReloadTime;					// Ammo Reload Time
	public Image 		im_SniperMagazine;						// Magazine Capacity	


	/// <summary>
	/// Parallel per-gun tables indexed by mi_GunID - 1; each must be at least as long as
	/// mg_SniperGuns, or Assign_GunDetails throws an index error for the last guns.
	/// </summary>
	public string[] 	ms_SniperGunNames;				// To assign the gun names	
	public float[]	 	mf_SniperAccuracy;				// To assign the accuracy of the guns
	public float[]	 	mf_SniperFireRate;				// To assign the fire rates of the guns
	public float[]	 	mf_SniperReloadTime;			// To assign the reload times for Guns
	public float[]		mf_SniperMagazine;				// To assign the Magazine capacity 

	public Text[]		Text_SniperNames;
	public GameObject 	mg_XRay;						// Xray Text command
	public GameObject 	mg_WarnPanel;					// Warning Panel postion
	public Text 		Text_Warnmsg;							// Warning Msg command

	//  Assault_Details
	[Header ("Assault_Details")]
	public Text 		Text_AssaultGunName;		// Name of the Gun
	public Text 		Text_AssaultAccuracy;					// Accuracy ( In %)
	public Text 		Text_AssaultFireRate;					// Fire Rate ( In %)
	public Text 		Text_AssaultReloadTime;					// Ammo Reload Time
	public Text 		Text_AssaultMagazine;					// Magazine Capacity	
	public Image 		im_AssaultAccuracy;						// Accuracy ( In %)
	public Image 		im_AssaultFireRate;						// Fire Rate ( In %)
	public Image 		im_AssaultReloadTime;					// Ammo Reload Time
	public Image 		im_AssaultMagazine;						// Magazine Capacity


	/// <summary>
	/// Same parallel layout as the sniper tables, sized against mg_AssaultGuns.
	/// </summary>
	public string[] 	ms_Assault_GunNames;			// To assign the gun names	
	public float[]	 	mf_AssaultAccuracy;				// To assign the accuracy of the guns
	public float[]	 	mf_AssaultFireRate;				// To assign the fire rates of the guns
	public float[]	 	mf_AssaultReloadTime;			// To assign the reload times for Guns
	public float[]		mf_AssaultMagazine;				// To assign the Magazine capacity 

	public Text[]		Text_AssaultNames;

	[Header ("Button Visibility")]
	public GameObject   mg_BtnPlay_S;					// On locking this, it must get visible	
	public GameObject   mg_BtnPlay_A;					// On locking this, it must get visible
	public GameObject	mg_BtnBuy_S;					// On locking this, it must get visible
	public GameObject 	mg_BtnYoutube_S;				// On locking the gun it must be visible
	public GameObject 	mg_BtnBuy_A;					// On locking this, it must get visible
	public GameObject 	mg_BtnYoutube_A;				// On locking the gun it must be visible
	public Text 		Text_SniperCost;						// To give the cost of the Sniper
	public Text 		Text_AssaultCost;						// To give the cost of the assault

	public GameObject 	mg_BtnNextS;
	public GameObject 	mg_BtnPrevS;	
	public GameObject 	mg_BtnNextA;
	public GameObject 	mg_BtnPrevA;


	/// <summary>
	/// Each entry is hidden by Check_BtnVisibility once its unlock string equals the matching
	/// reference string.
	/// </summary>
	public GameObject[] mg_BtnUnlockAllUpgrades;			// For index [0] = Snipers, [1] = Assaults;

	[Header ("Gun Cost")]
	public int[]		mi_SniperCost;					// To assign the sniper cost
	public int[]		mi_AssaultCost;					// To assign the assault cost

	[Header ("Store")]
	public GameObject 	mg_Packs;						// Posistion Packs
	public GameObject 	mg_Store;						// Position of the Store
	public GameObject  	mg_BtnPacks;					// Btn Packs
	public GameObject 	mg_BtnStore;					// Btn Store

	public Sprite 		spr_Sel;						// Sprite of the selected gun
	public Sprite 		spr_Desel;						// Sprite of the Deselected gun
	public GameObject 	mg_BtnNoads;					// Hide on clicking NOads

	[Header ("UI Obj's")]
	public GameObject[] mg_UIObjs;						// UI objs to Off/On alpha animation

/* For index 
	 [0] = Upgrade_Page | [1] = Upgrade_Assault |  [2] = Upgrade_Store 
	 [3] = Upgrade_WarningMessage [4] = Upgrade_Appreciation_Popup
 */

	public int 			mi_PageID;							// To assing the PageID

	/// <summary>
	/// Store buttons that Check_BtnVisibility hides once guns or levels are all unlocked.
	/// </summary>
	public GameObject	mg_BtnStoreUnlockUp;
	public GameObject 	mg_BtnUnlockAll;
	public GameObject 	mg_BtnStoreUnlockLvl;

	[Header ("Extra")]
	public GameObject 	mg_ApprObj;							// Appreiciation Panel Obj
	public GameObject 	mg_ApprPopup;						// Appreiciation Popup
	/// <summary>
	/// Restores the saved gun for the current type and reveals its page (0 for snipers, 1 for
	/// assaults). The model appears after one second, after Enable_UIObj's 0.25 s of waits have
	/// run.
	/// </summary>
	void Awake () {
		_instance = this;
		if (StaticVariables.mi_Guntype == 1) {								// To show the sniper menu
			mi_GunID = StaticVariables.mi_Selected_Sniper;
			StartCoroutine (Enable_UIObj (0));
		} else {
			mi_GunID = StaticVariables.mi_Selected_Assault;
			StartCoroutine (Enable_UIObj (1));
		}
		StartCoroutine (Display_Gun (1));

		Check_BtnVisibility ();
		// Sets the global listener volume from iSoundStatus, so a value of 0 mutes every
		// AudioSource in the scene.
		AudioListener.volume = StaticVariables.iSoundStatus;
		if (Sound_Manager._instance) {
			Sound_Manager._instance.Sound_Upgrade.GetComponent<AudioSource> ().Play ();
		}

	}
	void Start ()
	{
		// Tells AdManager the upgrade page is open; skipped when no AdManager instance exists.
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.Upgrade, 1);

		}
	}
	void OnEnable () {
		// Keeps an existing instance and only fills an empty reference.
		if (_instance == null) {
			_instance = this;
		}
	}

	void Disable () {
		if (_instance) {
			_instance = null;
		}
	}

	#region Update function

	/// <summary>
	/// Polls every frame. Once the NoAds preference reads "true" the no-ads button is hidden.
	/// Check_BtnVisibility re-hides any button whose unlock condition has become true, for example
	/// after a purchase handled by AdManager.
	/// </summary>
	void Update () {
		if (PlayerPrefs.GetString ("NoAds", "false") == "true") {
			mg_BtnNoads.SetActive (false);
		}
		Check_BtnVisibility ();
	}

	#endregion

	#region OnBtnClick Functions

	/// <summary>
	/// Single entry point for the UI buttons, keyed by each button's string. The click sound plays
	/// first, so cases that redirect by calling OnBtnClick again (Btn_Play, Btn_StoreM) play it a
	/// second time. Unknown strings only play the sound.
	/// </summary>
	public void OnBtnClick (string _str) {
		if (Sound_Manager._instance) {
			Sound_Manager._instance.Sound_Button.GetComponent<AudioSource> ().Play ();

		}
		switch (_str) {
		
		case "Btn_Play":                                                  // To LoadLevel, if gun is already Unlocked
			// An owned gun loads the level. A locked gun 2 goes through the Btn_Youtube path
			// instead of coins, and any other locked gun goes to the coin purchase in
			// PurchaseCheck.
			if (StaticVariables.mi_Guntype == 1) {
				char[] strSnipers = StaticVariables.strUnlockedSnipers.ToCharArray ();
				if (strSnipers [mi_GunID - 1] == '1') {
					LoadLevel ();
				} else if (mi_GunID == 2) {
					Debug.Log ("---- YOUTUBE SUBSCRIBE");
					OnBtnClick ("Btn_Youtube");
				} else {
					Debug.Log ("--- This is Locked :::: Call INAPP");
					OnBtnClick ("Btn_Buy");
				}
			} else {
				char[] strAssaults = StaticVariables.strUnlockedAssaults.ToCharArray ();
				if (strAssaults [mi_GunID - 1] == '1') {
					LoadLevel ();
				} else if (mi_GunID == 2) {
					Debug.Log ("---- YOUTUBE SUBSCRIBE");
					OnBtnClick ("Btn_Youtube");
				} else {
					Debug.Log ("--- This is Locked :::: Call INAPP");
					OnBtnClick ("Btn_Buy");
				}
			}
			break;

		case "Btn_NextUpgrade":                                         //  To Show next upgrade 
			if (StaticVariables.mi_Guntype == 1) {
				// Stops at the last gun: with 5 sniper models and mi_GunID at 5, nothing happens.
				if (mi_GunID < mg_SniperGuns.Length) {
					mi_GunID++;
					SelectGun (mi_GunID);
				}
			} else {
				if (mi_GunID < mg_AssaultGuns.Length) {
					mi_GunID++;
					SelectGun (mi_GunID);
				}
			}
			break;

		case "Btn_PrevUpgrade":                                       //  To show Prev Upgrade
			if (StaticVariables.mi_Guntype == 1) {
				// Stops at gun 1, matching the hidden Prev button there.
				if (mi_GunID > 1) {
					mi_GunID--;
					SelectGun (mi_GunID);
				}
			} else {
				if (mi_GunID > 1) {
					mi_GunID--;
					SelectGun (mi_GunID);
				}
			}
			break;

		case "Btn_Buy":                                                      // To Unlock gun 
			PurchaseCheck ();
			break;

		case "Btn_Back":                                                 // To go back to main menu;
			// Like LoadLevel, the target scene name goes into _sSceneToLoad before LoadingScene is
			// opened.
			StaticVariables.mb_ShowLevelsel = true;
			StaticVariables._sSceneToLoad = "0_Menu";
			SceneManager.LoadScene ("LoadingScene");
			
			break;

		case "Btn_Youtube":
			// OnYoutube runs one second after the AdManager call and unlocks gun 2 of the current
			// type.
			AdManager.instance.FacebookShare (0);
			Invoke ("OnYoutube", 1f);
			break;

		// Store Page
		case "Btn_StoreM":                                                 //To call Page for Store to On and off
			// Gun models are hidden before page 2 is shown, and the Store tab is then selected, so
			// the store opens on that tab.
			Disable_Upgrade ();
			StartCoroutine (Enable_UIObj (2));
			OnBtnClick ("Btn_Store");
			break;

		case "Btn_Store":                                                 // To run Store menu;
			Call_Store ();
			break;

		case "Btn_Packs":                                                 // To Show all packs
			Call_Packs ();
			break;

		case "Btn_BackStore":
			// Repeats Awake's setup: mi_GunID returns to the saved selection rather than the last
			// gun browsed, the gun page is shown, and the model is redisplayed after one second.
			if (StaticVariables.mi_Guntype == 1) {								// To show the sniper menu
				mi_GunID = StaticVariables.mi_Selected_Sniper;
				StartCoroutine (Enable_UIObj (0));
			} else {
				mi_GunID = StaticVariables.mi_Selected_Assault;
				StartCoroutine (Enable_UIObj (1));
			}
			StartCoroutine (Display_Gun (1));
			break;

		}
	}

	/// <summary>
	/// Only the gun array of the current type is hidden.
	/// </summary>
	void Disable_Upgrade () {													// To Disable The Upgrade When Need...
		if (StaticVariables.mi_Guntype == 1) {
			for (int i = 0; i < mg_SniperGuns.Length; i++) {
				mg_SniperGuns [i].SetActive (false);
			}
		} else {
			for (int i = 0; i < mg_AssaultGuns.Length; i++) {
				mg_AssaultGuns [i].SetActive (false);
			}
		}
	}

	// Store Page
	void Call_Store () {
		// Marks the Store tab as selected and fades the store in from 0 to 1 over 0.5 s. Packs
		// fade out from their current alpha over 0.15 s and are deactivated once that time has
		// passed.
		mg_BtnPacks.GetComponent<Image> ().sprite = spr_Desel;
		mg_BtnStore.GetComponent<Image> ().sprite = spr_Sel;
		mg_Store.SetActive (true);
		iTween.ValueTo (mg_Store.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", 0.5f, "easetype", iTween.EaseType.linear, 
			"OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));

		iTween.ValueTo (mg_Packs.gameObject, iTween.Hash ("from", mg_Packs.gameObject.GetComponent<CanvasGroup> ().alpha, "to", 0, "Time", 0.15f, "easetype", iTween.EaseType.linear, 
			"OnUpdate", "SpriteFadeP", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
		StartCoroutine (DisableObj (0.15f, mg_Packs));
	}
	/// <summary>
	/// iTween onupdate receiver for the store fade; mg_Store needs a CanvasGroup.
	/// </summary>
	void SpriteFade (float _val) {
		mg_Store.gameObject.GetComponent<CanvasGroup> ().alpha = _val;
	}

	/// <summary>
	/// Deactivates an object after a delay, used to turn off a page once its fade-out has had time
	/// to run.
	/// </summary>
	private IEnumerator DisableObj (float _delay, GameObject _Obj) {
		yield return new WaitForSeconds (_delay);
		_Obj.SetActive (false);
	}
	/// <summary>
	/// Mirror of Call_Store with the Packs tab selected; the store fades out over 0.15 s and is
	/// deactivated after 0.25 s.
	/// </summary>
	void Call_Packs () {
		mg_BtnPacks.GetComponent<Image> ().sprite = spr_Sel;
		mg_BtnStore.GetComponent<Image> ().sprite = spr_Desel;
		mg_Packs.SetActive (true);
		iTween.ValueTo (mg_Packs.gameObject, iTween.Hash ("from", 0, "to", 1, "Time", 0.5f, "easetype", iTween.EaseType.linear, 
			"OnUpdate", "SpriteFadeP", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
		iTween.ValueTo (mg_Store.gameObject, iTween.Hash ("from", mg_Store.gameObject.GetComponent<CanvasGroup> ().alpha, "to", 0, "Time", 0.15f, "easetype", iTween.EaseType.linear, 
			"OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", this.gameObject, "onupdatetarget", this.gameObject));
		StartCoroutine (DisableObj (0.25f, mg_Store));
	}
	/// <summary>
	/// iTween onupdate receiver for the packs fade; mg_Packs needs a CanvasGroup.
	/// </summary>
	void SpriteFadeP (float _val) {
		mg_Packs.gameObject.GetComponent<CanvasGroup> ().alpha = _val;
	}

	/// <summary>
	/// Invoked 0.5 s after a sniper is displayed. At level 3 it warns while sniper 2 (index 1) is
	/// locked, and at level 6 while sniper 3 (index 2) is locked. It only opens the panel;
	/// purchases and unlocks close it.
	/// </summary>
	void Check_Warn () {
		if (StaticVariables.mi_CurrentLevel == 3) {
			char[] strSnipers = StaticVariables.strUnlockedSnipers.ToCharArray ();
			if (strSnipers [1] != '1') {
				mg_WarnPanel.SetActive (true);
				Text_Warnmsg.text = "Gun Upgrade is recommended";
			}
		} else if (StaticVariables.mi_CurrentLevel == 6) {
			char[] strSnipers = StaticVariables.strUnlockedSnipers.ToCharArray ();
			if (strSnipers [2] != '1') {
				mg_WarnPanel.SetActive (true);
				Text_Warnmsg.text = "Gun Upgrade is recommended";
			}
		}
	}

	/// <summary>
	/// Uses a 0.15 s delay, shorter than the one second used in Awake.
	/// </summary>
	public void SelectGun (int ID) {
		mi_GunID = ID;
		StartCoroutine (Display_Gun (0.15f));
	}

	/// <summary>
	/// After the delay, every model of the current type is hidden and shrunk to zero scale. Only
	/// the selected model is then activated and spring-scaled to 1 over 0.5 s. Next shows only
	/// below the last gun and Prev only above gun 1, so gun 1 of 4 shows just Next. Stats and lock
	/// state are refreshed last.
	/// </summary>
	public IEnumerator Display_Gun (float _delay) {
		yield return new WaitForSeconds (_delay);

		// Arguements for To Display gun Model 

		//ToSniper
		if (StaticVariables.mi_Guntype == 1) {

			// To Disable all the Guns in the Gun List

			for (int i = 0; i < mg_SniperGuns.Length; i++) {
				mg_SniperGuns [i].SetActive (false);
				mg_SniperGuns [i].transform.localScale = Vector3.zero;
			}

			//Activate the Gun on Index order.	

			mg_SniperGuns [mi_GunID - 1].SetActive (true);
			iTween.ScaleTo (mg_SniperGuns [mi_GunID - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "z", 1, "time", 0.5f, "easetype", iTween.EaseType.spring));

			if (mi_GunID < mg_SniperGuns.Length) {
				mg_BtnNextS.SetActive (true);
			} else {
				mg_BtnNextS.SetActive (false);
			}
			if (mi_GunID <= 1) {
				// disable
				mg_BtnPrevS.SetActive (false);

			} else {
				// enable
				mg_BtnPrevS.SetActive (true);

			}
			Invoke ("Check_Warn", 0.5f);
		} else {
			for (int i = 0; i < mg_AssaultGuns.Length; i++) {
				mg_AssaultGuns [i].SetActive (false);
				mg_AssaultGuns [i].transform.localScale = Vector3.zero;
			}
			// Activate the Gun on Index order.
			mg_AssaultGuns [mi_GunID - 1].SetActive (true);
			iTween.ScaleTo (mg_AssaultGuns [mi_GunID - 1].gameObject, iTween.Hash ("x", 1, "y", 1, "z", 1, "time", 0.5f, "easetype", iTween.EaseType.spring));

			if (mi_GunID < mg_AssaultGuns.Length) {
				mg_BtnNextA.SetActive (true);
			} else {
				mg_BtnNextA.SetActive (false);
			}
			if (mi_GunID <= 1) {
				// disable
				mg_BtnPrevA.SetActive (false);

			} else {
				// enable
				mg_BtnPrevA.SetActive (true);

			}
		}

		// Display gun Details
		Assign_GunDetails ();

		// Check the Gun is locked
		Check_GunAvailability ();
	}

	/// <summary>
	/// Accuracy and fire rate are percentages, so 80 gives a fill of 0.8. Reload time and magazine
	/// are divided by the number of guns of that type, so reload 2.5 with 5 guns gives 0.5. Unity
	/// clamps Image.fillAmount to 0..1, so larger results show a full bar.
	/// </summary>
	void Assign_GunDetails () {
		if (StaticVariables.mi_Guntype == 1) {
			Text_SniperGunName.text = "" + ms_SniperGunNames [mi_GunID - 1];
			Text_SniperAccuracy.text = "" + mf_SniperAccuracy [mi_GunID - 1] + " %";
			Text_SniperFireRate.text = "" + mf_SniperFireRate [mi_GunID - 1] + " %";
			Text_SniperReloadTime.text = "" + mf_SniperReloadTime [mi_GunID - 1] + "s";
			Text_SniperMagazine.text = "" + mf_SniperMagazine [mi_GunID - 1];
			im_SniperAccuracy.fillAmount = (mf_SniperAccuracy [mi_GunID - 1]) / 100f;
			// Dividing a float by the integer 100 is still floating division, the same as 100f.
			im_SniperFireRate.fillAmount = (mf_SniperFireRate [mi_GunID - 1]) / 100;
			im_SniperReloadTime.fillAmount = (mf_SniperReloadTime [mi_GunID - 1]) / mg_SniperGuns.Length;
			im_SniperMagazine.fillAmount = (mf_SniperMagazine [mi_GunID - 1]) / mg_SniperGuns.Length;
		} else {
			Text_AssaultGunName.text = "" + ms_Assault_GunNames [mi_GunID - 1];
			Text_AssaultAccuracy.text = "" + mf_AssaultAccuracy [mi_GunID - 1] + " %";
			Text_AssaultFireRate.text = "" + mf_AssaultFireRate [mi_GunID - 1] + " %";
			Text_AssaultReloadTime.text = "" + mf_AssaultReloadTime [mi_GunID - 1] + "s";
			Text_AssaultMagazine.text = "" + mf_AssaultMagazine [mi_GunID - 1];
			im_AssaultAccuracy.fillAmount = (mf_AssaultAccuracy [mi_GunID - 1]) / 100f;
			im_AssaultFireRate.fillAmount = (mf_AssaultFireRate [mi_GunID - 1]) / 100;
			im_AssaultReloadTime.fillAmount = (mf_AssaultReloadTime [mi_GunID - 1]) / mg_AssaultGuns.Length;
			im_AssaultMagazine.fillAmount = (mf_AssaultMagazine [mi_GunID - 1]) / mg_AssaultGuns.Length;
		}
	}

	/// <summary>
	/// An owned gun hides both Buy and the Youtube button. A locked gun 2 shows only the Youtube
	/// button. Any other locked gun shows Buy with its coin cost; for a locked sniper 4, the cost
	/// comes from mi_SniperCost[3].
	/// </summary>
	void Check_GunAvailability () {
		if (StaticVariables.mi_Guntype == 1) {
			char[] strSnipers = StaticVariables.strUnlockedSnipers.ToCharArray ();
			if (strSnipers [mi_GunID - 1] == '1') {
				mg_BtnYoutube_S.SetActive (false);
				mg_BtnBuy_S.SetActive (false);
			} else {
				if (mi_GunID == 2) {
					mg_BtnYoutube_S.SetActive (true);
					mg_BtnBuy_S.SetActive (false);
				} else {
					mg_BtnYoutube_S.SetActive (false);
					mg_BtnBuy_S.SetActive (true);
					Text_SniperCost.text = "" + mi_SniperCost [mi_GunID - 1];
				}

			}
		} else {
			char[] strAssaults = StaticVariables.strUnlockedAssaults.ToCharArray ();
			if (strAssaults [mi_GunID - 1] == '1') {
				mg_BtnYoutube_A.SetActive (false);
				mg_BtnBuy_A.SetActive (false);
			} else {
				if (mi_GunID == 2) {
					mg_BtnYoutube_A.SetActive (true);
					mg_BtnBuy_A.SetActive (false);
				} else {
					mg_BtnYoutube_A.SetActive (false);
					mg_BtnBuy_A.SetActive (true);
					Text_AssaultCost.text = "" + mi_AssaultCost [mi_GunID - 1];
				}
			}
		}
	}

	/// <summary>
	/// Saves the current gun as the selection for its type, then maps the level to a scene: 7 gives
	/// ZombieTheme_1 and 9 gives ZombieTheme_2. A level outside 1 to 15 leaves _sSceneToLoad as it
	/// was when LoadingScene opens.
	/// </summary>
	public void LoadLevel () {
		if (StaticVariables.mi_Guntype == 1) {
			StaticVariables.mi_Selected_Sniper = mi_GunID;
		} else {
			StaticVariables.mi_Selected_Assault = mi_GunID;
		}
		switch (StaticVariables.mi_CurrentLevel) {
		case 1:
		case 3:
		case 5:
		case 7:
		case 8:
		case 10:
		case 12:
		case 14:
			StaticVariables._sSceneToLoad = "ZombieTheme_1";
			break;
		case 2:
		case 4:
		case 6:
		case 9:
		case 11:
		case 13:
		case 15:
			StaticVariables._sSceneToLoad = "ZombieTheme_2";
			break;

		}
		SceneManager.LoadScene ("LoadingScene");
	} 

	/// <summary>
	/// After 0.1 s every page tweens out and is scaled to zero. 0.15 s later only page ID is scaled
	/// back to one and tweened in, so ID must be a valid mg_UIObjs index.
	/// </summary>
	public IEnumerator Enable_UIObj (int ID) {
		yield return new WaitForSeconds (0.1f);
		for (int i = 0; i < mg_UIObjs.Length; i++) {
			mg_UIObjs [i].GetComponent<PageAnimHandler> ().Call_TweenOut ();
			mg_UIObjs [i].gameObject.transform.localScale = Vector3.zero;
		}
		yield return new WaitForSeconds (0.15f);
		mg_UIObjs [ID].gameObject.transform.localScale = Vector3.one;
		mg_UIObjs [ID].GetComponent<PageAnimHandler> ().Call_TweenIn ();
	}
	#endregion

	#region Upgrade StoreFunctions

	/// <summary>
	/// When the cost is at most the coin total, the gun is paid with coins: cost 500 with 800 coins
	/// leaves 300 and sets that gun's character to '1', rebuilding the unlock string char by char.
	/// Success plays the unlock sound, refreshes the buttons, closes the warning and shows the
	/// appreciation popup. With too few coins, AdManager.BuyItem(1) is called and nothing changes
	/// here.
	/// </summary>
	void PurchaseCheck () {if (StaticVariables.mi_Guntype == 1) {
			if (mi_SniperCost [mi_GunID - 1] <= StaticVariables.mi_TotalCoins) {
				Debug.Log ("---- Purchase  Success");
				StaticVariables.mi_TotalCoins -= mi_SniperCost [mi_GunID - 1];
				char[] strSnipers = StaticVariables.strUnlockedSnipers.ToCharArray ();
				strSnipers [mi_GunID - 1] = '1';
				StaticVariables.strUnlockedSnipers = "";
				foreach (char gunflag in strSnipers) {
					StaticVariables.strUnlockedSnipers += gunflag.ToString ();
				}
				if (Sound_Manager._instance) {
					Sound_Manager._instance.Sound_GunUnlocked.Play ();
				}
				Check_GunAvailability ();
				if (mg_WarnPanel.activeInHierarchy) {
					mg_WarnPanel.SetActive (false);
				}
				Show_Appreciation ();
			} else {
				Debug.Log ("----  Call Inapp Purchase");
				if (AdManager.instance) {
					AdManager.instance.BuyItem (1);
				}
			}
		} else {
			// Same flow for the assault list, priced from mi_AssaultCost.
			if (mi_AssaultCost [mi_GunID - 1] <= StaticVariables.mi_TotalCoins) {
				Debug.Log ("---- Purchase  Success");
				StaticVariables.mi_TotalCoins -= mi_AssaultCost [mi_GunID - 1];
				char[] strAssaults = StaticVariables.strUnlockedAssaults.ToCharArray ();
				strAssaults [mi_GunID - 1] = '1';
				StaticVariables.strUnlockedAssaults = "";
				foreach (char gunflag in strAssaults) {
					StaticVariables.strUnlockedAssaults += gunflag.ToString ();
				}
				if (Sound_Manager._instance) {
					Sound_Manager._instance.Sound_GunUnlocked.Play ();
				}
				Check_GunAvailability ();
				if (mg_WarnPanel.activeInHierarchy) {
					mg_WarnPanel.SetActive (false);
				}
				Show_Appreciation ();
			} else {
				Debug.Log ("----  Call Inapp Purchase");
				if (AdManager.instance) {
					AdManager.instance.BuyItem (1);
				}
			}
		}
		// Runs on both outcomes, so the store buttons reflect the new unlock strings at once.
		Check_BtnVisibility ();
	}

	/// <summary>
	/// Marks gun 2 (index 1) as owned for the current type, closes the warning and refreshes the
	/// buttons. Unlike PurchaseCheck it spends no coins and shows no popup.
	/// </summary>
	void OnYoutube () {
		if (StaticVariables.mi_Guntype == 1) {
			char[] strSnipers = StaticVariables.strUnlockedSnipers.ToCharArray ();
			strSnipers [1] = '1';
			StaticVariables.strUnlockedSnipers = "";
			foreach (char gunflag in strSnipers) {
				StaticVariables.strUnlockedSnipers += gunflag.ToString ();
			}
			if (mg_WarnPanel.activeInHierarchy) {
				mg_WarnPanel.SetActive (false);
			}
		} else {
			char[] strAssaults = StaticVariables.strUnlockedAssaults.ToCharArray ();
			strAssaults [1] = '1';
			StaticVariables.strUnlockedAssaults = "";
			foreach (char gunflag in strAssaults) {
				StaticVariables.strUnlockedAssaults += gunflag.ToString ();
			}
			if (mg_WarnPanel.activeInHierarchy) {
				mg_WarnPanel.SetActive (false);
			}
		}
		Check_GunAvailability ();

	}
	/// <summary>
	/// Copies both reference strings over the unlock strings, so both lists pass
	/// Check_BtnVisibility's full-unlock test, then sets AdManager.UpgradeUnlocked to 1.
	/// </summary>
	public void UnlockAllUpgrades () {
		Debug.Log ("---- Unlocked Upgrades");
		StaticVariables.strUnlockedSnipers = StaticVariables.strUnlockedSniperRef;
		StaticVariables.strUnlockedAssaults = StaticVariables.strUnlockedAssaultRef;
		Check_GunAvailability ();
		Check_BtnVisibility ();
		if (mg_WarnPanel.activeSelf) {
			mg_WarnPanel.SetActive (false);
		}
		AdManager.UpgradeUnlocked = 1;
	}
	/// <summary>
	/// Only hides buttons, never shows them, and a list counts as complete when it equals its Ref
	/// string. A complete sniper or assault list hides its unlock-all-upgrades button, and both
	/// complete hides the store's gun unlock. All levels plus both lists hides unlock-all, and all
	/// levels alone hides the level unlock. Every branch also hides the no-ads button.
	/// </summary>
	public void Check_BtnVisibility () {
		if (StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef) {
			mg_BtnUnlockAllUpgrades [0].SetActive (false);
			mg_BtnNoads.SetActive (false);
		}
		if (StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef) {
			mg_BtnUnlockAllUpgrades [1].SetActive (false);
			mg_BtnNoads.SetActive (false);
		}
		if (StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef) {
			Debug.Log ("---- Disable Guns Button");
			mg_BtnStoreUnlockUp.SetActive (false);
			mg_BtnNoads.SetActive (false);
		}
		if (StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels && StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef) {
			mg_BtnUnlockAll.SetActive (false);
			mg_BtnNoads.SetActive (false);
		}
		if (StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels) {
			mg_BtnStoreUnlockLvl.SetActive (false);
			mg_BtnNoads.SetActive (false);
		}
	}

	/// <summary>
	/// The popup starts flat at x scale 0 and grows to 1 over 0.25 s with an elastic ease;
	/// Disable_Appr closes it.
	/// </summary>
	void Show_Appreciation () {
		mg_ApprObj.SetActive (true);
		mg_ApprPopup.transform.localScale = new Vector3 (0, 1, 1);
		iTween.ScaleTo (mg_ApprPopup.gameObject, iTween.Hash ("x", 1, "time", 0.25f, "easetype", iTween.EaseType.easeOutElastic));
	}

	public void Disable_Appr () {
		mg_ApprObj.SetActive (false);
	}
	#endregion
}
