using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene's script: loads the scene named in StaticVariables._sSceneToLoad.
/// </summary>
public class LoadingHandler : MonoBehaviour {

	public float mf_Delay = 0.5f;

	void Start()
	{
		Invoke("Load_Scene", mf_Delay);
	}
	void Load_Scene()
	{
		Debug.Log("---- Loading :::: " + StaticVariables._sSceneToLoad);
		SceneManager.LoadScene(StaticVariables._sSceneToLoad);
	}
}
