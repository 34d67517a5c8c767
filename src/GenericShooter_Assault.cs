/*
 * Drives a first-person assault weapon. Each frame it eases the main and weapon camera fields of
 * view toward targets, moves the weapon between hip, aim and retracted positions, and decides
 * whether firing is allowed from the player's running flag, retraction and ammo. A shot goes
 * through fire, which plays effects, has the RayCastFire_Assault on rayfirer cast its rays, spends
 * a round and uses delayed Invoke calls to set the Animator's AnimCount back to 0. Reload moves
 * rounds from the reserve into the clip, while coroutines block aiming and fire input for a fixed
 * time. Fire input arrives through CheckFire or the F key, and zoom arrives through SetZoom.
 */
using UnityEngine;
using System.Collections;

public class GenericShooter_Assault : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so with several instances it refers to the one awakened last.
	/// </summary>
	public static GenericShooter_Assault myScript;


	public Vector3 normalposition;
	public Vector3 aimposition;
	public float speed;
	public Transform player;
	public Transform weaponRoot;
	public bool twohanded;
	public float aimFOV = 45.0f;
	public float normalFOV = 65.0f;
	public float weaponnormalFOV = 32.0f;
	public float weaponaimFOV = 20.0f;
	public AudioSource myAudioSource;
	public AudioSource fireAudioSource;

	public AudioClip emptySound;
	public AudioClip fireSound;
	public AudioClip readySound;
	public AudioClip reloadSound;
	public LayerMask mask;

	public int ammoToReload = 20;

	public AnimationClip fireAnim;
	public AnimationClip reloadAnim;
	public AnimationClip reloadClip;
	public AnimationClip readyAnim;

	public GameObject shell;
	public Transform shellPos;
	public float shellejectdelay;
	public Transform muzzle;
	public GameObject SniperBullet;


	public Transform clipShell;
	public Vector3 retractPos;

	public Camera weaponcamera;

	/// <summary>
	/// Targets that Update eases the main camera and weapon camera field of view toward; the aim
	/// branch in Update sets them again every frame.
	/// </summary>
	private float nextField;
	private float weaponnextfield;
	private bool retract = false;
	private bool isreloading = false;
	public Transform rayfirer;
	private float frame;
	private float audioTime;
	/// <summary>
	/// Set through CheckFire; while it and Is_ReadyShoot are both true, Update calls fire every
	/// frame.
	/// </summary>
	public bool Is_Fire;
	public bool Is_ReadyShoot = false;
	/// <summary>
	/// Seconds after a shot before OnShoot sets Is_ReadyShoot again; together with the AnimCount
	/// reset 0.1 s after a shot, this paces held fire.
	/// </summary>
	public float DelayForShoot;


	public GameObject Gun;
	public GameObject Scope;
	public GameObject Hands;
	public GameObject[] GunMesh;

	public bool Is_ZoomMode = false;
	public float ZoomMiltiplier;
	public GameObject PointerOnScreen;

	public bool Is_ReadyToFire;


	/// <summary>
	/// These values are copied into the RayCastFire_Assault on rayfirer only by onstart, so later
	/// changes, including the per-frame inaccuracy switch in Update, reach it only when onstart
	/// runs again.
	/// </summary>
	public int projectilecount = 1; //Pellets in gun
	public float inaccuracy = 0.02f; //Accuracy of weapon
	public float spreadNormal = 0.08f;
	public float spreadAim = 0.02f;
	public float force = 500.0f; //Amount of force to apply to hit object
	public float damage = 50.0f; //Modifiable damage
	public float range = 100.0f; //Range of effectiveness
	public float smoothdamping = 2.0f;
	public float fireAnimSpeed = 1.1f;

	public int ammo = 200; //Clips in reserve
	public int currentammo = 20; //bullets in current clip

	/// <summary>
	/// canaim is cleared by setreload during a reload; canfire is recomputed at the top of every
	/// Update.
	/// </summary>
	private bool canaim = true;
	private bool canfire = true;
	private bool canreload = true;

    void Awake()
    {
        myScript = this;
    }

	// Use this for initialization
	private void Start ()
	{
        // The HUD shows rounds in the clip over ammoToReload, the amount a reload fills the clip
        // to.
        InGameUIHandler._instance.Text_BulletCount.text = "" + currentammo + " / " + ammoToReload ;
		GetComponent<Animator>().SetInteger("AnimCount", 0);
		onstart();
		MakeReady ();
        
      
    }



	// Update is called once per frame
	private void Update ()
	{

		// Stored every frame; reload starts the reload clip at this playback offset.
		audioTime = myAudioSource.time;

		//Movement interpolation
		var step = speed*Time.deltaTime;
        
		//FOV interpolation

		var newfield = Mathf.Lerp(Camera.main.fieldOfView, nextField, Time.deltaTime * 5);
		var newfieldweapon = Mathf.Lerp(weaponcamera.fieldOfView, weaponnextfield, Time.deltaTime*2);

		Camera.main.fieldOfView = newfield;
		weaponcamera.fieldOfView = newfieldweapon;

		var playercontroller = player.GetComponent<playercontroller>();

		var running = playercontroller.running;

		// Running blocks firing; canfire goes back to true here on every frame the player is not
		// running, so the blocks below only hold for the current frame.
		if(running == true)
		{
			Debug.Log ("RUN CONTROL");
			canfire = false;
		}else
		{
			canfire = true;
		}


		// Set by doRetract and cleared by doNormal; it blocks firing and pulls the weapon toward
		// retractPos at 5 units per second.
		if(retract == true)
		{
			canfire = false;
			transform.localPosition =  Vector3.MoveTowards(transform.localPosition,  retractPos, 5.0f * Time.deltaTime);

			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
		}

		//adsControl
		var sway = GetComponent<weaponSway>();
		// Aiming needs zoom mode and canaim, so it stops during a reload. It tightens the spread,
		// moves toward aimposition at twice the normal step and stops the player from running.
		// Each branch starts a new CamSwitching coroutine every frame.
		if (Is_ZoomMode == true && canaim == true) {
			inaccuracy = spreadAim;
			sway.doaim = true;
			//Set Target localposition of aim inTmo view
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, step*2.0f);
			StartCoroutine (CamSwitching(false, true));

			weaponnextfield = weaponaimFOV;
			nextField = aimFOV;
			playercontroller.canrun = false;
		} else {
			//UnZoom Area
			inaccuracy = spreadNormal;
			sway.doaim = false;
			//Set Target localposition of aim inActive Tmo view
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, step);
			StartCoroutine (CamSwitching(true, false));

			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
			playercontroller.canrun = true;
		}


		// With an empty clip and no reserve, firing and reloading are blocked and Fire1 only plays
		// the empty click; with reserve left, reload runs.
		if(currentammo <= 0) {

			if(ammo <= 0)
			{
				canfire = false;
				canreload = false;

				if(Input.GetButtonDown ("Fire1"))
				{

					myAudioSource.PlayOneShot(emptySound);

				}else
				{
					canreload = true;
				}


			}else
			{
				reload ();
			}
		}
		// Fires on every frame F is held while allowed; fire itself only shoots while AnimCount is
		// 0, which limits the rate.
		if(Input.GetKey(KeyCode.F) && canfire && !isreloading) {
			fire()	;
		}
        if (Is_Fire && Is_ReadyShoot == true && canfire)
        {
            fire();
        }
        
    }
	/// <summary>
	/// After 0.05 s, sets every GunMesh entry that has a MeshRenderer, and the on-screen pointer,
	/// to Is_CamState; entries without a renderer are skipped.
	/// </summary>
	public IEnumerator CamSwitching(bool Is_CamState , bool Is_ScopeState)
	{
		yield return new WaitForSeconds(0.05f);
		for (int i = 0; i < GunMesh.Length; i++) {
			if (GunMesh [i].GetComponent<MeshRenderer> () != null) {
				GunMesh [i].GetComponent<MeshRenderer> ().enabled = Is_CamState;
			}
		}
		PointerOnScreen.gameObject.SetActive (Is_CamState);
	}

	/// <summary>
	/// Invoked DelayForShoot seconds after each shot so that held fire can shoot again.
	/// </summary>
	private void OnShoot()
	{
		Is_ReadyShoot = true;

	}
	/// <summary>
	/// Set true or false 
	/// </summary>
	/// <param name="Is_ZoomState">Is Zoom State.</param>
	public void SetZoom(bool Is_ZoomState)
	{
		// Only stores the flag; Update applies it on the next frame.
		Is_ZoomMode = Is_ZoomState;
	}

	/// <summary>
	/// Called from Start and doNormal. It stops both audio sources, passes twohanded to the
	/// weaponRoot Animator and copies the weapon stats to the ray firer. If a reload was under way
	/// it calls reload again; otherwise it shows the clip shell and plays the ready sound.
	/// </summary>
	private void onstart()
	{
		myAudioSource.Stop();
		fireAudioSource.Stop();
		retract = false;

		var anim = weaponRoot.GetComponent<Animator>();
		anim.SetBool("twohanded", twohanded);
		var fire = rayfirer.GetComponent<RayCastFire_Assault>();

		fire.inaccuracy = inaccuracy;
		fire.damage = damage;
		fire.range = range;
		fire.force = force;


		// projectile count in certain gun(like in sniper);
		fire.projectilecount = projectilecount;

		GetComponent<Animator>().SetInteger("AnimCount", 0);

		if(isreloading == true) {

			reload ();

		}else
		{
			clipShell.gameObject.SetActive(true);

			myAudioSource.time = 0;
			myAudioSource.clip = readySound;
			myAudioSource.loop = false;
			myAudioSource.volume = 1.0f;
			myAudioSource.Play();
			canfire = true;

		}

	}

    /// <summary>
    /// While firing is blocked or a reload runs, the input is dropped and Is_Fire keeps its
    /// previous value.
    /// </summary>
    public void CheckFire(bool Is_FireInput)
    {
        if (canfire == true && isreloading == false)
        {
            Is_Fire = Is_FireInput;
        }
        else
        {

        }
    }
    /// <summary>
    /// Make the gun ready to fire
    /// </summary>
    public void MakeReady()
    {
        Is_ReadyToFire = true;
    }


    /// <summary>
    /// Function to fire bullet
    /// </summary>
    public void fire()
    {
        // AnimCount 0 means idle: fire sets 1, reload sets 2, ReloadClip sets 3 and AnimExit sets
        // it back to 0, so no shot happens until that reset.
        if (GetComponent<Animator>().GetInteger("AnimCount") == 0)
        { 
            Is_ReadyToFire = false;
            Is_ReadyShoot = false;
            Invoke("OnShoot", DelayForShoot);
            
       
            var emitter = muzzle.GetComponentsInChildren<ParticleSystem>();
            foreach (var particle in emitter)
            {
                particle.Emit(1);
            }
            var rayfire = rayfirer.GetComponent<RayCastFire_Assault>();
            // SendMessage reaches the private fire method of RayCastFire_Assault;
            // DontRequireReceiver suppresses the error if nothing handles it.
            rayfire.SendMessage("fire", SendMessageOptions.DontRequireReceiver);

            fireAudioSource.clip = fireSound;
            // Random.value lies in 0..1, so the pitch varies between 0.98 and 1.08 per shot.
            fireAudioSource.pitch = 0.98f + Random.value * 0.1f;
            fireAudioSource.Play();

            GetComponent<Animator>().SetInteger("AnimCount", 1);

            currentammo--;
            InGameUIHandler._instance.Text_BulletCount.text = "" + currentammo + " / " + ammoToReload;

            StartCoroutine("ejectshell", shellejectdelay);
            // On the last round, held fire stops and reload starts at once; here AnimExit and
            // MakeReady are left to ReloadClip.
            if(currentammo <= 0)
            {
                Is_Fire = false;
                reload();
                print("Reloading Here");
            }
            else
            {
                Invoke("AnimExit", 0.1f);
                Invoke("MakeReady", 0.2f);
                
            }
        }

    }

    public void AnimExit()
    {
        GetComponent<Animator>().SetInteger("AnimCount", 0);
    }

    /// <summary>
    /// setreload blocks fire input and aiming for 1.35 s, deactivateShell hides the clip shell for
    /// 1.5 s, and ReloadClip runs 0.75 s in.
    /// </summary>
    public void reload()
    {
        StartCoroutine("setreload", 1.35f);
        StartCoroutine ("deactivateShell", 1.5f);

        myAudioSource.clip = reloadSound;
        myAudioSource.loop = false;
        myAudioSource.volume = 1.0f;
        myAudioSource.time = audioTime;
        myAudioSource.Play();
        GetComponent<Animator>().SetInteger("AnimCount", 2);
        Invoke("ReloadClip", 0.75f);


        // Because the min argument equals the value, this yields the smaller of ammoToReload and
        // the rounds left in clip and reserve together. The reserve gives only what the clip lacks:
        // ammoToReload 20 with 5 in the clip and ammo 12 gives 17, and ammo then drops to 0. The
        // lowered value is kept for later reloads.
        ammoToReload  = Mathf.Clamp(ammoToReload, ammoToReload, ammo + currentammo);
        ammo -= ammoToReload - currentammo;

        // Fills the clip to ammoToReload, which may have been lowered just above.
        if(currentammo != ammoToReload)
        {
            currentammo = ammoToReload;
        }
        InGameUIHandler._instance.Text_BulletCount.text = "" + currentammo + " / " + ammoToReload;

    }

	/// <summary>
	/// Runs 0.75 s into a reload and AnimExit follows 1 s later, so fire can shoot again about 1.75
	/// s after the reload began, while isreloading already clears at 1.35 s.
	/// </summary>
	public void ReloadClip()
	{
		GetComponent<Animator>().SetInteger("AnimCount", 3);
        Invoke("AnimExit", 1.0f);
        Invoke("MakeReady", 1.0f);
	}

	private void doRetract()
	{
		retract = true;
	}

	/// <summary>
	/// Besides clearing retract, reruns onstart, so the stats are copied again and the ready sound
	/// plays.
	/// </summary>
	private void doNormal()
	{
		retract = false;
		onstart();
	}

	//Shell Delay
	private IEnumerator deactivateShell(float waitTime)
	{
		clipShell.gameObject.SetActive(false);
		yield return new WaitForSeconds(waitTime);
		clipShell.gameObject.SetActive(true);
	}

	/// <summary>
	/// After the delay, spawns a shell at shellPos and pushes and spins it with fixed relative
	/// force and torque; the shell prefab needs a Rigidbody.
	/// </summary>
	private IEnumerator ejectshell(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		var shellInstance = Instantiate(shell, shellPos.transform.position, shellPos.transform.rotation);
		shellInstance.GetComponent<Rigidbody>().AddRelativeForce(20.0f, 80.0f, 0.0f);
		shellInstance.GetComponent<Rigidbody>().AddRelativeTorque(35.0f, 45.0f, 0.0f);

    }

	/// <summary>
	/// While this runs, isreloading blocks F-key fire and CheckFire, and canaim blocks aiming.
	/// </summary>
	private IEnumerator setreload(float waitTime)
	{
		isreloading = true;
		canaim = false;
		yield return new WaitForSeconds(waitTime);
		isreloading = false;
		canaim = true;
	}
}
