/*
 * Drives the upgrade screen through the GameTest helpers. Do fires named button or handler calls,
 * Wait lets time pass, and Find or Get read the resulting scene objects. Each test sets
 * StaticVariables first, then opens the upgrade page through the menu. It checks which gun models,
 * buttons and labels show as the player steps through guns, buys or unlocks them, and leaves
 * through the store or Back. Purchases are checked on the coin total and on the unlock strings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests : GameTest
{
	/// <summary>
	/// Reads only the object's own active flag, so a child can count as shown while a parent is
	/// hidden.
	/// </summary>
	static bool Shown (string name) { return Find (name).activeSelf; }

	static void ToUpgrade (int level)
	{
		// Unlocks every level so any level can be selected; the 2.5 second wait lets the screen
		// change finish before asserts read it.
		StaticVariables.mi_UnlockedLevels = StaticVariables.mi_TotalLevels;
		Do ("MenuHandler.OnBtnClick Btn_Play", "LevelSelectionHandler.Select_Level " + level);
		Wait (2.5f);
	}

	/// <summary>
	/// Clicks Next with no wait between clicks, then waits once; each click steps one gun, as
	/// SniperModel_1 to SniperModel_2 shows.
	/// </summary>
	static void Next (int times)
	{
		for (int i = 0; i < times; i++) Do ("UpgradeManager.OnBtnClick Btn_NextUpgrade");
		Wait (1);
	}

	[Fact]
	public void BrowsingStepsTheGunsWithTheirStatsAndButtons ()
	{
		ToUpgrade (3);
		Assert.True (Shown ("Upgrade_Page") && !Shown ("Upgrade_Assault"));
		Assert.True (Shown ("SniperModel_1") && !Shown ("SniperModel_2"));
		Assert.True (Shown ("mg_BtnNextS") && !Shown ("mg_BtnPrevS"));
		Assert.Equal ("Hunter", Get<Text> ("Text_SniperGunName").text);
		Assert.Equal ("60 %", Get<Text> ("Text_SniperAccuracy").text);
		Assert.Equal ("4s", Get<Text> ("Text_SniperReloadTime").text);
		Assert.Equal (0.8f, Get<Image> ("im_SniperReloadTime").fillAmount, 4);
		Assert.False (Shown ("mg_BtnBuy_S") || Shown ("mg_BtnYoutube_S"));
		Assert.True (Shown ("WarnPanel"));
		Assert.Equal ("Gun Upgrade is recommended", Get<Text> ("Text_Warnmsg").text);
		Next (1);
		Assert.True (Shown ("SniperModel_2") && !Shown ("SniperModel_1") && Shown ("mg_BtnPrevS"));
		Assert.True (Shown ("mg_BtnYoutube_S") && !Shown ("mg_BtnBuy_S"));
		// Two Prev clicks from the second gun end on the first gun, with the Prev button hidden.
		Do ("UpgradeManager.OnBtnClick Btn_PrevUpgrade", "UpgradeManager.OnBtnClick Btn_PrevUpgrade");
		Wait (1);
		Assert.True (Shown ("SniperModel_1") && !Shown ("mg_BtnPrevS"));
		Next (4);
		Assert.Equal ("Reaper", Get<Text> ("Text_SniperGunName").text);
		Assert.True (Shown ("mg_BtnBuy_S") && !Shown ("mg_BtnNextS"));
		Assert.Equal ("8000", Get<Text> ("Text_SniperCost").text);

		Do ("UpgradeManager.OnBtnClick Btn_Back");
		Wait (1);
		// Set before level 2 is selected, which opens the assault page, so AssaultModel_3 and its
		// name show this preselected gun.
		StaticVariables.mi_Selected_Assault = 3;
		Do ("LevelSelectionHandler.Select_Level 2");
		Wait (2);
		Assert.True (Shown ("Upgrade_Assault") && !Shown ("Upgrade_Page"));
		Assert.True (Shown ("AssaultModel_3"));
		Assert.Equal ("Storm", Get<Text> ("Text_AssaultGunName").text);
	}

	[Fact]
	public void BuyingSpendsCoinsOrAsksTheStore ()
	{
		// 3500 coins minus the third gun's price leaves the asserted 500, so that gun costs 3000.
		StaticVariables.mi_TotalCoins = 3500;
		ToUpgrade (1);
		Next (2);
		Do ("UpgradeManager.OnBtnClick Btn_Buy");
		Assert.Equal (500, StaticVariables.mi_TotalCoins);
		Assert.Equal ("10100", StaticVariables.strUnlockedSnipers);
		Assert.True (Shown ("AppreciationPanel") && !Shown ("mg_BtnBuy_S"));
		Next (1);
		Do ("UpgradeManager.OnBtnClick Btn_Play");
		// With the store unpaid, the purchase only logs, and neither the unlock string nor the
		// scene changes.
		Assert.Contains ("---- Store: buy item 1, not paid", logs);
		Assert.Equal ("10100", StaticVariables.strUnlockedSnipers);
		Assert.Equal ("Upgrade", Engine.CurrentScene);
		Do ("UpgradeManager.OnBtnClick Btn_PrevUpgrade", "UpgradeManager.OnBtnClick Btn_PrevUpgrade", "UpgradeManager.OnBtnClick Btn_Youtube");
		// The YouTube unlock lands after a delay: the string is unchanged at 0.5 s, and the second
		// gun's flag is set by 1.5 s.
		Wait (0.5f);
		Assert.Equal ("10100", StaticVariables.strUnlockedSnipers);
		Wait (1);
		Assert.Equal ("11100", StaticVariables.strUnlockedSnipers);
		Assert.False (Shown ("mg_BtnYoutube_S"));

		// Host.Do returns false, and nothing unlocks while the store is unpaid.
		Assert.False (Host.Do ("UpgradeManager.UnlockAllUpgrades"));
		Assert.Equal ("11100", StaticVariables.strUnlockedSnipers);
		// With StorePaid set, buying on this gun unlocks every sniper and assault gun and hides
		// all unlock-all buttons.
		AdManager.StorePaid = true;
		Next (2);
		Do ("UpgradeManager.OnBtnClick Btn_Buy");
		Assert.Equal ("11111", StaticVariables.strUnlockedSnipers);
		Assert.Equal ("11111", StaticVariables.strUnlockedAssaults);
		Assert.False (Shown ("Btn_UnlockAllUpgrades_0") || Shown ("Btn_UnlockAllUpgrades_1") || Shown ("mg_BtnStoreUnlockUp"));
		Assert.Equal (1, AdManager.UpgradeUnlocked);
	}

	[Fact]
	public void StoreOpensOverTheGunsAndBackLeadsToLevelSelect ()
	{
		ToUpgrade (1);
		Do ("UpgradeManager.OnBtnClick Btn_StoreM");
		Wait (1);
		Assert.False (Shown ("SniperModel_1"));
		Assert.True (Shown ("Upgrade_Store") && !Shown ("Upgrade_Page") && Shown ("Store"));
		// The store must be fully faded in after the one second wait.
		Assert.Equal (1, Get<CanvasGroup> ("Store").alpha);
		Do ("UpgradeManager.OnBtnClick Btn_Packs");
		Wait (0.5f);
		Assert.True (Shown ("Packs") && !Shown ("Store"));
		Do ("UpgradeManager.OnBtnClick Btn_Store");
		Wait (0.5f);
		Assert.True (Shown ("Store") && !Shown ("Packs"));
		Do ("UpgradeManager.OnBtnClick Btn_BackStore");
		Wait (1.5f);
		Assert.True (Shown ("Upgrade_Page") && !Shown ("Upgrade_Store") && Shown ("SniperModel_1"));
		Do ("UpgradeManager.OnBtnClick Btn_Back");
		Wait (1);
		Assert.Equal ("0_Menu", Engine.CurrentScene);
		Assert.True (Shown ("LevelSelection"));
	}
}
