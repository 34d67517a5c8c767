/*
 * Spins around its forward axis only while MenuHandler shows page 0.
 */
using UnityEngine;

public class Rotater_Obj : MonoBehaviour {

	public float RotationSpeed;

	void Update()
	{
		if(MenuHandler._instance.mi_PageID ==0)
		{
		transform.Rotate (Vector3.forward * -RotationSpeed * Time.deltaTime);
		}

	}
}
