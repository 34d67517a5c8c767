/*
 * Drives one zombie: a NavMeshAgent chases the target set by SetTargetforAttack, or wanders to
 * random NavMesh points when roaming, and SetZombieState turns each state change into an Animator
 * integer plus a trigger. Update re-aims the agent every frame and queues GotoPos half a second
 * later, which sets speed by behaviour and state and switches to Attack within attack range.
 * ApplyDamage lowers health and, at zero, kills the zombie, releases its rigidbodies, removes it
 * from the current wave and reports the shot type. For non-roaming behaviours, mg_TaregtObj must
 * be set before Update runs, because Update reads its transform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;


public class ZombieBehaviour : MonoBehaviour {

	public enum e_ZombieBehaviour
	{
		AttacktoPlayer,
		AttacktoCivilians,
		Roam,
	}
	/// <summary>
	/// When set, animation variants are fixed to the crawl clips and the attack distance is 2.5
	/// whatever the behaviour.
	/// </summary>
	public bool mb_CrawlBehave;

	public e_ZombieBehaviour m_ZombieBehaviour;
	public enum e_ZombieState
	{
		Idle,
		Walk,
		Run,
		Attack,
		Hurt,
		Died
	};
	public e_ZombieState m_ZombieState;
	public Animator m_Animator;
	public NavMeshAgent m_Agent;
	public float mf_Healthval;
	public float mf_WalkSpeed;
	public float mf_RunSpeed;
	[HideInInspector]
	public GameObject mg_Player;

	public GameObject mg_TaregtObj;
	private float _fdist;
	private float Yval;
	private float _fAttackdist;
	/// <summary>
	/// Set on the first switch to Attack so later GotoPos calls return early; nothing in this class
	/// clears it.
	/// </summary>
	private bool _isReached;
	private Vector3 _relativepos;
	private int _rand;
	private int totalIdleAnimation = 4;
	private int totalDeathAnimation = 5;
	private int totalWalkAnimation = 6;
	private int totalAttackAnimation = 5;
	private int totalRunAnimation = 4;
	private int totalHitAnimation = 4;
	/// <summary>
	/// Ragdoll bodies: made kinematic by MakeIdle and handed back to physics on death.
	/// </summary>
	public Rigidbody[] _rigid;
	private GameObject _bloodEffect;
	public GameObject BloodPart;

	void Start () {
		m_Animator = GetComponent<Animator> ();
		m_Agent = GetComponent<NavMeshAgent> ();
		// Applies the state chosen in the Inspector so the Animator gets its first trigger; this
		// needs m_Animator, which is fetched just above.
		SetZombieState (m_ZombieState);
		Yval = transform.position.y;
		// Civilian attackers close in to 1.2 and the others stop at 4.0; crawling overrides both
		// with 2.5.
		if (m_ZombieBehaviour == e_ZombieBehaviour.AttacktoCivilians) {
			_fAttackdist = 1.2f;
		} else {
			_fAttackdist = 4.0f;
		}
		if(mb_CrawlBehave)
			_fAttackdist = 2.5f;
	}
	public void SetTargetforAttack()
	{
		if(m_ZombieBehaviour == e_ZombieBehaviour.AttacktoCivilians)
		{
			// The civilian of the current wave, indexed by _iWavenum; Roam leaves the target
			// unchanged.
			mg_TaregtObj = GameManager._instance.scr_LevelInfo.m_LevelData.m_Waves[GameManager._instance.scr_LevelInfo._iWavenum].mg_Civilian;
		}
		else if(m_ZombieBehaviour == e_ZombieBehaviour.AttacktoPlayer)
		{
			mg_TaregtObj = GameManager.mg_CurrentPlayer;
		}
	}

	private void Update()
	{
		// The agent is off after death (Died disables it) or after MakeIdle.
		if (!m_Agent.enabled) {
			return;
		}
		if (m_ZombieBehaviour != e_ZombieBehaviour.Roam) {
			m_Agent.SetDestination (mg_TaregtObj.transform.position);
			
		}
		// A new GotoPos is queued every frame, each one firing 0.5 s later, so GotoPos runs about
		// once per frame after a half-second lag.
		Invoke ("GotoPos", 0.5f);
	}
	private void GotoPos()
	{

		if (GameManager._instance.m_GameState != GameManager.e_GameState.GamePlay) {
			return;
		}
		if (!m_Agent.enabled) {
			return;
		}
		if (m_ZombieBehaviour == e_ZombieBehaviour.AttacktoPlayer) {
			if (m_ZombieState == e_ZombieState.Run) {
				m_Agent.speed = mf_RunSpeed;
			} else {
				m_Agent.speed = mf_WalkSpeed;
			}
		}else if (m_ZombieBehaviour == e_ZombieBehaviour.AttacktoCivilians) {
			if (m_ZombieState == e_ZombieState.Run) {
				m_Agent.speed = mf_WalkSpeed;
			} else {
				// Civilian attackers move more slowly: running uses walk speed, any other state
				// walk speed divided by 1.5, so 3 becomes 2.
				m_Agent.speed = mf_WalkSpeed/1.5f;
			}
		}else if (m_ZombieBehaviour == e_ZombieBehaviour.Roam) {
			// A new wander point is chosen only when less than 1 unit of the current path is left.
			if (m_Agent.remainingDistance < 1) {
				if (m_ZombieState == e_ZombieState.Walk) {
					m_Agent.speed = mf_WalkSpeed;
				} else if (m_ZombieState == e_ZombieState.Run) {
					m_Agent.speed = mf_RunSpeed;
				}
					// A random point within 15 units of the zombie, snapped to the nearest NavMesh
					// position within 15 units on area mask 1.
					Vector3 randomDirection = Random.insideUnitSphere * 15.0f;
					randomDirection += transform.position;
					NavMeshHit hit;
					NavMesh.SamplePosition (randomDirection, out hit, 15.0f, 1);
					Vector3 finalPosition = hit.position;
					m_Agent.SetDestination (finalPosition);
			}
		}

		// Tents and trucks are large targets, so the attack distance widens to 6 once one of them
		// is the target.
		if (mg_TaregtObj && ((mg_TaregtObj.name.Contains ("Tent"))||(mg_TaregtObj.name.Contains ("Truck")))) {
			_fAttackdist = 6;
		}
		// Roamers never enter Attack here; the others stop and attack once, guarded by _isReached.
		if (m_Agent.remainingDistance <= _fAttackdist) {
			if (m_ZombieBehaviour != e_ZombieBehaviour.Roam) {
				if (_isReached) {
					return;
				}
				_isReached = true;
				m_Agent.Stop ();
				SetZombieState (e_ZombieState.Attack);
			}

		}
	}
	/// <summary>
	/// Stores the state, picks an animation variant number, writes it to that state's Animator
	/// integer and fires its trigger; Died also disables the agent, and Attack and Died play a
	/// sound when a Sound_Manager exists.
	/// </summary>
	public void SetZombieState (e_ZombieState mstate)
	{
		m_ZombieState = mstate;
		switch (m_ZombieState) {

		case e_ZombieState.Idle:
			// The integer Random.Range excludes its maximum, so 1 to 3 exclusive gives 1 or 2.
			_rand = Random.Range (1, totalIdleAnimation-1);
			m_Animator.SetInteger ("IdleValue", _rand);
			m_Animator.SetTrigger ("IdleTrigger");
			break;
		case e_ZombieState.Walk:
			if (!mb_CrawlBehave) {
				// Upright walking uses variant 1, 2 or 3, and crawling always uses 5.
				_rand = Random.Range (1, 4);
			} else {
				_rand = 5;
			}
			m_Animator.SetInteger ("WalkValue", _rand);
			m_Animator.SetTrigger ("WalkingTrigger");
			break;
		case e_ZombieState.Run:
			if (!mb_CrawlBehave) {
				// 0 or 1, since the maximum is excluded.
				_rand = Random.Range (0, 2);
			} else {
				_rand = 3;
			}
			m_Animator.SetInteger ("RunValue", _rand);
			m_Animator.SetTrigger ("RunningTrigger");
			break;
		case e_ZombieState.Attack:
			if (!mb_CrawlBehave) {
				_rand = Random.Range (0, 2);
			} else {
				_rand = 4;
			}
			m_Animator.SetInteger ("AttackValue", _rand);
			m_Animator.SetTrigger ("AttackTrigger");
			if (Sound_Manager._instance) {
				Sound_Manager._instance.Sound_ZombieAttack.Play ();
			}
				break;
		case e_ZombieState.Hurt:
			if (!mb_CrawlBehave) {
				_rand = Random.Range (0, 2);
			} else {
				_rand = 3;
			}
			m_Animator.SetInteger ("HitValue", _rand);
			m_Animator.SetTrigger ("HitTrigger");
			break;
		case e_ZombieState.Died:
			m_Agent.enabled = false;
			// Death variant 1 or 2.
			_rand = Random.Range (1, 3);
			m_Animator.SetInteger ("DeathValue", _rand);
			m_Animator.SetTrigger ("DeathTrigger");
			if (Sound_Manager._instance) {
				Sound_Manager._instance.Sound_ZombieDie.Play ();
			}
				break;
		}
	}
	/// <summary>
	/// Spawns BloodPart at the hit point with its up axis turned onto the surface normal, unless
	/// the zombie is already dead.
	/// </summary>
	public void Activate_BloodProjector(RaycastHit hit)
	{
		if (m_ZombieState == e_ZombieState.Died) {
			return;
		}
		_bloodEffect = GameObject.Instantiate (BloodPart, hit.point, 
			Quaternion.FromToRotation (Vector3.up, hit.normal));
		if (Sound_Manager._instance) {
			Sound_Manager._instance.Sound_BloodSplit.Play ();
			Sound_Manager._instance.Sound_ZombieDie.Play ();
		}
	}

	/// <summary>
	/// _shotnum 0 reports a headshot and 1 a body shot, which is also counted on the active gun's
	/// script; any other value shows no shot name.
	/// </summary>
	public void ApplyDamage(float _val, int _shotnum)
	{
		if ((GameManager._instance.m_GameState != GameManager.e_GameState.GamePlay) || (m_ZombieState == e_ZombieState.Died)
			|| (mf_Healthval <= 0)) {
			return;
		}
		if (mf_Healthval > 0) {
			mf_Healthval -= _val;
			if (m_ZombieBehaviour == e_ZombieBehaviour.AttacktoPlayer) {
				MakeAlert ();
			}
		}
		// Health is clamped to 0, so a hit of 30 on 20 health leaves 0, not -10.
		if (mf_Healthval <= 0) {
			mf_Healthval  = 0;
			SetZombieState (e_ZombieState.Died);
			// Physics takes over the ragdoll bodies, and the Animator is switched back on in case
			// MakeIdle turned it off.
			for (int i = 0; i < _rigid.Length; i++) {
				_rigid [i].isKinematic = false;
			}
			m_Animator.enabled = true;
			// The zombie leaves the current wave's list before Check_LevelTargets, so the check
			// sees the updated list.
			GameManager._instance.scr_LevelInfo.m_LevelData.m_Waves[GameManager._instance.scr_LevelInfo._iWavenum].mlist_Zombies.
			Remove(this);
			GameManager._instance.scr_LevelInfo.Check_LevelTargets ();
			switch (_shotnum) {
			case 0:
				InGameUIHandler._instance.Show_ShotName ("HeadShot");
				break;
			case 1:
				InGameUIHandler._instance.Show_ShotName ("BodyShot");
				// Gun type 1 counts on raycastfire and any other type on RayCastFire_Assault.
				if(StaticVariables.mi_Guntype == 1)
				{
					raycastfire._instance.mi_BodyShots += 1;
				}
				else
				{
					RayCastFire_Assault.myScript.mi_BodyShots += 1;
				}
				break;
			}
			// Hides the minimap marker and keeps the corpse for 5 seconds before it is destroyed.
			GetComponent<MapMarker>().isActive = false;
			GetComponent<MapMarker>().enabled = false;
			Destroy (gameObject, 5.0f);
		}
	}
	public bool IsPlayerAttack()
	{
		if(m_ZombieBehaviour == e_ZombieBehaviour.AttacktoPlayer)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Deals one hit to the target. A player attacker shows the bleed overlay for 1 second, damages
	/// the player and shakes the camera; a civilian attacker lowers the civilian's HealthChecker
	/// until it reaches 0, then goes Idle.
	/// </summary>
	public void ApplyDamagetoOthers()
	{
		if (m_ZombieBehaviour == e_ZombieBehaviour.AttacktoPlayer) {
			// The player controller sits on the first child of the current player object.
			if (GameManager.mg_CurrentPlayer.transform.GetChild (0).GetComponent<playercontroller> ().mf_PlayerHealth > 0) {
				Camera.main.GetComponent<BleedBehavior> ().enabled = true;
				Invoke ("DisableBlood", 1);
				GameManager.mg_CurrentPlayer.transform.GetChild (0).GetComponent<playercontroller> ().ApplyDamagetoPlayer ();
				iTween.ShakeRotation(Camera.main.gameObject,iTween.Hash("Z",5,"time",.1f,"easetype",iTween.EaseType.linear));
			} else {
				// The idle parameters are set directly, so m_ZombieState stays Attack.
				m_Animator.SetInteger ("IdleValue", 1);
				m_Animator.SetTrigger ("IdleTrigger");
			}
		}else if (m_ZombieBehaviour == e_ZombieBehaviour.AttacktoCivilians) {
			if (mg_TaregtObj.GetComponent<HealthChecker> ().mf_Healthval > 0) {
				mg_TaregtObj.GetComponent<HealthChecker> ().DecreaseHealth ();
			} else {
				SetZombieState (e_ZombieState.Idle);
			}
		}
	}
	private void DisableBlood()
	{
		Camera.main.GetComponent<BleedBehavior> ().enabled = false;
	}
	/// <summary>
	/// Freezes the zombie: kinematic bodies, Idle state, then Animator and agent disabled, after
	/// which Update returns early.
	/// </summary>
	public void MakeIdle()
	{
		for (int i = 0; i < _rigid.Length; i++) {
			_rigid [i].isKinematic = true;
		}
		SetZombieState (e_ZombieState.Idle);
		m_Animator.enabled = false;
		m_Agent.enabled = false;
	}

	public void MakeAlert()
	{
		// Roamers and walkers switch to Run at run speed; zombies that are already running,
		// attacking or idle are left as they are.
		if (m_ZombieBehaviour == e_ZombieBehaviour.Roam || (m_ZombieState == e_ZombieState.Walk)) {
			SetZombieState (e_ZombieState.Run);
			m_Agent.speed = mf_RunSpeed;
		}
	}
}
