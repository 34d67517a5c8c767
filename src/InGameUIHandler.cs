/*
 * Drives the in-game HUD and the result screens. GameManager and this script's own buttons start
 * the Show_UIObj coroutine with a game state. After the delay, the coroutine tweens the matching
 * panels in or out, then fills the completed or failed screen through delayed Invoke calls. Every
 * UI button passes a string name to OnBtnClick, which pauses, resumes, changes scene through
 * LoadingScene or calls AdManager. Counters and fill bars are animated with iTween value tweens,
 * whose update callbacks write back into the private counters and image fills.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class InGameUIHandler : MonoBehaviour {

	public static InGameUIHandler _instance;
	[Header("UI Obj's")]
	public PageAnimHandler mg_Objective, mg_PlayArea,mg_LC,mg_LF,mg_Revive;
	public GameObject mg_Pause;
	public GameObject mg_BtnZoom,mg_Slider;
	public Text Text_Objective,Text_DisplayName,Text_ShotName,Text_BulletCount;
	public GameObject mg_BtnUAL,mg_BtnUAUp;
	public Image im_XRayFill;
	Color m_color;
	public string[] ms_LvlObjmsgs;
	[Header("LC_Properties")]
	public Text Text_Headshots,Text_Lungshots,Text_BodyShots,Text_HeartShots,Text_LevelRewards,Text_TotalRewards;
	public GameObject mg_BtnDbleReward;
	[Header("LF_Properties")]
	public Text Text_LFRewards;
	public Text Text_LFReason;
	public GameObject mg_WKPt;
	[Header("HUD Details")]
	public Text Text_TtlTargets;
	public Text Text_CurrentTargets;
	public GameObject mg_TargetPanel;
	public Image im_PlayerHealth;
	public GameObject mg_ObjPanel;
	public Text Text_MissionObj;
	[Header("Health")]
	public Image im_EnemyHealthBar;
	int _iHeadshots,_iBrainshots,_iLungshots,_iHeartShots,_iBodyShots,_iLevelRewards,_iTotalRewards;
	[Header("Scratch region ")]
	public Image im_Scratch;
	public Sprite[] spr_scratches;
	[Header("Tutorial ")]
	public GameObject[] mg_Tuto;
	public GameObject mg_XRayTuto;
	void Awake(){
		_instance = this;
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the delay never runs out while Time.timeScale is 0.
	/// States with no case here, such as Pause or Revive, only wait.
	/// </summary>
	public IEnumerator Show_UIObj(GameManager.e_GameState m_UIState, float _delay){
		yield return new WaitForSeconds (_delay);
		switch (m_UIState) {
		case GameManager.e_GameState.Objective:
			mg_Objective.Call_TweenIn ();
			Text_Objective.text = string.Empty + ms_LvlObjmsgs [StaticVariables.mi_CurrentLevel - 1];
			if(StaticVariables.mi_CurrentLevel == 7 || StaticVariables.mi_CurrentLevel == 24 || StaticVariables.mi_CurrentLevel == 29){
				mg_WKPt.SetActive(true);
			}
			else{
				mg_WKPt.SetActive(false);
			}
			break;
		case GameManager.e_GameState.GamePlay:
			mg_Objective.Call_TweenOut ();	
			mg_PlayArea.Call_TweenIn ();
			Show_PlayArea();
			break;
		case GameManager.e_GameState.LC:
			if(Sound_Manager._instance){	
				Sound_Manager._instance.Stop_AllSounds ();
				Sound_Manager._instance.Sound_LevelcompleteAnim.Play();
			}
			mg_Objective.Call_TweenOut();
			mg_PlayArea.Call_TweenOut ();
			mg_LF.Call_TweenOut();
			mg_LC.Call_TweenIn ();
			// The reward details are filled in one second after the panel starts tweening in.
			Invoke("Show_LCProperties",1.0f);
			break;
		case GameManager.e_GameState.LF:
			if(Sound_Manager._instance){	
				Sound_Manager._instance.Stop_AllSounds ();
				Sound_Manager._instance.Sound_LeveFail.Play();
			}
			mg_Objective.Call_TweenOut();
			mg_PlayArea.Call_TweenOut ();
			mg_LF.Call_TweenIn();
			mg_LC.Call_TweenOut();
			mg_Pause.SetActive(false);
			Invoke("Show_LFProperties",0.5f);
			break;			
		}
	}

	void Show_PlayArea(){
		if(StaticVariables.mi_Guntype == 1){
			mg_Slider.SetActive(true);
			mg_BtnZoom.SetActive(false);
		}
		else{
			mg_Slider.SetActive(false);
			mg_BtnZoom.SetActive(true);

		}
		m_color = Text_ShotName.color;

		// Only level 3 shows the mission panel, one second after the play area appears.
		if(StaticVariables.mi_CurrentLevel == 3){
			Invoke("Show_MissionObj",1.0f);
		}
		else{
			mg_ObjPanel.SetActive(false);
		}
	}
	void Show_MissionObj(){
		mg_ObjPanel.SetActive(true);
		iTween.ScaleFrom(mg_ObjPanel.gameObject,iTween.Hash("x",1,"time",0.5f,"delay",0.5f,
		                                                    "easetype",iTween.EaseType.easeOutElastic));
		Text_MissionObj.text = "Protect Common People";
	}
	public void DisplayName(string _msg){
		Text_DisplayName.text = string.Empty + _msg;
	}

	public void OnBtnClick(string _str){
		switch(_str){
		case "Btn_Begin":
			GameManager._instance.Disable_Objective();
			LevelManager._instance.Enable_Level();
			StartCoroutine(FadeInOut._instance.Call_Fade(0.01f));
			break;
		case "Btn_AssaultReload":
			GameManager._instance.Call_AssaultReload();
			break;
		case "Btn_XRay":
			// The button does nothing unless the meter is more than half full. If mb_XRayOn is
			// set, X-ray is switched off and the draining tween is stopped; DisableXRay cannot
			// start a refill here because the fill is above 0.1. Otherwise X-ray starts and the
			// meter drains from its current value.
			if(im_XRayFill.fillAmount > 0.5){
				if(GameManager._instance.mb_XRayOn){
					DisableXRay();
					iTween.Stop(im_XRayFill.gameObject);
				}
				else if(!GameManager._instance.mb_XRayOn){
					GameManager._instance.scr_LevelInfo.Call_XRayMode(true);
					Fill_XRay(true,im_XRayFill.fillAmount);
					Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB>().enabled = true;
				}
			}

			if(mg_XRayTuto.activeInHierarchy){
				mg_XRayTuto.SetActive(false);
			}
			break;
		case "Btn_Pause":
			
			// A timeScale of 0 freezes scaled-time updates until Resume, PauseRetry or Menu sets
			// it back to 1.
			GameManager._instance.m_GameState = GameManager.e_GameState.Pause;
			mg_Pause.SetActive(true);
			Time.timeScale = 0;
			break;
		case "Btn_Resume":
			Time.timeScale = 1.0f;
			GameManager._instance.m_GameState = GameManager.e_GameState.GamePlay;
			mg_Pause.SetActive(false);
			break;
		case "Btn_PauseRetry":
			// Time is restored before the coroutine starts because its WaitForSeconds would never
			// finish at timeScale 0.
			Time.timeScale = 1.0f;
			mg_Pause.SetActive(false);
			GameManager._instance.m_GameState = GameManager.e_GameState.LF;
			StartCoroutine(Show_UIObj(GameManager.e_GameState.LF,0.1f));
			break;
		case "Btn_LFRetry":
			// The target scene name is stored in StaticVariables and LoadingScene is loaded in its
			// place. Retry targets Upgrade, while NextLevel and Menu target 0_Menu, and NextLevel
			// also sets mb_ShowLevelsel.
			StaticVariables._sSceneToLoad = "Upgrade";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case "Btn_NextLevel":
			if (AdManager.instance) 
			{
				AdManager.instance.HideLCMoreGames ();
			}      	
			StaticVariables.mb_ShowLevelsel = true;
			StaticVariables._sSceneToLoad = "0_Menu";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case "Btn_Menu":
			if (AdManager.instance) 
			{
				AdManager.instance.HideLCMoreGames ();
			}      	
			Time.timeScale = 1.0f;
			StaticVariables._sSceneToLoad = "0_Menu";
			SceneManager.LoadScene ("LoadingScene");
			break;
		case "Btn_MG":
			AdManager.instance.ShowMoreGames();
			break;
		case "Btn_FreeCash":
			AdManager.instance.ShowRewardVideo(1000,AdManager.RewardType.Coins);
			break;
		case "Btn_DbleReward":
			AdManager.instance.ShowRewardVideo(_iLevelRewards,AdManager.RewardType.DoubleCoins);
			break;
		case "Btn_FreeGifts":
			break;
		case "Btn_SniperTuto":
			Show_Tuto(0,false);
			break;
		case "Btn_AssaultTuto":
			Show_Tuto(1,false);
			break;  
		case "Btn_FShare":
			AdManager.instance.FacebookShare(0);
			break;     
		}
	}
	/// <summary>
	/// Adds the granted coins to this level's reward and to the saved total, hides the
	/// double-reward button and replays both count-ups. For example, 2150 earned plus 2150 granted
	/// shows 4300.
	/// </summary>
	public void Call_DbleRewardSuccess(int rewardCoins)
	{
		Debug.Log("---- Success Dble Reward");
		mg_BtnDbleReward.SetActive(false);
		_iLevelRewards += rewardCoins;
		StaticVariables.mi_TotalCoins += rewardCoins;
		Update_RewardsText();
	}
	public void Show_ShotName(string _str){
		// The label floats up 50 units over 0.8 s. After 1 s, SettoDefault clears it and returns
		// it to the local origin, so the next shot name starts from the same place.
		iTween.MoveAdd(Text_ShotName.gameObject,iTween.Hash("y",50,"time",0.8f,
		                                                    "easetype",iTween.EaseType.linear));
		Text_ShotName.text = string.Empty + _str;
		Invoke("SettoDefault",1.0f);

	}
	void SettoDefault(){
		Text_ShotName.text = string.Empty;
		Text_ShotName.transform.localPosition = Vector3.zero;
	}
	/// <summary>
	/// With _dec false the meter refills from 0 to 1 over 10 s. With _dec true it drains from _val
	/// to 0 over a fixed 20 s and then calls DisableXRay, so a half-full meter drains at half the
	/// speed of a full one.
	/// </summary>
	public void Fill_XRay(bool _dec,float _val){
		if(!_dec){
			iTween.ValueTo(im_XRayFill.gameObject,iTween.Hash("from",0,"to",1,"Time",10.0f,"easetype",iTween.EaseType.linear,
			                                                 "OnUpdate","FillImage","OnCompleteTarget",this.gameObject,"onupdatetarget",this.gameObject));
		}
		else{
			iTween.ValueTo(im_XRayFill.gameObject,iTween.Hash("from",_val,"to",0,"Time",20.0f,"easetype",iTween.EaseType.linear,
			                                                  "OnUpdate","FillImage","OnComplete","DisableXRay","OnCompleteTarget",this.gameObject,"onupdatetarget",this.gameObject));
		}

	}
	/// <summary>
	/// The meter refills only when it is at 0.1 or less, as it is when the drain completes;
	/// switching off by hand with a fuller meter leaves the meter where it stopped.
	/// </summary>
	void DisableXRay(){
		GameManager._instance.scr_LevelInfo.Call_XRayMode(false);
		Camera.main.GetComponent<CameraFilterPack_Colors_Adjust_ColorRGB>().enabled = false;
		if(im_XRayFill.fillAmount <= 0.1f){
			Fill_XRay(false,0.0f);
		}
	}
	void FillImage(float _val){
		im_XRayFill.fillAmount = _val;
	}
	public void Show_LFProperties(){
		Check_UnlockInappBtns();
		// A failed level always pays a flat 50 coins, added straight to the total.
		_iLevelRewards = 50;
		Text_LFRewards.text = string.Empty + _iLevelRewards;
		StaticVariables.mi_TotalCoins += _iLevelRewards;
		if (AdManager.instance) 
		{
			AdManager.instance.RunActions (AdManager.PageType.LF, StaticVariables.mi_CurrentLevel, 0);
		}   
	}
	void Check_UnlockInappBtns(){
		// Hides the upgrade-unlock button once both unlock strings match their reference values,
		// and the level-unlock button once every level is unlocked.
		if(StaticVariables.strUnlockedSnipers == StaticVariables.strUnlockedSniperRef && StaticVariables.strUnlockedAssaults == StaticVariables.strUnlockedAssaultRef){
			mg_BtnUAUp.SetActive(false);
		}
		if(StaticVariables.mi_UnlockedLevels == StaticVariables.mi_TotalLevels){
			mg_BtnUAL.SetActive(false);
		}
	}
	public void Show_LCProperties(){
		// The next level is unlocked only when the finished level is the highest unlocked one and
		// more levels remain; replaying an earlier level unlocks nothing.
		if (StaticVariables.mi_UnlockedLevels < StaticVariables.mi_TotalLevels && StaticVariables.mi_CurrentLevel == StaticVariables.mi_UnlockedLevels)
				StaticVariables.mi_UnlockedLevels++;
		Check_UnlockInappBtns();
		// Shot counts come from the sniper or the assault raycast script; for any other gun type,
		// the counts already held are kept.
		if (StaticVariables.mi_Guntype == 1) 
		{
			_iHeadshots = raycastfire._instance.mi_HeadShots;
			_iBodyShots = raycastfire._instance.mi_BodyShots;
		}
		else if(StaticVariables.mi_Guntype == 2)
		{
			_iHeadshots = RayCastFire_Assault.myScript.mi_HeadShots;
			_iBodyShots = RayCastFire_Assault.myScript.mi_BodyShots;
		}

		// Example: 2 headshots and 3 body shots on level 4 give 2*500 + 3*250 + 100*4 = 2150
		// coins.
		_iLevelRewards = _iHeadshots *500 + _iBodyShots * 250 + 100 * StaticVariables.mi_CurrentLevel;
		StaticVariables.mi_TotalCoins += _iLevelRewards;
		_iTotalRewards = StaticVariables.mi_TotalCoins;
		// Each update calls SetHeadshot and SetBodyShot, which overwrite the counters with the
		// tweened value; that value equals the real count when the 0.1 s tween ends.
		iTween.ValueTo(Text_Headshots.gameObject,iTween.Hash("from",0,"to",_iHeadshots,"onupdate","SetHeadshot","Time",0.1f,"easeType",iTween.EaseType.linear,
		                                                     "delay",0,"onupdatetarget",this.gameObject));
		iTween.ValueTo(Text_BodyShots.gameObject,iTween.Hash("from",0,"to",_iBodyShots,"onupdate","SetBodyShot","Time",0.1f,"easeType",iTween.EaseType.linear,
		                                                     "delay",0,"onupdatetarget",this.gameObject));


		Update_RewardsText();
		if (AdManager.instance) 
		{
			AdManager.instance.RunActions (AdManager.PageType.LC, StaticVariables.mi_CurrentLevel, StaticVariables.mi_TotalCoins );
			AdManager.instance.ShowLCMoreGames ();
		}   
	}
	void SetHeadshot(int _val){
		_iHeadshots = _val;
		Text_Headshots.text = string.Empty + _iHeadshots;
	}
	void SetBodyShot(int _val){
		_iBodyShots = _val;
		Text_BodyShots.text = string.Empty + _iBodyShots;
	}
	void SetLungshot(int _val){
		_iLungshots = _val;
		Text_Lungshots.text = string.Empty + _iLungshots;
	}
	void SetHeartshot(int _val){
		_iHeartShots = _val;
		Text_HeartShots.text = string.Empty + _iHeartShots;
	}
	/// <summary>
	/// Both counters restart from 0 on every call, and the total finishes 0.2 s after the level
	/// reward.
	/// </summary>
	void Update_RewardsText(){
		iTween.ValueTo(Text_LevelRewards.gameObject,iTween.Hash("from",0,"to",_iLevelRewards,"onupdate","IncScore","Time",1.0f,"easeType",iTween.EaseType.linear,
		                                                        "delay",0,"onupdatetarget",this.gameObject));
		iTween.ValueTo(Text_TotalRewards.gameObject,iTween.Hash("from",0,"to",StaticVariables.mi_TotalCoins,"onupdate","IncTotalScore","Time",1.2f,"easeType",iTween.EaseType.linear,
		                                                        "delay",0,"onupdatetarget",this.gameObject));	

	}
	/// <summary>
	/// Because this callback overwrites _iLevelRewards, the field holds the displayed value while
	/// the count-up runs.
	/// </summary>
	void IncScore(int _val){
		_iLevelRewards = _val;
		Text_LevelRewards.text = string.Empty + _iLevelRewards;
	}
	void IncTotalScore(int _val){	   
		_iTotalRewards = _val;
		Text_TotalRewards.text = string.Empty + _iTotalRewards;
	}
	public void Show_Scratch(){
		// The int form of Random.Range excludes its upper bound, so every index in the array can
		// be picked. The scratch then wipes in over 0.75 s.
		im_Scratch.sprite = spr_scratches[Random.Range(0,spr_scratches.Length)];
		iTween.ValueTo(im_Scratch.gameObject,iTween.Hash("from",0,"to",1,"Time",0.75f,"easetype",iTween.EaseType.linear,
		                                                 "OnUpdate","FillScratch","OnCompleteTarget",this.gameObject,"onupdatetarget",this.gameObject));
	}
	void FillScratch(float _val){
		im_Scratch.fillAmount = _val;
	}

	public void Show_Tuto(int _val,bool _isActive){
		// Index 0 is the sniper tutorial and index 1 the assault tutorial, as used by GameManager.
		mg_Tuto [_val].SetActive (_isActive);
	}

	public void ShowEnemyHealthBar(float _val){
		im_EnemyHealthBar.fillAmount = _val;
	}
	public void UpdatePlayerHealth(float _val){
		im_PlayerHealth.fillAmount = _val;
	}

	 

}
