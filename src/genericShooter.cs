/*
 * Drives a first-person gun. Each frame it eases the main and weapon camera fields of view toward
 * targets, moves the weapon between its normal, aim and retract poses, and decides whether firing
 * is allowed from the player's running flag, retraction and ammo. fire plays effects and the fire
 * clip, makes the raycastfire component shoot, spends a round and queues a shell; an empty clip
 * leads to reload, which moves rounds from reserve into the clip. A head hit makes raycastfire
 * call CreateBullet through the static myScript, which spawns a bullet and sends the
 * CameraSmoothFollow camera after it. isBulletMoving then keeps the gun visible and holds off
 * reloads until OnShoot runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class genericShooter : MonoBehaviour {

	/// <summary>
	/// Set in Awake; with several instances, this refers to the last one to wake.
	/// </summary>
	public static genericShooter myScript;

	public Vector3 normalposition;
	public Vector3 aimposition;
	public float speed;
	private float nextField;
	private float weaponnextfield;
	public Transform player;
	public Transform weaponRoot;
	public bool twohanded;

	public AudioSource myAudioSource;
	public AudioSource fireAudioSource;
	public AudioClip emptySound;
	public AudioClip fireSound;
	public AudioClip readySound;
	public AudioClip reloadSound;

	public LayerMask mask;

	public AnimationClip fireAnim;
	public AnimationClip reloadAnim;
	public AnimationClip readyAnim;

	public float aimFOV = 45f;
	public float normalFOV = 65f;

	public float weaponnormalFOV = 32f;
	public float weaponaimFOV = 20f;

	public int ammoToReload = 20;
	public int ammo = 200;
	public int currentammo = 20;

	public GameObject shell;
	public Transform shellPos;
	public float shellejectdelay = 0.5f;
	public Transform muzzle;
	public GameObject SniperBullet;
	public Transform clipShell;
	public int projectilecount = 1;
	public float inaccuracy = 0.02f;
	public float spreadNormal = 0.08f;
	public float spreadAim = 0.02f;
	public float force = 500f;
	public float damage = 50f;
	public float range = 100f;

	private bool canaim = true;
	private bool canfire = true;
	private bool canreload = true;

	public Vector3 retractPos;

	private bool retract;

	private bool isreloading;

	public Camera weaponcamera;

	public Transform rayfirer;

	private float frame;
	private float audioTime;
	public float smoothdamping = 2f;
	public float fireAnimSpeed = 1.1f;
	
	void Awake()
	{
		myScript = this;
	}

	void Start ()
	{
		GetComponent<Animation>().Stop();

		onstart();
	
	}
	
	// Update is called once per frame
	void Update () {
		// The reload clip's normalized time and the audio position are sampled every frame so that
		// reload can resume both from the saved point instead of the start.
		audioTime = myAudioSource.time;
		frame = GetComponent<Animation>()[reloadAnim.name].normalizedTime;
		float delta = speed * Time.deltaTime;
		// Lerp with t = deltaTime × 5 closes a fixed share of the remaining gap each frame. At 60
		// fps t ≈ 0.083, so going from 65 toward 45 the first frame lands near 63.3. The weapon
		// camera eases at half that rate.
		var newfield = Mathf.Lerp(Camera.main.fieldOfView, nextField, Time.deltaTime * 5);
		var newfieldweapon = Mathf.Lerp(weaponcamera.fieldOfView, weaponnextfield, Time.deltaTime * 2);


		Camera.main.fieldOfView = newfield;
		weaponcamera.fieldOfView = newfieldweapon;

		var playercontroller = player.GetComponent<playercontroller>();

		bool running = playercontroller.running;

		if (running) 
		{
			canfire = false;
		} 

		else 
		{
			canfire = true;
		}

		// The aim and normal branches below run afterward in the same frame and set their own FOV
		// targets and poses.
		if (retract) 
		{
			canfire = false;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition,retractPos, 5* Time.deltaTime);
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
		
		}

		var sway = GetComponent<weaponSway>();
	
		// The zoom state follows the ZoomSlider value every frame, being on at 1 or above, so a
		// SetZoom call only lasts until the next Update.
		if(ZoomSlider.myScript.MySlider.gameObject.GetComponent<Slider>().value >= 1)
		{
			Is_ZoomMode = true;
		}
		else
		{
			Is_ZoomMode = false;
		}

		// canaim is cleared by setreload for the length of a reload, so the weapon cannot aim
		// mid-reload.
		if (Is_ZoomMode && canaim) 
		{
			inaccuracy = spreadAim;
			sway.doaim = true;

			transform.localPosition = Vector3.MoveTowards(transform.localPosition, aimposition, delta);

			// With no followed bullet in flight, aiming hides the gun and hand renderers and shows
			// the scope. While a bullet is followed, they are restored. A new CamSwitching
			// coroutine starts on every frame, and each one applies its state 0.05 s later.
			if (isBulletMoving == false)
			{
				StartCoroutine (CamSwitching (false, true));
			}
			else
			{
				StartCoroutine (CamSwitching (true, false));
			}
			weaponnextfield = weaponaimFOV;
			nextField = aimFOV;
			playercontroller.canrun = false;
		} 

		else 
		{
			inaccuracy = spreadNormal;
			sway.doaim = false;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, normalposition, delta);
			StartCoroutine (CamSwitching (true, false));
			weaponnextfield = weaponnormalFOV;
			nextField = normalFOV;
			playercontroller.canrun = true;
		}



	
		// With an empty clip and no reserve, firing stops and Fire1 plays the empty click;
		// canreload ends false only on a frame where Fire1 was pressed. With reserve left, reload
		// is retried every frame until an animation gap lets it start, except while a followed
		// bullet is moving.
		if (currentammo <= 0)
		{

			if (ammo <= 0)
			{
				canfire = false;
				canreload = false;

				if (Input.GetButtonDown ("Fire1")) {
					myAudioSource.PlayOneShot (emptySound);
				} 

				else {
					canreload = true;
				}
			}
			else 
			{
				canfire = false;
				if(isBulletMoving == false)
				{
					reload ();
				}
			}

		}

		// There are two firing paths: the F key, and the held Is_Fire flag set by CheckFire, which
		// also needs Is_ReadyShoot. Both still pass through fire's own check that no Animation
		// clip is playing.
		if (Input.GetKeyDown (KeyCode.F) && canfire && !isreloading)
		{
			fire ();
		}

		if(Is_Fire && Is_ReadyShoot && canfire)
		{
			fire();
		}
	}

	#region Coroutine For Gun Mesh Reset
	/// <summary>
	/// Is_CamState toggles every gun mesh renderer and the hands' SkinnedMeshRenderer, and
	/// Is_ScopeState toggles the scope object. Gun entries without a MeshRenderer are skipped.
	/// </summary>
	public IEnumerator CamSwitching(bool Is_CamState,bool Is_ScopeState)
	{
		yield return new WaitForSeconds (0.05f);
		for (int i = 0; i < GunMesh.Length; i++)
		{
			if (GunMesh [i].GetComponent<MeshRenderer> () != null)
			{
				GunMesh [i].GetComponent<MeshRenderer> ().enabled = Is_CamState;
			}
		}
		Scope.SetActive (Is_ScopeState);

		Hands.GetComponent<SkinnedMeshRenderer> ().enabled = Is_CamState;
	}
	#endregion
	#region When AnimationEvent for shooting
	/// <summary>
	/// Re-arms the held-fire path and ends the bullet-follow state. It is reached by the Invoke in
	/// fire unless CreateBullet cancels that Invoke.
	/// </summary>
	public void OnShoot()
	{
		Is_ReadyShoot = true;
		isBulletMoving = false;
	}
	#endregion
	public void SetZoom(bool Is_ZoomState)
	{
		Is_ZoomMode = Is_ZoomState;
	}

	/// <summary>
	/// Pushes this weapon's stats into raycastfire once. Later changes to inaccuracy here, such as
	/// the aim spread set in Update, reach raycastfire only when onstart runs again.
	/// </summary>
	void onstart ()
	{
		myAudioSource.Stop();	
		fireAudioSource.Stop();
		retract = false;
		var anim = weaponRoot.GetComponent<Animator>();

		anim.SetBool("twohanded",twohanded);

		var fire = rayfirer.GetComponent<raycastfire>();
		fire.inaccuracy = inaccuracy;
		fire.damage = damage;
		fire.range = range;
		fire.force = force;
		fire.projectilecount = projectilecount;

		GetComponent<Animation>().Stop();
		
		// A reload that was interrupted resumes; otherwise the ready clip and sound play from the
		// start.
		if (isreloading)
		{
			reload();
		} 
		else 
		{
		
			clipShell.gameObject.SetActive(true);


			myAudioSource.time = 0f;
			myAudioSource.clip = readySound;
			
			myAudioSource.loop = false;
			myAudioSource.volume = 1f;
			
			myAudioSource.Play();
			
			GetComponent<Animation>().Play(readyAnim.name);

			canfire = true;
		}
	}

	/// <summary>
	/// While firing is blocked or a reload runs, the input is ignored and Is_Fire keeps its
	/// previous value.
	/// </summary>
	public void CheckFire(bool Is_FireInput)
	{
		if(canfire && !isreloading)
		{
			Is_Fire = Is_FireInput;
		}
	}

	public void fire ()
	{
		// Any playing legacy clip, whether ready, fire or reload, blocks the shot, so shots are
		// spaced at least by the fire clip length divided by fireAnimSpeed.
		if(!GetComponent<Animation>().isPlaying)
		{
			Is_ReadyShoot = false;
			// Is_ReadyShoot stays false until OnShoot runs DelayForShoot seconds later.
			Invoke("OnShoot",DelayForShoot);

			var emitter = muzzle.GetComponentsInChildren<ParticleSystem>();
			foreach (var particle in emitter)
			{
				particle.Emit(1);
			}


			var hitfirer = rayfirer.GetComponent<raycastfire>();

			// SendMessage reaches raycastfire's private fire method by name. DontRequireReceiver
			// suppresses the error if nothing receives it.
			hitfirer.SendMessage("fire",SendMessageOptions.DontRequireReceiver);
		
			fireAudioSource.clip = fireSound;
			// Random.value lies in [0, 1], so the pitch varies between 0.98 and 1.08.
			fireAudioSource.pitch = 0.98f + 0.1f * Random.value;
			fireAudioSource.Play();


			GetComponent<Animation>()[fireAnim.name].speed = fireAnimSpeed;

			GetComponent<Animation>().Play(fireAnim.name);
			currentammo --;

			StartCoroutine(ejectshell(shellejectdelay));


			// Update's empty-clip branch also calls reload every frame, so a reload that is
			// refused here because an animation is playing starts once the animation ends.
			if (currentammo <= 0)
			{
				Is_Fire = false;
				reload();

				print("Reloading Here");
			}
		}

	}
	#region Custom Method
	/// <summary>
	/// Resumes at the saved point. For example, with a 2 s clip and frame 0.25, relTime is 0.5 s,
	/// so reloading stays locked for 1.5 s and the clip shell is hidden for 2 × 0.5 − 0.5 = 0.5 s.
	/// </summary>
	void reload()
	{
		if (!GetComponent<Animation>().isPlaying && canreload)
		{

			float relTime = GetComponent<Animation> () [reloadAnim.name].length * frame;
			
			StartCoroutine (setreload (GetComponent<Animation> () [reloadAnim.name].length - relTime));
			StartCoroutine (deactivateShell (GetComponent<Animation> () [reloadAnim.name].length * 0.5f - relTime));
			
			myAudioSource.clip = reloadSound;
			
			myAudioSource.loop = false;
			myAudioSource.volume = 1f;
			myAudioSource.time = audioTime;
			myAudioSource.Play ();
			
			GetComponent<Animation> () [reloadAnim.name].time = relTime;
			
			GetComponent<Animation> ().Play (reloadAnim.name);

			// Clamp with min equal to the value itself returns ammoToReload unless clip and reserve
			// together hold less, so the reserve gives only what the clip lacks and the last reload
			// takes only what remains.
			ammoToReload = Mathf.Clamp(ammoToReload , ammoToReload, ammo + currentammo);

			// With reserve 200, clip 0 and size 20, this leaves reserve 180 and clip 20. With
			// reserve 5 and clip 0, ammoToReload becomes 5, leaving reserve 0 and clip 5, and
			// ammoToReload keeps that value afterward.
			ammo -= ammoToReload - currentammo;
			currentammo = ammoToReload;
		}
	}

	private void doRetract()
	{
		retract = true;
	}

	/// <summary>
	/// Clears retraction and reruns onstart, which replays the ready clip and sound.
	/// </summary>
	private void doNormal()
	{
		retract = false;
		onstart();
	}
	#endregion


	#region IEnumerator Methods
	/// <summary>
	/// Spawns the casing after the delay and kicks it with force and torque in its own local axes.
	/// </summary>
	private IEnumerator ejectshell(float waitTime)
	{

		yield return new WaitForSeconds(waitTime);
		var shellInstance = Instantiate(shell,shellPos.transform.position, shellPos.transform.rotation);
		shellInstance.GetComponent<Rigidbody>().AddRelativeForce(20f,80f,0f);
		shellInstance.GetComponent<Rigidbody>().AddRelativeTorque(35f,45f,0f);
	}

	/// <summary>
	/// Hides the magazine object for the first part of the reload, then shows it again.
	/// </summary>
	private IEnumerator deactivateShell( float waitTime)
	{
		clipShell.gameObject.SetActive(false);
		yield return new WaitForSeconds(waitTime);
		clipShell.gameObject.SetActive(true);
	}

	/// <summary>
	/// isreloading blocks both firing paths and canaim blocks aiming until the wait ends.
	/// </summary>
	private IEnumerator setreload(float waitTime)
	{
		isreloading = true;
		canaim = false;
		yield return new WaitForSeconds(waitTime);
		isreloading = false;
		canaim = true;
	}

	#endregion
	#region Variables For Bullet
	public bool Is_Fire;
	public bool Is_ReadyShoot;
	public float DelayForShoot;
	public GameObject Gun;
	public GameObject Scope;
	public GameObject Hands;
	public GameObject[] GunMesh;

	public bool Is_ZoomMode;
	public float ZoomMiltiplier;

	[Header ("Bullet Follow Properties")]
	public GameObject Bullet;
	public Transform BulletPosition;
	public Transform[] CameraPosition;
	private bool isBulletMoving;

	public bool isRightplace;
	GameObject obj_BullettoFollow;
	#endregion
	#region Bullet Methods
	/// <summary>
	/// The bullet starts slow at speed 3 and is parented under the weapon so it travels with it.
	/// After 0.75 s, SetToMoveCamera detaches it, raises its speed to 60 and changes the camera
	/// mode. Cancelling OnShoot keeps Is_ReadyShoot false and isBulletMoving true until OnShoot is
	/// called again.
	/// </summary>
	public void CreateBullet(Vector3 posToMove)
	{
		
		isBulletMoving = true;

		GameObject obj_bullet = Instantiate(Bullet,BulletPosition.position,Quaternion.identity);
		obj_bullet.GetComponent<BulletControl>()._posToMove = posToMove;
		obj_bullet.transform.parent = BulletPosition.transform.parent;
		obj_bullet.GetComponent<BulletControl>()._BulletHitValue = 25;
		obj_bullet.GetComponent<BulletControl>().isMoveBullet = true;
		obj_bullet.GetComponent<BulletControl>()._speed = 3;
		obj_bullet.gameObject.SetActive(true);

		CancelInvoke("OnShoot");
		// Random.Range with ints excludes the upper bound, so any entry can be picked, and
		// CameraPosition must not be empty. Index 0 marks the left-side view.
		int cameraIndex = Random.Range(0,CameraPosition.Length);
		if(cameraIndex == 0)
		{
			isRightplace = false;
		}
		else
		{
			isRightplace = true;
		}
		CameraSmoothFollow._instance.transform.position = CameraPosition[cameraIndex].position;
		CameraSmoothFollow._instance.transform.rotation = CameraPosition[cameraIndex].rotation;
		CameraSmoothFollow._instance.transform.GetComponent<Camera>().fieldOfView = 15;
		obj_BullettoFollow = obj_bullet;
		if(CameraSmoothFollow._instance)
		{
			CameraSmoothFollow._instance.SetCameraMovementStatus(true,obj_bullet.transform,CameraSmoothFollow.eCameraMode.MoveCamera);
		}

		if(Sound_Manager._instance)
		{
			Sound_Manager._instance.Stop_AllSounds();
			Sound_Manager._instance.Sound_BulletMove.Play();
		}
		Invoke ("SetToMoveCamera", 0.75f);
	}
	void SetToMoveCamera()
	{
		obj_BullettoFollow.transform.parent = null;
		obj_BullettoFollow.GetComponent<BulletControl>()._speed = 60;
		if (CameraSmoothFollow._instance) {
			CameraSmoothFollow._instance.SetCameraMovementStatus(true,obj_BullettoFollow.transform,CameraSmoothFollow.eCameraMode.CP3);
		}
	}
	#endregion
}
