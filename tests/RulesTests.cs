/*
 * Checks the game's rules on edge values: buying a gun with coins equal to its cost, reloads
 * limited by the reserve, level-complete pay and which level unlocks the next, when a level fail
 * is allowed, shots outside play, and the display with every level unlocked. Tests set statics
 * directly, then call the game's handlers so each rule is checked on exact numbers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void AssaultPurchaseNeedsCoinsAtLeastTheCost ()
	{
		StaticVariables.mi_TotalCoins = 2500;
		StaticVariables.mi_UnlockedLevels = 15;
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level 2");
		Wait (2.5f);
		// Two Btn_NextUpgrade clicks reach the third assault; with 2500 coins the purchase
		// succeeds and leaves exactly 0, so the cost equals the coins.
		Do ("UpgradeManager.OnBtnClick Btn_NextUpgrade", "UpgradeManager.OnBtnClick Btn_NextUpgrade", "UpgradeManager.OnBtnClick Btn_Buy");
		Assert.Equal (0, StaticVariables.mi_TotalCoins);
		Assert.Equal ("10100", StaticVariables.strUnlockedAssaults);
		Assert.Equal ("10000", StaticVariables.strUnlockedSnipers);
		// With no coins left, the next purchase goes to the store and the unlock string is
		// unchanged.
		Do ("UpgradeManager.OnBtnClick Btn_NextUpgrade", "UpgradeManager.OnBtnClick Btn_Buy");
		Assert.Equal ("10100", StaticVariables.strUnlockedAssaults);
		Assert.Contains ("---- Store: buy item 1, not paid", logs);
	}

	[Fact]
	public void ReloadTakesOnlyWhatTheReserveHolds ()
	{
		PlayLevel (1);
		genericShooter sniper = genericShooter.myScript;
		sniper.ammo = 3;
		sniper.currentammo = 0;
		Wait (0.1f);
		// With 3 in reserve, reloading an empty magazine moves only those 3.
		Assert.Equal (3, sniper.currentammo);
		Assert.Equal (0, sniper.ammo);
		Host.Start ();
		PlayLevel (2);
		GenericShooter_Assault assault = GenericShooter_Assault.myScript;
		assault.ammo = 12;
		assault.currentammo = 0;
		Wait (0.1f);
		Assert.Equal (12, assault.currentammo);
		Assert.Equal (0, assault.ammo);
		Assert.Equal ("12 / 12", Get<Text> ("Text_BulletCount").text);
		assault.currentammo = 10;
		// With the reserve empty, a reload leaves 10 of 12 unchanged.
		Do ("InGameUIHandler.OnBtnClick Btn_AssaultReload");
		Assert.Equal (10, assault.currentammo);
	}

	[Fact]
	public void LevelCompletePaysShotsAndUnlocksOnlyFromTheNewestLevel ()
	{
		PlayLevel (5);
		RayCastFire_Assault.myScript.mi_HeadShots = 2;
		RayCastFire_Assault.myScript.mi_BodyShots = 3;
		StaticVariables.mi_UnlockedLevels = 6;
		Do ("InGameUIHandler.Show_LCProperties");
		// Two head and three body shots on level 5 pay 2250; with level 6 already unlocked, the
		// count stays at 6.
		Assert.Equal (2250, StaticVariables.mi_TotalCoins);
		Assert.Equal (6, StaticVariables.mi_UnlockedLevels);
		StaticVariables.mi_UnlockedLevels = 5;
		Do ("InGameUIHandler.Show_LCProperties");
		// With 5 unlocked the same payout adds another 2250 and raises the count to 6, so only the
		// newest level unlocks the next.
		Assert.Equal (4500, StaticVariables.mi_TotalCoins);
		Assert.Equal (6, StaticVariables.mi_UnlockedLevels);
	}

	[Fact]
	public void LevelFailOnlyFollowsPlayOrPause ()
	{
		PlayLevel (1);
		GameManager._instance.m_GameState = GameManager.e_GameState.LC;
		Do ("GameManager.Call_LF");
		Wait (1.5f);
		// Call_LF is ignored in LC but opens the fail page from Pause.
		Assert.Equal (GameManager.e_GameState.LC, GameManager._instance.m_GameState);
		Assert.False (Find ("LevelFail").activeSelf);
		GameManager._instance.m_GameState = GameManager.e_GameState.Pause;
		Do ("GameManager.Call_LF");
		Wait (1.5f);
		Assert.True (Find ("LevelFail").activeSelf);
	}

	[Fact]
	public void ShotsOutsidePlayDoNoDamage ()
	{
		PlayLevel (1);
		Do ("GameManager.Show_Objective", "aim Zombie_1_Body", "GameManager.CheckFire true", "GameManager.CheckFire false");
		Assert.Contains ("---- Body", logs);
		// While the objective page is up, the hit is logged but Zombie_1 keeps all 100 health.
		Assert.Equal (100, Get<ZombieBehaviour> ("Zombie_1").mf_Healthval);
	}

	[Fact]
	public void AllLevelsUnlockedMarksTheLastCompletedAndHidesUnlockButtons ()
	{
		StaticVariables.mi_UnlockedLevels = 15;
		Host.Start ();
		// With all 15 unlocked, level 15 shows COMPLETED, the unlock buttons hide and the store
		// unlock button shows.
		Assert.Equal ("COMPLETED", LevelSelectionHandler._instance.mlist_LvlStatusTxt[14].text);
		Assert.Contains ("---- Last LVL", logs);
		Assert.False (Find ("Btn_UALevels_1").activeSelf || Find ("Btn_UALevels_2").activeSelf);
		Assert.True (Find ("mg_BtnStoreUnlockUp").activeSelf);
	}
}
