/*
 * Drives the level selection screen. OnEnable reads each child of _content into parallel lists:
 * panel child 0 is the image, 1 the number and 2 the lock, child 2 is the status text and child 3
 * the status image. Check_Locks and Check_InappBtnVis then draw the unlocked state from
 * StaticVariables. Set_ScrollOnPosition plays the opening animation. Select_Level either stores
 * the chosen level and gun type and loads the loading scene, or asks AdManager for a purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionHandler : MonoBehaviour {
	public static LevelSelectionHandler _instance;
	public List<GameObject> 	mlist_Levels;
	public List<Text> 	mlist_LevelNum;
	public List<Image> 	mlist_Locks;
	public List<Sprite> 	mlist_sprL;
	public List<Sprite> 	mlist_sprUL;
	public List<Image> 	mlist_LvlImages;
	public List<Image> 	mlist_LvlStatusObj;
	public List<Text> 	mlist_LvlStatusTxt;
	public ScrollRect	_scrRect;
	public Transform	_content;
	public RectTransform  _contentRect;
	public GameObject	mg_BtnStoreUnlockUp;
	public GameObject	mg_RecentUnlock;
	public Sprite[]		spr_LvlStatsus;
	public Scrollbar scrollBar;
	public GameObject	mg_BtnUnlockAll;

	

	void Awake()
	{
		_instance = this;
	}
	void OnEnable()
	{
		if (_instance == null) 
		{
			_instance = this;
		} 
		// The lists are appended to, not cleared, so index i must line up with child i.
		for (int i = 0; i < _content.transform.childCount; i++) 
		{
			mlist_Levels.Add (_content.transform.GetChild (i).gameObject);
			mlist_LevelNum.Add (_content.transform.GetChild (i).GetChild (1).GetChild (1).gameObject.GetComponent<Text> ());
			mlist_Locks.Add (_content.transform.GetChild (i).GetChild (1).GetChild (2).gameObject.GetComponent<Image> ());
			mlist_LvlImages.Add (_content.transform.GetChild (i).GetChild (1).GetChild (0).gameObject.GetComponent<Image> ());
			mlist_LevelNum [i].text = " " + (i + 1);
			mlist_LvlStatusTxt.Add (_content.transform.GetChild (i).GetChild (2).gameObject.GetComponent<Text> ());
			mlist_LvlStatusObj.Add (_content.transform.GetChild (i).GetChild (3).gameObject.GetComponent<Image> ());
		}

		Check_Locks ();
		Check_InappBtnVis ();
	}
	void OnDisable()
	{
		if (_instance) 
		{
			_instance = null;
		}
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	void Check_Locks()
	{
		// Unlocks the first mi_UnlockedLevels entries and marks the one before each as done. With
		// 4 unlocked, levels 1 to 3 read COMPLETED and level 4 stays open.
		for (int i = 0; i < StaticVariables.mi_UnlockedLevels; i++)
		{
			mlist_Locks[i].enabled = false;
			mlist_LevelNum[i].enabled = true;
			mlist_LvlImages[i].sprite = mlist_sprUL[i];
			mlist_LvlStatusObj[i].sprite = spr_LvlStatsus[0];
			if(i != 0)
				mlist_LvlStatusTxt[i-1].text = "COMPLETED";
		}
		// The last level has no successor to mark it, so the all-unlocked case sets entry 14
		// directly, which needs at least 15 entries.
		if(StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels)
		{
			Debug.Log("---- Last LVL");
			mlist_LvlStatusTxt[14].text = "COMPLETED";
		}
	}
	public void Set_ScrollOnPosition()
	{
		for (var i = 0; i < mlist_Levels.Count; i++) 
		{
			// Collapsed to zero width first, so the spring tween plays the full 0 to 1 range.
			mlist_Levels [i].transform.GetChild (1).transform.localScale = new Vector3 (0, 1, 1);
		}
		for (int i = 0; i < mlist_Levels.Count; i++) 
		{
			iTween.ScaleTo (mlist_Levels[i].transform.GetChild(1).gameObject, iTween.Hash ("Scale", Vector3.one, "time", 0.5, "easetype", iTween.EaseType.spring));
		}
		// The badge moves under the newest unlocked level, at index mi_UnlockedLevels minus 1, so
		// at least one level must be unlocked.
		mg_RecentUnlock.transform.SetParent (mlist_Levels [StaticVariables.mi_UnlockedLevels-1].transform);
		mg_RecentUnlock.transform.localScale = new Vector3 (1, 0 , 1);
		mg_RecentUnlock.transform.localPosition = new Vector3 (-87, mg_RecentUnlock.transform.localPosition.y, mg_RecentUnlock.transform.localPosition.z);
		iTween.ScaleTo (mg_RecentUnlock.gameObject, iTween.Hash ("Scale", Vector3.one, "time", 0.5, "easetype", iTween.EaseType.spring));
	

		// The scroll follows progress past the third level, e.g. 6 of 15 unlocked gives 0.4.
		// Before that the bar keeps its position.
		if(StaticVariables.mi_UnlockedLevels > 3)
		{
			scrollBar.value = (float)StaticVariables.mi_UnlockedLevels	/ StaticVariables.mi_TotalLevels;
		}
	}
	public void Select_Level(int _val)
	{
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Button.GetComponent <AudioSource>().Play ();
		}

		// _val is 1-based, so level 5 is playable once mi_UnlockedLevels reaches 5.
		if(_val <= StaticVariables.mi_UnlockedLevels)
		{
			StaticVariables.mi_CurrentLevel = _val;

			if(StaticVariables._iSniperLevels.Contains(_val))
			{
				StaticVariables.mi_Guntype = 1;
			}
			if(StaticVariables._iAssaultLevels.Contains(_val))
			{
				StaticVariables.mi_Guntype = 2;
			}
			GotoUpgrade();
		}
		else
		{
			Debug.Log("--- This is Locked Level ---- Call Inapp");

			// A locked level requests purchase item 2 instead of loading.
			if(AdManager.instance)
			{
				AdManager.instance.BuyItem (2, true, null);
			}
		}
	}
	public void GotoUpgrade()
	{
		Debug.Log("---- Selected_Lvl :::: " + StaticVariables.mi_CurrentLevel);
		// The target scene name is stored before LoadingScene is loaded.
		StaticVariables._sSceneToLoad = "Upgrade";
		SceneManager.LoadScene("LoadingScene");
	}
	
	public void OnBtnClick(string _str)
	{
		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_Button.GetComponent <AudioSource>().Play ();
		}
		switch (_str)
		{
		case "Btn_UALevels":
			break;


		}
	}

	public void UnlockAllLvls()
	{
		// Refreshes locks and purchase buttons right after every level is set unlocked, then
		// records the unlock in AdManager.
		StaticVariables.mi_UnlockedLevels= StaticVariables.mi_TotalLevels;
		Check_Locks ();
		Check_InappBtnVis ();
		AdManager.LevelsUnlocked = 1;
	}
	public void Check_InappBtnVis()
	{
		// Runs every frame from MenuHandler.Update. The third check hides the unlock-all button
		// only when the levels and both weapon lists are all unlocked.
		if(StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels)
		{

			for (int i = 0; i < MenuHandler._instance.mg_BtnUAlvls.Length; i++)
			{
				MenuHandler._instance.mg_BtnUAlvls[i].SetActive (false);
			}
			MenuHandler._instance.mg_BtnNoads.SetActive (false);
		}
		if(StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef)
		{
			mg_BtnStoreUnlockUp.SetActive(false);
			MenuHandler._instance.mg_BtnNoads.SetActive (false);
		}
		if(StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels && StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef)
		{
			mg_BtnUnlockAll.SetActive(false);
			MenuHandler._instance.mg_BtnNoads.SetActive (false);
		}
	}
}
