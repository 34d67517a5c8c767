/*
 * Holds the game's audio sources under one persistent object. ChangeSoundState flips iSoundStatus
 * and applies it as the global listener volume, and Stop_AllSounds stops every collected child
 * source.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound_Manager : MonoBehaviour {

	public static Sound_Manager _instance;
	[Header("Default Sounds:")]
	public AudioSource Sound_Menu;
	public AudioSource Sound_PlayBG;	
	public AudioSource Sound_Upgrade;	
	public AudioSource Sound_LeveFail;
	public AudioSource Sound_Levelcomplete;
	public AudioSource Sound_LevelcompleteAnim;
	public AudioSource Sound_BulletMove;
	public AudioSource Sound_Button;	
	public AudioSource Sound_GunUnlocked;
	public AudioSource Sound_BloodSplit;		
	public AudioSource Sound_ZombieDie;	
	public AudioSource Sound_ZombieAttack;
	public List<AudioSource> mlist_Sounds;



	void Awake()
	{
		// Kept alive across scene loads; the copy in a scene loaded again removes itself.
		if (_instance && _instance != this)
		{
			Destroy (gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad (this);

		// Each child's AudioSource is appended to the serialized list, and a child without one
		// adds a null entry.
		for (int i = 0; i < transform.childCount; i++)
		{
			mlist_Sounds.Add(transform.GetChild(i).gameObject.GetComponent <AudioSource>());
		}
	}
	public void Stop_AllSounds()
	{
		for (int i = 0; i < mlist_Sounds.Count; i++)
		{
			mlist_Sounds [i].Stop ();
		}
	}
	

	public void ChangeSoundState()
	{
		// Any value other than 1 turns sound on, so the status settles to 0 or 1.
		if(StaticVariables.iSoundStatus == 1)
		{
			StaticVariables.iSoundStatus = 0;
		}
		else
		{
			StaticVariables.iSoundStatus = 1;
		}
		AudioListener.volume = StaticVariables.iSoundStatus;
	}




}
