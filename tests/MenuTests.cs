/*
 * Checks the menu scene: the trip through LoadingScene to Upgrade and back with the sound and ad
 * managers surviving scene loads, page switching, the sound toggle, sign-in display, service
 * buttons, level-select locks, store-gated level choice and the level detail panel. GameTest
 * leaves AdManager.StorePaid false, so store purchases fail unless a test sets it true, as
 * ChoosingALevelGoesToUpgradeOrAsksTheStore does.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static bool Shown (string name) { return Find (name).activeSelf; }

	[Fact]
	public void SceneFlowGoesThroughLoadingAndKeepsManagers ()
	{
		Assert.Equal ("0_Menu", Engine.CurrentScene);
		// The references are held across loads; comparing them after each load shows the same
		// instances survive rather than being rebuilt.
		Sound_Manager sound = Sound_Manager._instance;
		AdManager ads = AdManager.instance;
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level 1");
		// Select_Level switches to LoadingScene at once and to Upgrade a second later.
		Assert.Equal ("LoadingScene", Engine.CurrentScene);
		Wait (1);
		Assert.Equal ("Upgrade", Engine.CurrentScene);
		Assert.True (sound && Sound_Manager._instance == sound);
		Assert.True (ads && AdManager.instance == ads);
		Do ("UpgradeManager.OnBtnClick Btn_Back");
		Wait (1);
		Assert.Equal ("0_Menu", Engine.CurrentScene);
		Assert.True (Sound_Manager._instance == sound);
	}

	[Fact]
	public void MenuPagesShowOnlyTheChosenOne ()
	{
		Wait (1);
		Transform rotater = Find ("Rotater").transform;
		Quaternion turned = rotater.rotation;
		Wait (0.2f);
		// The Rotater turns while the main page is shown and stands still while Settings is open.
		Assert.NotEqual (turned.eulerAngles, rotater.rotation.eulerAngles);
		Do ("MenuHandler.OnBtnClick Btn_Settings");
		Wait (1);
		Assert.True (Shown ("SettingsPage") && !Shown ("MainPage") && !Shown ("StorePage"));
		turned = rotater.rotation;
		Wait (0.2f);
		Assert.Equal (turned.eulerAngles, rotater.rotation.eulerAngles);
		Do ("MenuHandler.OnBtnClick Btn_StoreM");
		Wait (1.5f);
		Assert.True (Shown ("StorePage") && !Shown ("SettingsPage") && Shown ("Store"));
		// The store fades in to alpha 1, and after Btn_SetBack its alpha is back at 0.
		Assert.Equal (1, Get<CanvasGroup> ("Store").alpha);
		Do ("MenuHandler.OnBtnClick Btn_Packs");
		Wait (1);
		Assert.True (Shown ("Packs") && !Shown ("Store"));
		Assert.Equal (1, Get<CanvasGroup> ("Packs").alpha);
		Do ("MenuHandler.OnBtnClick Btn_Store");
		Wait (1);
		Assert.True (Shown ("Store"));
		Do ("MenuHandler.OnBtnClick Btn_SetBack");
		Wait (1);
		Assert.True (Shown ("MainPage") && !Shown ("StorePage"));
		Assert.Equal (0, Get<CanvasGroup> ("Store").alpha);
		Do ("MenuHandler.OnBtnClick Btn_Play");
		Assert.True (Shown ("LevelSelection"));
		Do ("MenuHandler.OnBtnClick Btn_LSBack");
		Wait (1);
		Assert.True (Shown ("MainPage") && !Shown ("LevelSelection"));
	}

	[Fact]
	public void SoundButtonFlipsStatusVolumeAndLabels ()
	{
		Wait (1);
		Do ("MenuHandler.OnBtnClick Btn_Sound");
		Wait (0.2f);
		// The first click mutes: status 0 and listener volume 0; the second restores volume 1.
		Assert.Equal (0, StaticVariables.iSoundStatus);
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Shown ("Text_SoundOff") && !Shown ("Text_SoundOn"));
		Do ("MenuHandler.OnBtnClick Btn_Sound");
		Wait (0.2f);
		Assert.Equal (1, AudioListener.volume);
		Assert.True (Shown ("Text_SoundOn") && !Shown ("Text_SoundOff"));
	}

	[Fact]
	public void SignInStateShowsAndSwaps ()
	{
		Wait (1);
		Assert.True (Shown ("spr_SignIn") && !Shown ("spr_SignOut"));
		// A sign-in response swaps to the sign-out sprite; opening Settings shows sign-in again.
		Do ("MenuHandler.OnSignedInResponse");
		Assert.True (Shown ("spr_SignOut") && !Shown ("spr_SignIn"));
		Do ("MenuHandler.OnBtnClick Btn_Settings");
		Assert.True (Shown ("spr_SignIn") && !Shown ("spr_SignOut"));
	}

	[Fact]
	public void ServiceButtonsReachTheServices ()
	{
		// Each service button is checked only through the log line it writes.
		Do ("MenuHandler.OnBtnClick Btn_MG", "MenuHandler.OnBtnClick Btn_LB", "MenuHandler.OnBtnClick Btn_Ach");
		Assert.Contains ("---- Ads: more games", logs);
		Assert.Contains ("---- Services: leaderboards", logs);
		Assert.Contains ("---- Services: achievements", logs);
		Do ("MenuHandler.OnBtnClick Btn_FreeCash");
		// Btn_FreeCash adds 1000 to a zero balance.
		Assert.Equal (1000, StaticVariables.mi_TotalCoins);
		Do ("MenuHandler.Call_UALPoup true");
		Assert.True (Shown ("UnlockAllPopup"));
		Do ("MenuHandler.Call_UALPoup false");
		Assert.False (Shown ("UnlockAllPopup"));
		Assert.True (Shown ("mg_BtnNoads"));
		// Writing the NoAds pref is enough; within 0.1 s the menu hides its no-ads button with no
		// further command.
		PlayerPrefs.SetString ("NoAds", "true");
		Wait (0.1f);
		Assert.False (Shown ("mg_BtnNoads"));
	}

	[Fact]
	public void LevelSelectShowsLocksCompletionAndNewest ()
	{
		StaticVariables.mi_UnlockedLevels = 5;
		// Host.Start after setting the count so the menu builds level selection from 5 unlocked
		// levels.
		Host.Start ();
		Do ("MenuHandler.OnBtnClick Btn_Play");
		Wait (1);
		LevelSelectionHandler select = LevelSelectionHandler._instance;
		for (int i = 0; i < 15; i++)
		{
			Assert.Equal (i >= 5, select.mlist_Locks[i].enabled);
			// Index i is level i + 1: levels 6 to 15 show locks, levels 1 to 4 show COMPLETED, and
			// level 5, the newest, gets the RecentUnlock badge and a scrollbar value of 5/15.
			Assert.Equal (i < 4 ? "COMPLETED" : "", select.mlist_LvlStatusTxt[i].text);
		}
		// The level number text has a leading space.
		Assert.Equal (" 3", select.mlist_LevelNum[2].text);
		Assert.Equal ("Level_5", Find ("RecentUnlock").transform.parent.name);
		Assert.Equal (Vector3.one, Find ("RecentUnlock").transform.localScale);
		Assert.Equal (5f / 15, select.scrollBar.value, 4);
	}

	[Fact]
	public void ChoosingALevelGoesToUpgradeOrAsksTheStore ()
	{
		StaticVariables.mi_UnlockedLevels = 3;
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level 5");
		// Level 5 is locked with 3 unlocked, so choosing it asks the store for item 2, which fails
		// while StorePaid is false.
		Assert.Contains ("---- Store: buy item 2, not paid", logs);
		Assert.False (Host.Do ("LevelSelectionHandler.UnlockAllLvls"));
		Assert.Equal (3, StaticVariables.mi_UnlockedLevels);
		AdManager.StorePaid = true;
		Do ("LevelSelectionHandler.Select_Level 5");
		// Once paid, the same choice unlocks all 15 levels, hides the unlock and no-ads buttons
		// and counts one unlock purchase.
		Assert.Equal (15, StaticVariables.mi_UnlockedLevels);
		Assert.False (Shown ("Btn_UALevels_1") || Shown ("Btn_UALevels_2") || Shown ("mg_BtnNoads"));
		Assert.Equal (1, AdManager.LevelsUnlocked);
		Do ("LevelSelectionHandler.Select_Level 2");
		Assert.Equal (2, StaticVariables.mi_CurrentLevel);
		Assert.Equal (2, StaticVariables.mi_Guntype);
		Assert.Equal ("LoadingScene", Engine.CurrentScene);
		Wait (1);
		Assert.Equal ("Upgrade", Engine.CurrentScene);
	}

	[Fact]
	public void LevelButtonsShowLockAndMission ()
	{
		StaticVariables.mi_UnlockedLevels = 4;
		Do ("MenuHandler.OnBtnClick Btn_Play");
		Wait (1.5f);
		Assert.Equal ("spr_Unlocked", Get<Image> ("Level_4").sprite.name);
		Assert.Equal ("spr_Locked", Get<Image> ("Level_5").sprite.name);
		Assert.Equal (4, StaticVariables.mi_CurrentLevel);
		Assert.Equal ("Mission 4", Get<Text> ("Text_LevelNum").text);
		Do ("Level_2:LevelDetails.SelectLevel");
		Wait (1.5f);
		Assert.Equal (2, StaticVariables.mi_CurrentLevel);
		Assert.Equal (2, StaticVariables.mi_Guntype);
		Assert.Equal ("Mission 2", Get<Text> ("Text_LevelNum").text);
		Assert.Equal ("44 %", Get<Text> ("Text_ReqFireRate").text);
		Assert.Equal ("15 %", Get<Text> ("Text_Rewards").text);
		// Level 2's detail panel: rate, reward, difficulty colour and panel colour, with only
		// Level_2's animator running.
		Assert.Equal (Color.green, Get<Text> ("Text_Difficulty").color);
		Assert.Equal (new Color (1, 0.4f, 0.2f), Get<Image> ("MissionPanel").color);
		Assert.Equal (1, Get<CanvasGroup> ("MissionPanel").alpha);
		foreach (Animator animator in MenuHandler._instance.animators)
			Assert.Equal (animator.transform.parent.name == "Level_2", animator.enabled);
		// Level 9 is locked with 4 unlocked, so selecting it keeps level 2's details.
		Do ("Level_9:LevelDetails.SelectLevel");
		Assert.Equal (2, StaticVariables.mi_CurrentLevel);
		Assert.Equal (2, StaticVariables.mi_Guntype);
		Assert.Equal ("Mission 2", Get<Text> ("Text_LevelNum").text);
	}
}
