// Replacement for the minimap asset's controller (not its code), written from this game's calls:
// each frame it turns the MapArrow by the player's yaw and places every marker in the MarkerGroup
// at its x/z offset from the player, scaled into the InnerMap's radius.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public static MapCanvasController Instance;
	public Transform playerTransform;
	public InnerMap innerMap;
	public MarkerGroup markerGroup;
	public MapArrow mapArrow;
	// World distance shown at the edge of the inner map.
	public float radarDistance = 50f;

	void Awake ()
	{
		Instance = this;
	}

	void LateUpdate ()
	{
		if (!playerTransform) return;
		mapArrow.rotate (Quaternion.Euler (0, 0, -playerTransform.eulerAngles.y));
		float radius = innerMap.getMapRadius ();
		foreach (MapMarker marker in MapMarker.markers)
		{
			RectTransform icon = marker.Icon (markerGroup);
			icon.gameObject.SetActive (marker.isActive && marker.enabled);
			Vector3 offset = marker.transform.position - playerTransform.position;
			Vector2 onMap = new Vector2 (offset.x, offset.z) * (radius / radarDistance);
			if (onMap.magnitude > radius) onMap = onMap * (radius / onMap.magnitude);
			icon.anchoredPosition = onMap;
		}
	}
}
