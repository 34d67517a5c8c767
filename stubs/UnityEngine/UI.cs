// Stand-in for the Unity engine (not Unity's code): UI components, the navigation agent and scene
// loading, with only the members the game calls.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
	public class Slider : Behaviour
	{
		public float value;
	}
	public class Scrollbar : Behaviour
	{
		public float value;
	}
	public class ScrollRect : Behaviour { }
}

namespace UnityEngine.AI
{
	// Moves its transform straight to the destination at speed over flat ground (its height stays);
	// Stop holds it there.
	public class NavMeshAgent : Behaviour, NavMeshAgentTick
	{
		public float speed = 3.5f;
		bool hasPath, stopped;
		Vector3 destination;
		Vector3 Target { get { return new Vector3 (destination.x, transform.position.y, destination.z); } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance (transform.position, Target) : 0; } }
		public bool SetDestination (Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}
		public void Stop () { stopped = true; }
		void NavMeshAgentTick.Tick ()
		{
			if (hasPath && !stopped) transform.position = Vector3.MoveTowards (transform.position, Target, speed * Time.deltaTime);
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	// Every point is on the mesh.
	public static class NavMesh
	{
		public static bool SamplePosition (Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene is built at the end of the frame.
		public static void LoadScene (string sceneName) { Engine.RequestScene (sceneName); }
	}
}
