/*
 * Tilts the weapon against camera turning. Each LateUpdate measures the camera's turn rate per
 * axis, scales it down, floors it and clamps it (six times tighter while genericShooter sets
 * doaim), then eases the local rotation toward the resting rotation offset by that tilt.
 */
using UnityEngine;

public class weaponSway : MonoBehaviour {

	public float maxrotate = 15f;
	public float speed = 2f;
	public float smooth = 0.3f;
	
	public Transform myCamera;
	private Vector3 originalLocalRot;
	public bool doaim;

	public float Ytilt;
	public float Xtilt;


	private float clamp;
	private Vector3 prevRotation;

	
	// Use this for initialization
	void Start () {
	
		originalLocalRot = transform.localEulerAngles;
		prevRotation = myCamera.transform.eulerAngles;
	
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{

		if (doaim)
			clamp = maxrotate / 6;

		else
			clamp = maxrotate;

		// Euler angles wrap at 360, so each axis takes the shorter way round across 0.
		Vector3 deltaAngle = new Vector3 (Mathf.DeltaAngle (prevRotation.x, myCamera.transform.eulerAngles.x), Mathf.DeltaAngle (prevRotation.y, myCamera.transform.eulerAngles.y), 0f) / Time.deltaTime;
		prevRotation = myCamera.transform.eulerAngles;

		// Yawing at 90°/s gives 4.5, which floors to 4, within the 15 clamp; when aiming, the
		// clamp is 2.5. Floor moves negatives away from zero, so −4.5 becomes −5.
		Ytilt = deltaAngle.y / 20f;
		Xtilt = deltaAngle.x / 20f;

		Ytilt = Mathf.Floor(Ytilt);
		Xtilt = Mathf.Floor(Xtilt);


		Ytilt = Mathf.Clamp(Ytilt, -clamp, clamp);
		Xtilt = Mathf.Clamp(Xtilt, -clamp, clamp);

		Vector3 set = new Vector3 (originalLocalRot.x - Xtilt, originalLocalRot.y - Ytilt, originalLocalRot.z);

		// A zero deltaTime, such as while paused, makes the rate above non-finite, so the rotation
		// is left alone on that frame.
		if(Time.deltaTime != 0f)
		transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler(set), smooth * Time.deltaTime * speed);
	}
}
