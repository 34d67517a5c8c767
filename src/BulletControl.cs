using UnityEngine;

/// <summary>
/// The head-shot bullet that the bullet camera follows. On arrival it completes the head shot that
/// raycastfire stored, ends the bullet camera and re-arms the sniper.
/// </summary>
public class BulletControl : MonoBehaviour {

	public Vector3 _posToMove;
	public float _BulletHitValue;
	public bool isMoveBullet;
	public float _speed;

	void Update()
	{
		if (!isMoveBullet)
		{
			return;
		}
		transform.LookAt(_posToMove);
		transform.position = Vector3.MoveTowards(transform.position, _posToMove, _speed * Time.deltaTime);
		if (transform.position == _posToMove)
		{
			isMoveBullet = false;
			Bullet_Hit();
		}
	}
	void Bullet_Hit()
	{
		RaycastHit _hit = raycastfire._instance.hit;
		ZombieBehaviour _zombie = _hit.transform ? _hit.transform.GetComponentInParent<ZombieBehaviour>() : null;
		if (_zombie)
		{
			_zombie.Activate_BloodProjector(_hit);
			_zombie.ApplyDamage(100, 0);
			for (int i = 0; i < _zombie._rigid.Length; i++)
			{
				_zombie._rigid[i].AddForce(transform.forward * _BulletHitValue);
			}
		}
		if (CameraSmoothFollow._instance)
		{
			CameraSmoothFollow._instance.SetCameraMovementStatus(false, null, CameraSmoothFollow.eCameraMode.MoveCamera);
		}
		if (Sound_Manager._instance)
		{
			Sound_Manager._instance.Sound_PlayBG.Play();
		}
		genericShooter.myScript.OnShoot();
		Destroy(gameObject);
	}
}
