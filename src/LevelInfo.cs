/*
 * Counts zombie targets wave by wave. Awake picks the player type, shows the total zombie children
 * of all waves, and opens wave 0. Each Check_LevelTargets call counts one target off the current
 * wave. An emptied wave either ends the level with state LC or advances _iWavenum and rebuilds the
 * next wave. Every method indexes waves by _iWavenum.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfo : MonoBehaviour
{
	public static LevelInfo _instance;
	public enum e_PlayerType
	{
		None,Sniper,Assault
	}
	public e_PlayerType	m_PlayerType;
	[System.Serializable]
	public class Waves
	{
		public GameObject 	mg_WaveObj;
		public GameObject 	mg_ZombieObj;
		public List<ZombieBehaviour> mlist_Zombies;
		public Transform    mt_PlayerPos;
		public int			mi_TargetsinWaves;
		public GameObject mg_Civilian;
	}
	[System.Serializable]
	public class LevelData
	{
		public Waves[] m_Waves;
		public bool mb_XRayMode;
	}
	public LevelData m_LevelData;
	public int _itemp;


	public GameObject mg_Chopper;
	public bool mb_ChopperBased;
	public int _iWavenum;
	int _iKilledCount;
	void Awake()
	{
		_instance = this;

		// Any mi_Guntype other than 1 or 2 leaves the inspector value in place.
		if(StaticVariables.mi_Guntype == 1)
		{
			m_PlayerType = e_PlayerType.Sniper;
		}
		else if(StaticVariables.mi_Guntype == 2)
		{
			m_PlayerType = e_PlayerType.Assault;
		}


		// Adds onto the serialized _itemp, so waves with 3 and 4 zombie children show 7 when it
		// starts at 0.
		for (int i = 0; i < m_LevelData.m_Waves.Length; i++)
		{
			_itemp += m_LevelData.m_Waves[i].mg_ZombieObj.transform.childCount;
		}
		InGameUIHandler._instance.Text_TtlTargets.text = "" + _itemp;

		Set_Target();

	}
	public void Set_Target()
	{
		m_LevelData.m_Waves[_iWavenum].mg_WaveObj.SetActive(true);
		// Appends without clearing, so running this twice for one wave lists each zombie twice.
		// The target count then equals the whole list size, e.g. 5 children give 5.
		for (int i = 0; i < m_LevelData.m_Waves[_iWavenum].mg_ZombieObj.transform.childCount; i++)
		{
			m_LevelData.m_Waves[_iWavenum].mlist_Zombies.Add(m_LevelData.m_Waves[_iWavenum].mg_ZombieObj.transform.GetChild(i).transform.gameObject.GetComponent<ZombieBehaviour>());
		}
		m_LevelData.m_Waves[_iWavenum].mi_TargetsinWaves = m_LevelData.m_Waves[_iWavenum].mlist_Zombies.Count;
	}
	public void Check_LevelTargets()
	{
		// Calls after the wave reaches zero fall through without counting.
		if(m_LevelData.m_Waves[_iWavenum].mi_TargetsinWaves > 0)
		{
			m_LevelData.m_Waves[_iWavenum].mi_TargetsinWaves --;

			_iKilledCount ++;
			InGameUIHandler._instance.Text_CurrentTargets.text = "" + _iKilledCount;
			iTween.PunchScale(InGameUIHandler._instance.mg_TargetPanel.gameObject,iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.5f));


			if(m_LevelData.m_Waves[_iWavenum].mi_TargetsinWaves == 0)
			{
				// This is the last wave when its index is Length minus one, e.g. index 2 of 3. The
				// state check keeps LC from firing twice or replacing LF.
				if(m_LevelData.m_Waves.Length == _iWavenum+1)
				{


					if(GameManager._instance.m_GameState !=GameManager.e_GameState.LC&& GameManager._instance.m_GameState !=GameManager.e_GameState.LF )
					{
						GameManager._instance.m_GameState = GameManager.e_GameState.LC;


						StartCoroutine(InGameUIHandler._instance.Show_UIObj(GameManager.e_GameState.LC, 4f));
					}

				}
				else
				{
					StartCoroutine(FadeInOut._instance.Call_Fade(0.1f));

					// Advanced before Set_Target and AssignPlayer, since both read the new index.
					_iWavenum ++;
					Set_Target();
					AssignPlayer();
					Debug.Log("---- Activate Next Wave :::: " + _iWavenum);
				}

			}



		}
		else
		{
			
		}
	}
	public void AssignPlayer()
	{
		// Only the current wave's zombies get the player, set before SetTargetforAttack runs on
		// each.
		for(int i =0; i < m_LevelData.m_Waves[_iWavenum].mlist_Zombies.Count; i++)
		{
			m_LevelData.m_Waves[_iWavenum].mlist_Zombies[i].mg_Player = GameManager.mg_CurrentPlayer;
			m_LevelData.m_Waves[_iWavenum].mlist_Zombies[i].SetTargetforAttack();
		}
	}
	public void Call_XRayMode(bool _isActive)
	{
		GameManager._instance.mb_XRayOn = _isActive;
	}
	
	
}
