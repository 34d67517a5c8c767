/*
 * Picks a quality level from graphics memory in megabytes: up to 512 gives 0, up to 1024 gives 3,
 * and more gives 5.
 */
using UnityEngine;

public class QualitySettingsInGame : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if(SystemInfo.graphicsMemorySize <=512)
		{
			QualitySettings.SetQualityLevel(0);
		}
		else if(SystemInfo.graphicsMemorySize <=1024)
		{
			QualitySettings.SetQualityLevel(3);
		}
		else 
		{
			QualitySettings.SetQualityLevel(5);
		}



	}
}
