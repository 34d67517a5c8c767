/*
 * Logs fixed entries of two arrays at start.
 */
using UnityEngine;

public class Test_Int : MonoBehaviour
{
	public int[,] intarray = new int[4,4]
	{
		{1,2,3,4},	
		{3,4,5,6},
		{5,6,7,8},
		{7,8,9,10}
	};
	public string[,] strarray = new string [2,4]
	{
		{"sri", "sai", "san", "sdh"}, 
		{"hai", "hello", "how", "you"}
	};
	// Use this for initialization
	void Start ()
	{
		// The last entries of rows 3 and 0 are 10 and 4, giving 40.
		Debug.Log("**** INT :::: " + intarray[3,3]* intarray[0,3]);
		Debug.Log("**** STR :::: " + strarray[1,2]);

		OutputInt (intarray [3, 3], intarray [0, 3]);
		// Row 1 entries 0 and 1 join with a space into hai hello.
		OutputStr (strarray [1, 0], strarray [1, 1]);
	}

	public void OutputInt(int a, int b)
	{
		Debug.Log("---- Multiplication Res :::: " + (a * b));
	}

	public void OutputStr(string a, string b)
	{
		Debug.Log("---- Addition Res :::: " + (a + " " + b));
	}
}
