// Stand-in for the bleed screen effect (a renderer effect, not rebuilt): a component on the main
// camera that the game enables for a second when the player is hit. It draws nothing.
using UnityEngine;

public class BleedBehavior : MonoBehaviour
{
}
