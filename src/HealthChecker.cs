/*
 * Tracks a protected character's health: each hit removes 10 points and a tenth of the bar and
 * plays a hurt or death animation for humans. Once health reaches zero, it schedules the
 * level-failed flow 3 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthChecker : MonoBehaviour {

	public float mf_Healthval;
	public Image im_HealthBar;
	public Animator _Animator;
	public bool _isHuman = true;
	// Use this for initialization
	void Start () {
		if (_isHuman) {
			_Animator = GetComponent<Animator> ();
		}
	}
	public void DecreaseHealth(){
		if (mf_Healthval > 0.0f) {
			mf_Healthval -= 10.0f;
			im_HealthBar.fillAmount -= 0.1f;
			if (_isHuman) {
				_Animator.SetTrigger ("Hurt");
			}
		}
		if (mf_Healthval <= 0.0f) {
			Debug.Log ("---- U Failed to Protect");
			if (_isHuman) {
				_Animator.SetBool ("Dead", true);
			}
			GameManager._instance.Invoke ("Call_LF", 3.0f);
		}
	}
}
