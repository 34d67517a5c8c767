/*
 * Runs the main menu. Pages in mg_UIObjs are shown one at a time by scale, and mi_PageID records
 * which page is up. OnBtnClick maps button names to page changes, level selection, store fades and
 * AdManager calls. The store and packs panels fade their CanvasGroup alpha through iTween ValueTo,
 * which calls SpriteFade or SpriteFadeP on this object by name at each step. Update hides the
 * no-ads button once the NoAds preference reads true, and refreshes the purchase buttons every
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MenuHandler : MonoBehaviour {
	public static MenuHandler _instance;
	public GameObject[]	mg_UIObjs;
	public int	mi_PageID;
	public GameObject mg_LvlSel;
	public GameObject mg_Packs;
	public GameObject mg_Store;
	public GameObject mg_BtnPacks;
	public GameObject mg_BtnStore;
	public Sprite spr_Sel;
	public Sprite spr_Desel;
	public GameObject Text_SoundOn;
	public GameObject Text_SoundOff;
	public GameObject Btn_Rate;
	public GameObject spr_SignIn;
	public GameObject spr_SignOut;
	[Header(" InApp Texts")]
	public Text[]	Text_InappText;
	public GameObject	mg_UALPopup;
	public 	GameObject[]mg_BtnUAlvls;
	public 	List<Animator> animators;
	public GameObject	mg_BtnNoads;



	void Awake()
	{
		_instance = this;
	}
	
	void Start () 
	{

		// An iSoundStatus of 1 or 0 doubles as the listener volume, so 0 mutes all audio.
		AudioListener.volume  = StaticVariables.iSoundStatus;
		checkForSoundButtons ();
		// CheckSignInState runs by name after 0.5 seconds. It shows sign-out when AdManager
		// reports signed in, and sign-in otherwise, including when AdManager is absent.
		Invoke ("CheckSignInState", 0.5f);
		if(!StaticVariables.mb_ShowLevelsel)
		{
			StartCoroutine (Enable_UIObj(0));
		}
		else
		{
			Call_LvlSel(true);
		}
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Menu.GetComponent <AudioSource>().Play ();
		}
	

	}
	public void Call_LvlSel(bool _isactive)
	{

		mg_LvlSel.SetActive(_isactive);
		LevelSelectionHandler._instance.Set_ScrollOnPosition ();
		// All pages are scaled to zero whether level selection is opened or closed.
		for (int i = 0; i < mg_UIObjs.Length; i++) 
		{
			mg_UIObjs [i].transform.localScale = Vector3.zero;
		}
		if(AdManager.instance)
		{
			AdManager.instance.RunActions (AdManager.PageType.LvlSelection, 1, 0);
			AdManager.instance.HideSocialBtns ();
		}
	}
	void Update()
	{
		// Read from PlayerPrefs every frame. Any value other than the string true leaves the
		// button as it is.
		if(PlayerPrefs.GetString("NoAds", "false")=="true")
		{
			mg_BtnNoads.SetActive(false);
		}
		LevelSelectionHandler._instance.Check_InappBtnVis ();
	}
	#region GameServices
	public void OnSignedInResponse () 
	{
		Debug.Log ("---- Sign OUT");
		spr_SignIn.SetActive (false);
		spr_SignOut.SetActive (true);
	}
	public void OnSignedOutResponse () 
	{
		Debug.Log ("---- Sign IN");
		spr_SignIn.SetActive (true);
		spr_SignOut.SetActive (false);
	}
	void CheckSignInState()
	{
		if(AdManager.instance && AdManager.instance.IsSignedIn ())
		{
			OnSignedInResponse ();
		}
		else
		{
			OnSignedOutResponse ();
		}
	}
	#endregion
	#region Button_Logic
	public void OnBtnClick(string _str)
	{
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Button.GetComponent <AudioSource>().Play ();
		}

		switch (_str) 
		{
		case "Btn_Play":
			Call_LvlSel (true);
			LevelSelectionHandler._instance.Set_ScrollOnPosition ();
			break;
		case "Btn_Settings":
			CheckSignInState ();
			StartCoroutine (Enable_UIObj (1));
			break;
		case "Btn_StoreM":
			StartCoroutine (Enable_UIObj (2));
			// Shows page 2, then reuses the Btn_Store case, which opens the store after 0.5
			// seconds and plays the button sound again.
			OnBtnClick ("Btn_Store");
			break;
		case "Btn_Store":
			Invoke ("Call_Store", 0.5f);
			break;
		case "Btn_Packs":
			Call_Packs ();
			break;
		case "Btn_SetBack":
			mg_Store.gameObject.GetComponent <CanvasGroup> ().alpha = 0;
			StartCoroutine (Enable_UIObj (0));
			break;
		case "Btn_MG":
			AdManager.instance.ShowMoreGames ();
			break;
		case "Btn_LB":
			AdManager.instance.ShowLeaderBoards ();
			break;
		case "Btn_Ach":
			AdManager.instance.ShowAchievements ();
			break;
		case "Btn_Sound":
			Sound_Manager._instance.ChangeSoundState ();
			// The labels are refreshed after the toggle has changed iSoundStatus.
			Invoke ("checkForSoundButtons", 0.1f);
			break;
		case "Btn_FreeCash":
			AdManager.instance.ShowRewardVideo (1000, AdManager.RewardType.Coins);
			break;
		case "Btn_Promo":
			break;
		case "Btn_LSBack":
			StartCoroutine (Enable_UIObj (0));
			Call_LvlSel (false);
			break;
		}
	}
	private void checkForSoundButtons()
	{
		// Any status other than 1 shows the sound-off label.
		if (StaticVariables.iSoundStatus == 1) 
		{
			Text_SoundOff.SetActive (false);
			Text_SoundOn.SetActive (true);
		} 
		else 
		{
			Text_SoundOn.SetActive (false);
			Text_SoundOff.SetActive (true);
		}
		
	}
		#endregion
	#region UIAnimations
	
		public IEnumerator Enable_UIObj(int ID)
	{
		// A zero wait still yields, so the page switch starts on a later frame.
		yield return new WaitForSeconds (0);
		mi_PageID = ID;
		for (int i =0; i < mg_UIObjs.Length; i++)
		{
			mg_UIObjs [i].GetComponent <PageAnimHandler>().Call_TweenOut();
			mg_UIObjs[i].gameObject.transform.localScale = Vector3.zero;
		}
		// Every page tweens out and collapses first, and the chosen page is restored 0.1 seconds
		// later, so ID must index mg_UIObjs.
		yield return new WaitForSeconds (0.1f);

		mg_UIObjs[ID].gameObject.transform.localScale = Vector3.one;
		mg_UIObjs[ID].GetComponent <PageAnimHandler>().Call_TweenIn();
		// Only the main page brings back the social buttons and runs the menu ad actions.
		if(ID == 0)
		{
			if(AdManager.instance)
			{
				AdManager.instance.ShowSocialBtns ();
				AdManager.instance.RunActions (AdManager.PageType.Menu, 1, 0);
			}
		}


	}
	public void GotoUpgrade()
	{
		Debug.Log("---- Selected_Lvl :::: " + StaticVariables.mi_CurrentLevel);

		StaticVariables._sSceneToLoad = "Upgrade";
		SceneManager.LoadScene("LoadingScene");
	}
	#endregion
	#region StoreRegion
	void Call_Store()
	{
		mg_Store.SetActive (true);
		// Alpha runs from 0 to 1 over 0.5 seconds, and each step is passed to SpriteFade.
		iTween.ValueTo(mg_Store.gameObject, iTween.Hash("from", 0, "to", 1,"Time", 0.5f, "easetype", iTween.EaseType.linear,"OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));
	}
	void SpriteFade(float _val)
	{
		mg_Store.gameObject.GetComponent <CanvasGroup> ().alpha = _val;
	}
	IEnumerator DisableObj(float _delay, GameObject _Obj)
	{
		yield return new WaitForSeconds(_delay);
		_Obj.SetActive (false);
	}

	
	void Call_Packs()
	{
		mg_BtnPacks.GetComponent <Image> ().sprite = spr_Sel;
		mg_BtnStore.GetComponent <Image> ().sprite = spr_Desel;
		mg_Packs.SetActive (true);
		iTween.ValueTo(mg_Packs.gameObject, iTween.Hash("from", 0, "to", 1,"Time", 0.5f, "easetype", iTween.EaseType.linear,"OnUpdate", "SpriteFadeP", "OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));
		// The store fades from its current alpha to 0 in 0.15 seconds and is switched off at 0.25,
		// after the fade has ended.
		iTween.ValueTo(mg_Store.gameObject, iTween.Hash("from", mg_Store.gameObject.GetComponent <CanvasGroup>().alpha , "to", 0,"Time", 0.15f, "easetype", iTween.EaseType.linear,"OnUpdate", "SpriteFade", "OnComplete", "OnFadeComplete", "OnCompleteTarget", gameObject, "onupdatetarget", gameObject));
		StartCoroutine (DisableObj (0.25f, mg_Store));
	}
	void SpriteFadeP(float _val)
	{
		mg_Packs.gameObject.GetComponent <CanvasGroup> ().alpha = _val;
	}
	#endregion
	public void Call_UALPoup(bool _isactive)
	{
		mg_UALPopup.SetActive (_isactive);
	}
	
}
