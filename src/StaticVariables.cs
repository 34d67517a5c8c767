using System.Collections.Generic;

/// <summary>
/// Game state carried between scenes.
/// </summary>
public class StaticVariables {

	public static int mi_CurrentLevel = 1;
	public static int mi_UnlockedLevels = 1;
	public static int mi_TotalLevels = 15;
	// 1 is sniper, 2 is assault.
	public static int mi_Guntype = 1;
	// Selected guns are 1-based.
	public static int mi_Selected_Sniper = 1;
	public static int mi_Selected_Assault = 1;
	// Each level is in exactly one list.
	public static List<int> _iSniperLevels = new List<int> { 1, 3, 4, 6, 7, 9, 12, 14 };
	public static List<int> _iAssaultLevels = new List<int> { 2, 5, 8, 10, 11, 13, 15 };
	public static int iSoundStatus = 1;
	public static int mi_TotalCoins = 0;
	// One '0' or '1' per gun; gun 1 of each type is owned from the start.
	public static string strUnlockedSnipers = "10000";
	public static string strUnlockedAssaults = "10000";
	public static string strUnlockedSniperRef = "11111";
	public static string strUnlockedAssaultRef = "11111";
	public static bool mb_ShowLevelsel;
	public static string _sSceneToLoad = "0_Menu";
}
