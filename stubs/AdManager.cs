// Stand-in for the game's door to the ad, store, social and sign-in services (not rebuilt): each call
// logs what the service would do. The store answers unpaid and the sign-in service signed out; the
// reward video counts as watched and pays.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;
	public static int LevelsUnlocked;
	public static int UpgradeUnlocked;
	// Only a test's own call sets the store to paid.
	public static bool StorePaid;

	public enum PageType { Menu, LvlSelection, Upgrade, InGame, LC, LF }
	public enum RewardType { Coins, DoubleCoins }

	void Awake ()
	{
		if (instance && instance != this)
		{
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void RunActions (PageType _page, int _level, int _value = 0)
	{
		Debug.Log ("---- Ads: actions for " + _page + " " + _level + " " + _value);
	}
	public void ShowSocialBtns () { Debug.Log ("---- Social: show buttons"); }
	public void HideSocialBtns () { Debug.Log ("---- Social: hide buttons"); }
	public void ShowMoreGames () { Debug.Log ("---- Ads: more games"); }
	public void ShowLeaderBoards () { Debug.Log ("---- Services: leaderboards"); }
	public void ShowAchievements () { Debug.Log ("---- Services: achievements"); }
	public void ShowLCMoreGames () { Debug.Log ("---- Ads: show LC more games"); }
	public void HideLCMoreGames () { Debug.Log ("---- Ads: hide LC more games"); }
	public void FacebookShare (int _id) { Debug.Log ("---- Social: share " + _id); }

	public bool IsSignedIn ()
	{
		Debug.Log ("---- Services: signed out");
		return false;
	}

	public void ShowRewardVideo (int _amount, RewardType _type)
	{
		Debug.Log ("---- Ads: reward video watched, " + _type + " " + _amount);
		if (_type == RewardType.Coins)
			StaticVariables.mi_TotalCoins += _amount;
		else
			InGameUIHandler._instance.Call_DbleRewardSuccess (_amount);
	}

	// Item 1 unlocks all upgrades, item 2 all levels, once the store has been paid.
	public void BuyItem (int _item, bool _consume = false, Action _onBought = null)
	{
		Debug.Log ("---- Store: buy item " + _item + (StorePaid ? ", paid" : ", not paid"));
		if (!StorePaid) return;
		if (_item == 1 && UpgradeManager._instance) UpgradeManager._instance.UnlockAllUpgrades ();
		if (_item == 2 && LevelSelectionHandler._instance) LevelSelectionHandler._instance.UnlockAllLvls ();
		if (_onBought != null) _onBought ();
	}
}
