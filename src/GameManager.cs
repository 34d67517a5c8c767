/*
 * Sets up one in-game session: on load it gathers the sniper and assault rigs. It then activates
 * the rig picked in StaticVariables at the current level's spawn point, makes it the shared
 * mg_CurrentPlayer, sets up the HUD buttons and hands the rig to the level. Game flow is held in
 * m_GameState, which InGameUIHandler also writes and whose value picks the panel its Show_UIObj
 * coroutine opens. Fire and reload requests go to the gun component at the same one-based index as
 * the selected rig.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Call_LF only proceeds from GamePlay or Pause, so once LF is set any further failure calls
	/// are ignored.
	/// </summary>
	public enum e_GameState{
		None,
		Objective,
		GamePlay,
		Pause,
		LC,
		LF,
		Revive
	}
	public e_GameState m_GameState;
	public static GameManager _instance;
	public GameObject mg_SniperObj,mg_AssaultObj;
	[Header("Sniper and Assault's List")]
	public List<GameObject> mlist_Snipers;
	public List<GameObject> mlist_Assaults;
	public GameObject[] mg_SniperGuns;
	public GameObject[] mg_AssaultGuns;
	[Header ("Level Pos ")]
	public List<Transform> mt_LevelPos;
	[Header("Objectives")]
	public List<GameObject> mlist_LevelObjectives;
	[Header("Extra ")]
	public int mi_SelectedGun;
	public bool Is_Assault;
	public GameObject mg_BtnReload,mg_BtnXRay;
	public LevelInfo scr_LevelInfo;
	public GameObject mg_MiniMap;
	public Image im_Scope;
	public Sprite[] spr_Scopes;
	public bool mb_XRayOn;

	public static GameObject mg_CurrentPlayer;
	/// <summary>
	/// Children are appended in hierarchy order, so child 0 becomes gun 1; the lists are added to,
	/// not replaced, so any entries set in the inspector come first.
	/// </summary>
	void Awake(){
		_instance = this;

		if(mg_SniperObj != null){
			for(int i=0;i<mg_SniperObj.transform.childCount;i++){
				mlist_Snipers.Add(mg_SniperObj.transform.GetChild(i).transform.gameObject);
			}
		}
		if(mg_AssaultObj != null){
			for(int i=0;i<mg_AssaultObj.transform.childCount;i++){
				mlist_Assaults.Add(mg_AssaultObj.transform.GetChild(i).transform.gameObject);
			}
		}
	}
	void OnEnable(){
		if(_instance == null)
			_instance = this;
	}
	/// <summary>
	/// Together with OnEnable, which restores it only when empty, this leaves _instance null while
	/// the manager is disabled.
	/// </summary>
	void OnDisable(){
		if(_instance)
			_instance = null;
	}
	void Start () {
		Set_InitialProperties ();
		AudioListener.volume=StaticVariables.iSoundStatus;
		if(Sound_Manager._instance){
			Sound_Manager._instance.Stop_AllSounds ();
			Sound_Manager._instance.Sound_PlayBG.Play ();
		}
		if (AdManager.instance) 
		{
			AdManager.instance.RunActions (AdManager.PageType.InGame, StaticVariables.mi_CurrentLevel, 0);
		}   
	}
	public void Show_Objective(){
		m_GameState = e_GameState.Objective;
		// Level numbers are one-based: level 3 activates mlist_LevelObjectives[2].
		mlist_LevelObjectives [StaticVariables.mi_CurrentLevel - 1].SetActive (true);
		StartCoroutine (InGameUIHandler._instance.Show_UIObj (m_GameState,0.001f));
	}
	public void Disable_Objective(){
		for(int i=0;i<mlist_LevelObjectives.Count;i++){
			if( mlist_LevelObjectives[i] != null)
				mlist_LevelObjectives [i].SetActive (false);
		}
	}
	public void Set_InitialProperties(){
		m_GameState = e_GameState.GamePlay;
		if(Sound_Manager._instance){	
			Sound_Manager._instance.Sound_PlayBG.GetComponent<AudioSource>().Play();
		}
		// Gun type 1 means sniper and any other value takes the assault branch. Gun and level
		// indices are both one-based, so sniper 2 on level 5 activates mlist_Snipers[1] and moves
		// it to mt_LevelPos[4].
		if (StaticVariables.mi_Guntype == 1) {
			mi_SelectedGun = StaticVariables.mi_Selected_Sniper;
			mlist_Snipers [mi_SelectedGun - 1].SetActive (true);
			mlist_Snipers [mi_SelectedGun - 1].transform.position = mt_LevelPos [StaticVariables.mi_CurrentLevel - 1].transform.position;
			mlist_Snipers [mi_SelectedGun - 1].transform.rotation = mt_LevelPos [StaticVariables.mi_CurrentLevel - 1].transform.rotation;
			scr_LevelInfo = LevelManager._instance.mg_Levels [StaticVariables.mi_CurrentLevel - 1].GetComponent<LevelInfo> ();
			mg_CurrentPlayer = mlist_Snipers [mi_SelectedGun - 1].gameObject;
			Is_Assault = false;
			mg_BtnReload.SetActive (false);
			mg_MiniMap.SetActive(true);
			MapCanvasController.Instance.playerTransform = Camera.main.transform;
			im_Scope.sprite = spr_Scopes[mi_SelectedGun - 1];
			if(StaticVariables.mi_CurrentLevel == 1){
				InGameUIHandler._instance.Show_Tuto(0,true);
			}
			if(StaticVariables.mi_CurrentLevel == 4 && StaticVariables.mi_Selected_Sniper >= 2){
				Debug.Log("---- XRAY");
				InGameUIHandler._instance.mg_XRayTuto.SetActive(true);
			}
		}
		else {
			mi_SelectedGun = StaticVariables.mi_Selected_Assault;
			mlist_Assaults [mi_SelectedGun - 1].SetActive (true);
			mlist_Assaults [mi_SelectedGun - 1].transform.position = mt_LevelPos [StaticVariables.mi_CurrentLevel - 1].transform.position;
			mlist_Assaults [mi_SelectedGun - 1].transform.rotation = mt_LevelPos [StaticVariables.mi_CurrentLevel - 1].transform.rotation;
			Is_Assault = true;
			scr_LevelInfo = LevelManager._instance.mg_Levels [StaticVariables.mi_CurrentLevel - 1].GetComponent<LevelInfo> ();
			AssaultMovement._instance.mg_CurrentPlayer = mlist_Assaults [mi_SelectedGun - 1].gameObject;
			mg_CurrentPlayer = mlist_Assaults [mi_SelectedGun - 1].gameObject;
			mg_BtnReload.SetActive (true);

			mg_MiniMap.SetActive(true);
			MapCanvasController.Instance.playerTransform = Camera.main.transform;
			if(StaticVariables.mi_CurrentLevel == 2){
				InGameUIHandler._instance.Show_Tuto(1,true);
			}
		}

		// The X-ray button is switched on only on X-ray levels with a selected sniper of at least
		// 2; on an X-ray level with sniper 1 its active state is left unchanged.
		if(scr_LevelInfo.m_LevelData.mb_XRayMode){
			if(StaticVariables.mi_Selected_Sniper >= 2){
				mg_BtnXRay.SetActive(true);
			}
		}
		else{
			mg_BtnXRay.SetActive(false);
		}

		// Parenting to the chopper makes the player follow the chopper's movement.
		if(scr_LevelInfo.mb_ChopperBased){
			mg_CurrentPlayer.transform.SetParent(scr_LevelInfo.mg_Chopper.transform);
		}

		// These calls come after mg_CurrentPlayer, its position and scr_LevelInfo have all been
		// set above.
		LevelManager._instance.Enable_Level ();
		scr_LevelInfo.AssignPlayer();
	}
	/// <summary>
	/// The first shot hides that weapon's tutorial panel. mg_SniperGuns and mg_AssaultGuns use the
	/// same one-based mi_SelectedGun index as the rig lists.
	/// </summary>
	public void CheckFire(bool Fire){
		if (Is_Assault) {
			if (InGameUIHandler._instance.mg_Tuto [1].activeInHierarchy) {
				InGameUIHandler._instance.Show_Tuto (1, false);
			}
			mg_AssaultGuns [mi_SelectedGun - 1].GetComponent<GenericShooter_Assault> ().CheckFire (Fire);
		}
		else {
			if (InGameUIHandler._instance.mg_Tuto [0].activeInHierarchy) {
				InGameUIHandler._instance.Show_Tuto (0, false);
			}
			mg_SniperGuns[mi_SelectedGun-1].GetComponent<genericShooter>().CheckFire(Fire);
		}	
	}
	public void Call_AssaultReload(){
		mg_AssaultGuns[mi_SelectedGun-1].GetComponent<GenericShooter_Assault>().reload();
	}

	/// <summary>
	/// Calls made in Objective, LC, LF or Revive return without effect, which also absorbs the
	/// repeated delayed calls that HealthChecker schedules.
	/// </summary>
	public void Call_LF(){
		if (m_GameState != e_GameState.GamePlay && m_GameState != e_GameState.Pause)
			return;
		m_GameState = e_GameState.LF;
		StartCoroutine (InGameUIHandler._instance.Show_UIObj (e_GameState.LF, 1.0f));
	}
}
