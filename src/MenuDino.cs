/*
 * Loops the object toward mt_Pos over 15 seconds. It gives _mat a random texture from _tex at
 * start and then every 15 seconds, because ChangeTex restarts itself.
 */
using UnityEngine;
using System.Collections;

public class MenuDino : MonoBehaviour {

	public Transform mt_Pos;
	public float mf_speed;
	public Material _mat;
	public Texture[]	_tex;

	// Use this for initialization
	void Start () 
	{

		iTween.MoveTo(gameObject, iTween.Hash("position", mt_Pos, "time",15, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
		StartCoroutine(ChangeTex(0));
	}
	

	IEnumerator ChangeTex(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		int _rand = Random.Range (0, _tex.Length);
		_mat.mainTexture = _tex [_rand];
		StartCoroutine(ChangeTex(15));
	}
}
