using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An explosive barrel: a shot sets it off, killing the current wave's zombies within mf_Radius.
/// </summary>
public class BarrelManager : MonoBehaviour {

	public GameObject mg_Explosion;
	public float mf_Radius = 10.0f;

	public void Call_Explosion()
	{
		Debug.Log("---- Barrel Exploded");
		Instantiate(mg_Explosion, transform.position, Quaternion.identity);
		LevelInfo _level = GameManager._instance.scr_LevelInfo;
		// A copy, as each death takes the zombie out of the wave's list.
		List<ZombieBehaviour> _zombies = new List<ZombieBehaviour>(_level.m_LevelData.m_Waves[_level._iWavenum].mlist_Zombies);
		for (int i = 0; i < _zombies.Count; i++)
		{
			if (_zombies[i] && Vector3.Distance(_zombies[i].transform.position, transform.position) <= mf_Radius)
			{
				// Shot number 2 is neither head nor body, so no shot label shows.
				_zombies[i].ApplyDamage(_zombies[i].mf_Healthval, 2);
			}
		}
		Destroy(gameObject);
	}
}
