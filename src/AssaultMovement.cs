using UnityEngine;

/// <summary>
/// Walks the assault player to the current wave's player position when a new wave starts.
/// </summary>
public class AssaultMovement : MonoBehaviour {

	public static AssaultMovement _instance;
	public GameObject mg_CurrentPlayer;
	public float mf_WalkSpeed = 4.0f;
	int mi_WaveNum;
	bool mb_Walking;

	void Awake()
	{
		_instance = this;
	}
	void Update()
	{
		if (!mg_CurrentPlayer || !GameManager._instance)
		{
			return;
		}
		LevelInfo _level = GameManager._instance.scr_LevelInfo;
		if (_level._iWavenum != mi_WaveNum)
		{
			mi_WaveNum = _level._iWavenum;
			mb_Walking = _level.m_LevelData.m_Waves[mi_WaveNum].mt_PlayerPos;
		}
		if (!mb_Walking)
		{
			return;
		}
		// The player's controller is child 0, as the zombies find it.
		playercontroller _controller = mg_CurrentPlayer.transform.GetChild(0).GetComponent<playercontroller>();
		Vector3 _target = _level.m_LevelData.m_Waves[mi_WaveNum].mt_PlayerPos.position;
		mg_CurrentPlayer.transform.position = Vector3.MoveTowards(mg_CurrentPlayer.transform.position, _target, mf_WalkSpeed * Time.deltaTime);
		mb_Walking = mg_CurrentPlayer.transform.position != _target;
		_controller.mb_AutoMove = mb_Walking;
	}
}
