using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the sniper's zoom slider; at full value the sniper zooms.
/// </summary>
public class ZoomSlider : MonoBehaviour {

	public static ZoomSlider myScript;
	public Slider MySlider;

	void Awake()
	{
		myScript = this;
	}
}
