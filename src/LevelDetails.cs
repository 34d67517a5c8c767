/*
 * Drives one button of the level-select menu. On start it shows a locked or unlocked sprite by
 * comparing its level number with StaticVariables.mi_UnlockedLevels, and the button for the
 * highest unlocked level becomes the highlighted, current one. Selecting an unlocked level makes
 * it current, moves the highlight to it and fades in its mission details. Both paths set the gun
 * type from the sniper and assault level lists.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
public class LevelDetails : MonoBehaviour {

	public int mi_LevelNum;
	public Sprite spr_Locked;
	public Sprite spr_Unlocked;
	public GameObject mg_Level;
	public GameObject mg_MissionPanel;
	public Text Text_LevelNum,Text_ReqFireRate,Text_Difficulty,Text_Rewards;
	public int mi_FireRate,mi_Rewards;
	public string ms_Difficulty;
	public Color clr_Sniper,clr_Assault;
	void Start () {
		// The lock sprite is set on the parent object's Image, not on this object.
		mg_Level = transform.parent.gameObject;
		if (mi_LevelNum > StaticVariables.mi_UnlockedLevels) {
			mg_Level.GetComponent<Image> ().sprite = spr_Locked;
		} else {
			mg_Level.GetComponent<Image> ().sprite = spr_Unlocked;
		}

		if (mi_LevelNum == StaticVariables.mi_UnlockedLevels) {
			GetComponent<Animator> ().enabled = true;
			Call_DetailsPanel();
		}
		if (mi_LevelNum == StaticVariables.mi_UnlockedLevels) {
			StaticVariables.mi_CurrentLevel = mi_LevelNum;
			// The assault check runs second, so a level in both lists ends up as assault. A level
			// in neither list keeps the previous gun type.
			if (StaticVariables._iSniperLevels.Contains(mi_LevelNum)) {
				StaticVariables.mi_Guntype = 1;
			}
			if (StaticVariables._iAssaultLevels.Contains(mi_LevelNum)) {
				StaticVariables.mi_Guntype = 2;
			}
		}
		
	}
	public void Check_Lock(){
		if (mi_LevelNum > StaticVariables.mi_UnlockedLevels) {
			mg_Level.GetComponent<Image> ().sprite = spr_Locked;
		} else {
			mg_Level.GetComponent<Image> ().sprite = spr_Unlocked;
		}
	}

	public void SelectLevel(){
		// Locked levels change neither the current level, the highlight nor the gun type.
		if (mi_LevelNum <= StaticVariables.mi_UnlockedLevels) {
			StaticVariables.mi_CurrentLevel = mi_LevelNum;
			Call_DetailsPanel();
			// Turning off every menu animator before enabling this one leaves exactly one level
			// highlighted.
			for (int i = 0; i < MenuHandler._instance.animators.Count; i++) {
				MenuHandler._instance.animators [i].enabled = false;
			}
			GetComponent<Animator> ().enabled = true;
		} else {
			Debug.Log("---- Call Inapp");
			return;
		}

		if (StaticVariables._iSniperLevels.Contains(mi_LevelNum)) {
			StaticVariables.mi_Guntype = 1;
		}
		if (StaticVariables._iAssaultLevels.Contains(mi_LevelNum)) {
			StaticVariables.mi_Guntype = 2;
		}
	}

	void Call_DetailsPanel(){
		if (StaticVariables._iSniperLevels.Contains (mi_LevelNum)) {
			mg_MissionPanel.GetComponent<Image> ().color = clr_Sniper;
		} else {
			mg_MissionPanel.GetComponent<Image> ().color = clr_Assault;
		}
		// Fades the panel's CanvasGroup alpha from 0 to 1 over one second through SpriteFade.
		iTween.ValueTo(mg_MissionPanel.gameObject,iTween.Hash("from",0,"to",1,"Time",1.0f,"easetype",iTween.EaseType.linear,
		                                                 "OnUpdate","SpriteFade","OnComplete","OnFadeComplete",
		                                                 "OnCompleteTarget",this.gameObject,"onupdatetarget",this.gameObject));

		Text_LevelNum.text = "Mission "+ mi_LevelNum;
		Text_ReqFireRate.text = string.Empty + mi_FireRate + " %";
		Text_Rewards.text = string.Empty + mi_Rewards + " %";
		// Any difficulty name other than Basic, Medium or Hard keeps the text's previous color.
		if(ms_Difficulty == "Basic"){
			Text_Difficulty.color = Color.green;
		}
		else if(ms_Difficulty == "Medium"){
			Text_Difficulty.color = Color.yellow;
		}
		else if(ms_Difficulty == "Hard"){
			Text_Difficulty.color = Color.red;
		}
		Text_Difficulty.text = string.Empty + ms_Difficulty;
	}
	void SpriteFade(float _val){
		mg_MissionPanel.gameObject.GetComponent<CanvasGroup>().alpha = _val;
	}
}
