/*
 * Casts the weapon's rays. Each frame a ray from the main camera's centre decides whether the
 * enemy health bar is shown. fire, reached by SendMessage from GenericShooter_Assault, casts
 * projectilecount randomly spread rays from this transform. Hits are routed by tag: zombie body
 * and head parts damage the ZombieBehaviour in their parents, barrels explode, and untagged
 * surfaces get an impact effect.
 */
using UnityEngine;

public class RayCastFire_Assault : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the instance awakened last.
	/// </summary>
	public static RayCastFire_Assault myScript;
	public LayerMask mask;

	[Header("Effect Region")]
	public GameObject impactnormal;
	public GameObject impactBlood;
	public GameObject BloodPart;
	public GameObject BloodPart2;
    
	public float force = 500.0f;
	public float damage = 50.0f;
	public float range = 100.0f;
	public int projectilecount = 1; //Pellets in gun
	public float inaccuracy = 0.1f;



	[Header("Upgrade Values ")]
	public float mf_DamgeVal = 20;
	public float mf_Range = 0;
	public int mi_HeadShots = 0;
	public int mi_LungShots = 0;
	public int mi_BrainShots = 0;
	public int mi_HeartShots = 0;
	public int mi_BodyShots = 0;
    

	private RaycastHit hit = new RaycastHit();
	/// <summary>
	/// Holds the result of the per-frame camera ray.
	/// </summary>
	public RaycastHit Updatehit = new RaycastHit();


	private LayerMask _mlayer = 11;

    void Awake()
    {
        myScript = this;
    }

	private void Update()
	{
		Debug.DrawRay(transform.position, transform.forward * 500.0f, Color.red);
		// The direction's length does not matter to Raycast; the ray reaches 1000 units and uses
		// the default layers.
		if (Physics.Raycast (Camera.main.transform.position, Camera.main.transform.forward * 500.0f, out Updatehit, 1000.0f)) {
			if (Updatehit.transform.tag.Contains ("Zombie")) {

                if (Updatehit.transform.GetComponentInParent<ZombieBehaviour>().mf_Healthval > 0)
                {
                    InGameUIHandler._instance.im_EnemyHealthBar.transform.parent.gameObject.SetActive(true);
                    // Health divided by 100 gives the bar's fill, so a health of 40 shows 0.4; at
                    // zero or less the bar is left as it was.
                    InGameUIHandler._instance.ShowEnemyHealthBar(Updatehit.transform.GetComponentInParent<ZombieBehaviour>().mf_Healthval / 100.0f);


                }
                
		    }
            else
            {
                InGameUIHandler._instance.im_EnemyHealthBar.transform.parent.gameObject.SetActive(false);
            }
		}
        else
        {
            InGameUIHandler._instance.im_EnemyHealthBar.transform.parent.gameObject.SetActive(false);
        }
	}



	/// <summary>
	/// Fire every projectile of the weapon
	/// </summary>
	private void fire()
	{

		// Casts one independently spread ray per pellet; a count of zero or less casts nothing.
		for (int i = 0; i < projectilecount; i++) {
            
			firebullet();

		}


	}

	/// <summary>
	/// Fire the bullet
	/// </summary>
	private void firebullet()
	{
		Vector3 direction = transform.forward;
		Vector3 updirection = transform.up;
		Vector3 rightdirection = transform.right;

		// Adds up to plus or minus inaccuracy of the up and right vectors, so with 0.08 each axis
		// tilts at most about 4.6 degrees off forward.
		Vector3 spreaddirection = direction + Random.Range(-inaccuracy, inaccuracy) * updirection
			+ Random.Range(-inaccuracy, inaccuracy) * rightdirection;
		Debug.DrawRay (transform.position, spreaddirection, Color.red);
		Ray ray = new Ray (transform.position, spreaddirection);
		if (Physics.Raycast(ray, out hit, 500.0f))
		{
            

			// Tags are checked in this order with Contains, so a tag containing both _Body and
			// _Head counts as a body hit.
			if(hit.transform.tag.Contains("_Body"))
			{
				Debug.Log ("---- Body");
				hit.transform.GetComponentInParent<ZombieBehaviour> ().MakeAlert ();

				hit.transform.GetComponentInParent<ZombieBehaviour> ().Activate_BloodProjector (hit);

				hit.transform.GetComponentInParent<ZombieBehaviour> ().ApplyDamage (mf_DamgeVal, 1);

            }
			else if(hit.transform.tag.Contains("_Head"))
			{
				hit.transform.GetComponentInParent<ZombieBehaviour> ().MakeAlert ();

				hit.transform.GetComponentInParent<ZombieBehaviour> ().Activate_BloodProjector ( hit);

				hit.transform.GetComponentInParent<ZombieBehaviour> ().ApplyDamage (100, 0);
				mi_HeadShots++;

			}
            else if (hit.transform.tag.Contains("Barrel"))
            {
                hit.transform.GetComponent<BarrelManager>().Call_Explosion();
            }
			else if (hit.transform.tag == "Untagged"){
				GameObject impactsh = Instantiate(impactnormal, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal));

				// Parenting makes the impact effect move with the object that was hit.
				impactsh.transform.parent = hit.transform;

				impactsh.transform.name = "BulletShot";
			}
		}
	}

    private void BulletFired(Vector3 posToMove)
    {

        
    }
}
