using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// Moves an agent between a list of targets, waiting at each one before going on to the next.
	/// </summary>
	[UnityEngine.HelpURLAttribute("http://arongranberg.com/astar/docs/class_pathfinding_1_1_patrol.php")]
	public class Patrol : MonoBehaviour {
		/// <summary>A list of all points to move between</summary>
		public Transform[] targets;

		/// <summary>Time in seconds to wait at a target before switching to the next</summary>
		public float delay;

		/// <summary>The currently moving towards target</summary>
		int index = 0;

		/// <summary>Cached agent reference</summary>
		IAstarAI agent;

		/// <summary>Time at which to switch to the next target</summary>
		float switchTime = float.PositiveInfinity;

		void Awake () {
			agent = GetComponent<IAstarAI>();
		}

		/// <summary>Sets the next target to move towards.</summary>
		void Update () {
			// No destination to move towards
			if (targets.Length == 0) {
				return;
			}

			bool search = false;

			// When the target has been reached we set up the switchTime variable to indicate
			// the point where we should switch to the next target.
			if (agent.targetReached && !agent.pathPending && float.IsPositiveInfinity(switchTime)) {
				// PositiveInfinity marks no pending switch, so the wait starts once per arrival.
				// The pathPending check keeps a stale arrival from counting.
				switchTime = Time.time + delay;
			}

			if (Time.time >= switchTime) {
				index++;
				search = true;
				switchTime = float.PositiveInfinity;
			}

			// This wraps past the last target. With 3 targets, index 3 becomes 0.
			index %= targets.Length;
			// This runs every frame, so a target that moves is followed.
			agent.destination = targets[index].position;

			if (search) {
				// A new search starts at once rather than waiting for the agent's next repath.
				agent.SearchPath();
			}
		}
	}
}
