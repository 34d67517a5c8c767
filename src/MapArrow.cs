/*
 * Caches the attached RectTransform on first use, logs an error if there is none, and lets callers
 * set that rect's world rotation through rotate.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
	private RectTransform _arrowRect;
	
	public RectTransform ArrowRect
	{
		get
		{
			if (!_arrowRect)
			{
				_arrowRect = GetComponent<RectTransform>();

				if (!_arrowRect) Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
			}
			
			return _arrowRect;
		}
	}

	public void rotate(Quaternion quat)
	{
		ArrowRect.rotation = quat;
	}
}
