/*
 * Gives the minimap's inner Image a RectTransform that is looked up once and cached, and derives a
 * circular map radius from the rect's local corners.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
	private RectTransform _innerMapRect;

	public RectTransform InnerMapRect
	{
		get
		{
			if (!_innerMapRect)
				_innerMapRect = GetComponent<RectTransform>();
			
			return _innerMapRect;
		}
	}

	public float getMapRadius()
	{
		Vector3[] v = new Vector3[4];
		InnerMapRect.GetLocalCorners(v);

		float radius;

		// The smaller absolute coordinate of the bottom-left corner wins: a 200x100 rect with a
		// centred pivot has corner (-100,-50), so the radius is 50.
		if (Mathf.Abs(v[0].x) < Mathf.Abs(v[0].y)) radius = Mathf.Abs(v[0].x);
		else radius = Mathf.Abs(v[0].y);

		return radius;
	} 
}
