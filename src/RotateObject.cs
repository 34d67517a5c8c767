using UnityEngine;

public class RotateObject : MonoBehaviour 
{
	public float RoteationSpeed;
	public bool mb_ZAxis;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Spins about the object's own up axis; mb_ZAxis is not read here.
		transform.Rotate(Vector3.up * RoteationSpeed * Time.deltaTime);

	
	}
}
