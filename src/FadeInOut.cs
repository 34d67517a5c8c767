/*
 * Fades a black full-screen image from opaque to clear: the Call_Fade coroutine waits _delay
 * seconds, shows im_Fade and has iTween run a value from 1 to 0 over mf_FadeTime into SetAlpha,
 * then OnFadeDone hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Full-screen fade from black back to clear.
/// </summary>
public class FadeInOut : MonoBehaviour {

	public static FadeInOut _instance;
	public Image im_Fade;
	public float mf_FadeTime = 1.0f;

	void Awake()
	{
		_instance = this;
	}
	public IEnumerator Call_Fade(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		im_Fade.gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", mf_FadeTime, "easetype", iTween.EaseType.linear,
		                                       "onupdate", "SetAlpha", "oncomplete", "OnFadeDone", "onupdatetarget", gameObject, "oncompletetarget", gameObject));
	}
	void SetAlpha(float _val)
	{
		im_Fade.color = new Color(0, 0, 0, _val);
	}
	void OnFadeDone()
	{
		im_Fade.gameObject.SetActive(false);
	}
}
