/*
 * Activates the level object matching StaticVariables.mi_CurrentLevel when Enable_Level runs. In
 * test mode, Start first writes mi_SelectedLevel and its gun type into StaticVariables.
 */
using UnityEngine;
using System.Linq;

public class LevelManager : MonoBehaviour
{
	public static LevelManager _instance;
	public bool Is_Test;
	public GameObject[] mg_Levels;
	public int[] mi_LevelTimes;
	public int mi_SelectedLevel;




	void Awake()
	{
		_instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		if(Is_Test)
		{
			StaticVariables.mi_CurrentLevel = mi_SelectedLevel;
			if(StaticVariables._iSniperLevels.Contains(mi_SelectedLevel))
			{
				StaticVariables.mi_Guntype = 1;
			}
			// Checked after the sniper list, so a level in both lists gets gun type 2.
			if(StaticVariables._iAssaultLevels.Contains(mi_SelectedLevel))
			{
				StaticVariables.mi_Guntype = 2;
			}
		}
		else
		{
		}
	}
	public void Enable_Level()
	{
		GameManager._instance.m_GameState = GameManager.e_GameState.GamePlay;
		StartCoroutine(InGameUIHandler._instance.Show_UIObj(GameManager.e_GameState.GamePlay, 0.001f));

		for(int i =0; i < mg_Levels.Length; i++)
		{
			mg_Levels[i].SetActive(false);
		}

		// Levels are numbered from 1, so level 1 uses index 0.
		mg_Levels[StaticVariables.mi_CurrentLevel-1].SetActive(true);
	}
}
