/*
 * Test1 and Test2 each log their argument after a different prefix.
 */
using UnityEngine;

public class MyPartialClass : MonoBehaviour 
{
	int[,] intarry = new int[3,2]
	{
		{1,2},{2,4},{1,3}
	};

	public void Test1(int val)
	{
		Debug.Log("---- P1 ::::" + val);
	}

	public void Test2(int val)
	{
		Debug.Log("---- P2 ::::" + val);
	}
}
