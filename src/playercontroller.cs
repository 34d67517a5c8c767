/*
 * Moves a CharacterController each physics step from raw input axes taken relative to the camera's
 * yaw, with jumping, gravity, footstep audio and Animator parameters on weaponRoot. isenabled
 * gates manual movement. mb_AutoMove instead ramps a walk speed that feeds the animation and
 * footsteps but not the controller. genericShooter reads running and writes canrun. Two health
 * values are kept: hitpoints, lowered by Damage, destroys the object at zero or below, while
 * mf_PlayerHealth, lowered by ApplyDamagetoPlayer, drives the UI and the end-of-level call.
 */
using UnityEngine;

public class playercontroller : MonoBehaviour {

	public Transform mycamera;
	private Transform reference;
	
		public float jumpHeight = 2f;
		public float jumpinterval = 1.5f;
		private float nextjump = 1.2f;
		public float gravity = 20f;
		public float rotatespeed = 4f;
	public float speed = 4f;
	public float runspeed = 8f;
	private float stepinterval;
	public AudioClip[] footSounds;
	public float dampTime = 2f;
	public float smoothSpeed = 2f;
	public float hitpoints = 100f;
	private float moveAmount;
	private float nextstep = 1f;

	private Vector3 forward = Vector3.forward;
	private Vector3 right;
	private Vector3 moveDirection = Vector3.zero;

	public Transform weaponRoot;

	private float movespeed;

	public bool running;

	public bool canrun = true;

	public AudioSource myAudioSource;

	public bool isenabled = true;
	Animator animator;

	void Awake()
	{
		// An empty scene object is used only to turn the camera's yaw into a flat forward vector.
		reference = new GameObject().transform;
	}
	
	void FixedUpdate ()
	{
		reference.eulerAngles = new Vector3(0f, mycamera.eulerAngles.y, 0f);
		forward = reference.forward;
		// Rotates forward 90° about Y: a forward of (0,0,1) gives right (1,0,0), and (1,0,0) gives
		// (0,0,−1).
		right = new Vector3(forward.z, 0f, -forward.x);

		float horizInput = Input.GetAxisRaw ("Horizontal");
		float vertInput = Input.GetAxisRaw ("Vertical");

		 animator = weaponRoot.GetComponent<Animator>();

		// The input is not normalized, so a diagonal (1,1) is √2 ≈ 1.41 long and moves that much
		// faster than a single axis.
		Vector3 direction = (horizInput * right) + (vertInput * forward);

		CharacterController controller = GetComponent <CharacterController> ();

	
		if(hitpoints <= 0)
			Destroy (gameObject);

		if (isenabled) 
		{
		

			controller.enabled = true;

			
			Vector3 velocity = controller.velocity;
			Vector3 flatvel = new Vector3 (velocity.x, 0f, velocity.z);
			float length = flatvel.magnitude;

			
		

			animator.SetBool ("grounded", controller.isGrounded);
			// Steps come further apart as speed drops: at 6 units/s the gap is 0.5 s. Zero speed
			// gives infinity, but the footstep check below needs at least 0.5.
			stepinterval = 3 / length;
			animator.SetFloat ("speed", length, dampTime, 0.2f);
		
		Vector3 normDirection = direction;

			if (controller.isGrounded) 
			{

				if (Input.GetButton ("Jump") && Time.time > nextjump) 
				{
					nextjump = Time.time + jumpinterval;
					moveDirection.y = jumpHeight;
					animator.SetBool ("jump", true);
				} 
				else {
					animator.SetBool ("jump", false);
				}

				if (length >= 0.5f && myAudioSource.isPlaying == false && Time.time > nextstep) {

					nextstep = Time.time + stepinterval;
				
					myAudioSource.clip = footSounds [Random.Range (0, footSounds.Length)];
					myAudioSource.pitch = 0.98f + 0.1f * Random.value;
					myAudioSource.Play ();

				}

			} 

			else 
			{
				moveDirection.y -= gravity * Time.deltaTime;
				// Pushing nextjump forward while airborne means a new jump is allowed only
				// jumpinterval seconds after landing.
				nextjump = Time.time + jumpinterval;
			}

			normDirection *= speed;


		
			running = false;
			moveDirection.z = normDirection.z;
			moveDirection.x = normDirection.x;

		
			if(controller.enabled)
				controller.Move (moveDirection * Time.deltaTime);

		}

		// For Auto Move
		if(mb_AutoMove)
		{
			controller.enabled = true;
			// Starting at 6 and rising 4.5 per second, the walk speed passes 8 after about 0.44 s,
			// overshooting by at most one frame's step.
			if(_walkspeed <8)
			_walkspeed += 4.5f * Time.deltaTime;
			 

			animator.SetFloat ("speed", _walkspeed, dampTime, 0.2f);


			if (_walkspeed >= 0.5f && myAudioSource.isPlaying == false && Time.time > nextstep) {
				
				stepinterval = 3 / _walkspeed;
				
				nextstep = Time.time + stepinterval;
				
				myAudioSource.clip = footSounds [Random.Range (0, footSounds.Length)];
				myAudioSource.pitch = 0.98f + 0.1f * Random.value;
				myAudioSource.Play ();
				
			}
		}
		else if (!isenabled)
		{
			controller.enabled = false;
		}
	}

	private void Damage( float damage)
	{
		hitpoints -= damage;
	}
	public float mf_PlayerHealth = 100;
	private float _walkspeed = 6;
	public bool mb_AutoMove;
	/// <summary>
	/// Each call removes 20 points, so 100 reaches 0 after five hits, and the UI receives 0.8, 0.6
	/// and so on. Once health reaches zero or below, Call_LF is scheduled 3.5 s later on every
	/// further call.
	/// </summary>
	public void ApplyDamagetoPlayer()
	{
		if(mf_PlayerHealth > 0)
		{
			mf_PlayerHealth -= 20;
		}
		InGameUIHandler._instance.UpdatePlayerHealth(mf_PlayerHealth/100f);
		if(mf_PlayerHealth <= 0)
		{
			mf_PlayerHealth = 0;
			
			GameManager._instance.Invoke("Call_LF",3.5f);
			
		}
	}

}
