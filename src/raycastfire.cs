/*
 * Fires hitscan rays from this transform and reports what sits under the screen centre. Each frame
 * Update casts from the main camera and shows the enemy health bar for a living Zombie-tagged
 * target, hiding it for anything else. fire, reached through genericShooter's SendMessage, casts
 * projectilecount spread rays. Each hit is sorted by tag in a fixed order: heads start the bullet
 * camera, bodies take damage and blood, barrels explode, and untagged surfaces get an impact
 * decal. Every tag test except Untagged uses Contains, so it matches any tag that includes the
 * text.
 */
using UnityEngine;

public class raycastfire : MonoBehaviour {



	public static raycastfire _instance;

	public LayerMask mask;
	public GameObject impactnormal;
	public GameObject BloodPart;
	public GameObject BloodPart2;

	public float force = 500f;
	public float damage = 50f;
	public float range = 100f;
	public int projectilecount = 1;
	public float inaccuracy = 0.1f;

	[Header("Upgrade Values ")]
	public float mf_Range = 0;

	public int mi_HeadShots = 0;
	public int mi_LungShots = 0;
	public int mi_BrainShots = 0;
	public int mi_HeartShots = 0;
	public int mi_BodyShots = 0;
	public float mf_DamgeVal = 50f;
	public RaycastHit hit = new RaycastHit();
	public RaycastHit Updatehit = new RaycastHit();
	void Awake()
	{
		_instance = this;
	}
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Debug.DrawRay (transform.position, transform.forward *500 , Color.red);
		// Raycast uses only the direction's heading, so the × 500 does not change the reach, which
		// the 1000 limit sets.
		if (Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward * 500, out Updatehit, 1000)) 
		{
			// A Zombie whose health is zero or less leaves the bar in whatever state it already
			// had.
			if (Updatehit.transform.tag.Contains ("Zombie"))
			{
				if (Updatehit.transform.GetComponentInParent<ZombieBehaviour> ().mf_Healthval > 0) {
					InGameUIHandler._instance.im_EnemyHealthBar.transform.parent.gameObject.SetActive (true);
					InGameUIHandler._instance.ShowEnemyHealthBar (Updatehit.transform.GetComponentInParent<ZombieBehaviour> ().mf_Healthval / 100f);
				}
			} 

			else 
			{
				InGameUIHandler._instance.im_EnemyHealthBar.transform.parent.gameObject.SetActive (false);
			}
		} 

		else 
		{
			InGameUIHandler._instance.im_EnemyHealthBar.transform.parent.gameObject.SetActive (false);
		}
	}

	private void fire()
	{
		for (int i = 0; i < projectilecount; i++)
		{
				firebullet();
		}
	}

	void firebullet()
	{
		Vector3 fwd = transform.forward;
		Vector3 up = transform.up;
		Vector3 right = transform.right;
		// Each axis is offset by up to ±inaccuracy; at 0.02 that is at most about 1.1° per axis.
		Vector3 forward = fwd + Random.Range (-inaccuracy, inaccuracy) * up + Random.Range (-inaccuracy, inaccuracy) * right;
	
		Debug.DrawRay (transform.position, forward, Color.red);
		Ray ray = new Ray (transform.position, forward);


		if (Physics.Raycast (ray,out hit,500))
		{
	
			// The head check runs first and has side effects even though it is used as a
			// condition. A head hit applies no damage here; it hands the hit point to
			// CreateBullet.
			if(ShowBulletFire(hit))
			{
				Debug.Log("FIRE COLLIDER ::"+hit.collider.name);
				BulletFired(hit.point);
			}

			else 
			if(hit.transform.tag.Contains("_Body"))
			{
				Debug.Log("---- Body");
				hit.transform.GetComponentInParent<ZombieBehaviour>().MakeAlert();
				hit.transform.GetComponentInParent<ZombieBehaviour>().Activate_BloodProjector(hit);
				hit.transform.GetComponentInParent<ZombieBehaviour>().ApplyDamage (mf_DamgeVal, 1);

			}

			else 
				if(hit.transform.tag.Contains("Barrel"))
			{
				hit.transform.GetComponent<BarrelManager>().Call_Explosion();

			}

			else if (hit.transform.tag == "Untagged")
			{
				var hitObject = Instantiate(impactnormal, hit.point ,Quaternion.FromToRotation(Vector3.up, hit.normal));
				hitObject.transform.parent = hit.transform;
				hitObject.transform.name = "BulletShot";

			}
		}
	}

	#region Call When Bullet is Shot
	private void BulletFired(Vector3 posToMove)
	{
		genericShooter.myScript.CreateBullet (posToMove);
	}
	#endregion
	#region Common Methods


	/// <summary>
	/// A head hit sets the zombie idle and counts the headshot before reporting true.
	/// </summary>
	private bool ShowBulletFire(RaycastHit _hit)
	{
		if (_hit.transform.tag.Contains ("_Head")) 
		{
			_hit.transform.GetComponentInParent <ZombieBehaviour> ().MakeIdle();
			mi_HeadShots ++;
			return true;
		}

		return false;
	}
	#endregion
}
