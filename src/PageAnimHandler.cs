using UnityEngine;

/// <summary>
/// Shows a UI page with a fade in, and fades it out before hiding it.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class PageAnimHandler : MonoBehaviour {

	public float mf_TweenTime = 0.25f;

	public void Call_TweenIn()
	{
		// A tween in right after a tween out keeps the page shown.
		CancelInvoke("Disable_Page");
		gameObject.SetActive(true);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", mf_TweenTime, "easetype", iTween.EaseType.linear,
		                                       "onupdate", "SetAlpha", "onupdatetarget", gameObject));
	}
	public void Call_TweenOut()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", mf_TweenTime, "easetype", iTween.EaseType.linear,
		                                       "onupdate", "SetAlpha", "onupdatetarget", gameObject));
		Invoke("Disable_Page", mf_TweenTime);
	}
	void SetAlpha(float _val)
	{
		GetComponent<CanvasGroup>().alpha = _val;
	}
	void Disable_Page()
	{
		gameObject.SetActive(false);
	}
}
