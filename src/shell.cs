using UnityEngine;

/// <summary>
/// Spent casing that removes itself after waitTime and plays one random impact sound at a time.
/// </summary>
public class shell : MonoBehaviour {

	public AudioSource myAudioSource;
	public AudioClip[] shellsounds;
	public float waitTime = 2f;

	// Use this for initialization
	void Start () {

		Destroy(gameObject,waitTime);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		if(myAudioSource.isPlaying == false)
		{
			myAudioSource.clip = shellsounds[Random.Range(0,shellsounds.Length)];
			myAudioSource.Play();
		}
	}
}
