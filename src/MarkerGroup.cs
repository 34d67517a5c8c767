/*
 * Exposes this marker group's RectTransform, fetched once through GetComponent and then cached;
 * RequireComponent makes sure the component is present.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
	private RectTransform _rectTransform;
	
	/// <summary>
	/// RectTransform of this marker group - cached
	/// </summary>
	public RectTransform MarkerGroupRect
	{
		get
		{
			if (!_rectTransform)
				_rectTransform = GetComponent<RectTransform>();
			
			return _rectTransform;
		}
	}
	
}
