using UnityEngine;

/// <summary>
/// The bullet camera: while on, it follows the target (MoveCamera travels behind it, CP3 stays and
/// keeps looking at it). Off, the main camera is the one in use again.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour {

	public static CameraSmoothFollow _instance;
	public enum eCameraMode
	{
		MoveCamera, CP3
	}
	public eCameraMode m_CameraMode;
	public Transform mt_Target;
	public bool mb_IsMoving;
	public float mf_Distance = 1.5f;
	public float mf_Smooth = 5.0f;

	void Awake()
	{
		_instance = this;
	}
	public void SetCameraMovementStatus(bool _status, Transform _target, eCameraMode _mode)
	{
		mb_IsMoving = _status;
		mt_Target = _target;
		m_CameraMode = _mode;
		GetComponent<Camera>().enabled = _status;
	}
	void LateUpdate()
	{
		if (!mb_IsMoving || !mt_Target)
		{
			return;
		}
		if (m_CameraMode == eCameraMode.MoveCamera)
		{
			Vector3 _behind = mt_Target.position - mt_Target.forward * mf_Distance;
			transform.position = Vector3.Lerp(transform.position, _behind, mf_Smooth * Time.deltaTime);
		}
		transform.LookAt(mt_Target);
	}
}
