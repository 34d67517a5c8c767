// Replacement for the minimap asset's marker (not its code): marks its object on the minimap while
// isActive and enabled; MapCanvasController places its icon.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
	internal static readonly List<MapMarker> markers = new List<MapMarker> ();
	public bool isActive = true;
	RectTransform icon;

	void Awake ()
	{
		markers.Add (this);
	}

	internal RectTransform Icon (MarkerGroup group)
	{
		if (!icon)
		{
			icon = (RectTransform)new GameObject ("Marker_" + name, typeof (RectTransform), typeof (Image)).transform;
			icon.SetParent (group.MarkerGroupRect, false);
		}
		return icon;
	}

	void OnDestroy ()
	{
		markers.Remove (this);
		if (icon) Destroy (icon.gameObject);
	}
}
