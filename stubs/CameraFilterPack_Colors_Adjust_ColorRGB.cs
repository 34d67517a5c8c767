// Stand-in for the colour-adjust camera filter (a renderer effect, not rebuilt): a component on the
// main camera that the game enables while X-ray is on. It draws nothing.
using UnityEngine;

public class CameraFilterPack_Colors_Adjust_ColorRGB : MonoBehaviour
{
}
