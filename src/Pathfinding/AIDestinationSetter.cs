using UnityEngine;

namespace Pathfinding {
	/// <summary>Sets the destination of an AI to the position of a specified object.</summary>
	[UnityEngine.HelpURLAttribute("http://arongranberg.com/astar/docs/class_pathfinding_1_1_a_i_destination_setter.php")]
	public class AIDestinationSetter : UnityEngine.MonoBehaviour {
		/// <summary>The object that the AI should move to</summary>
		public UnityEngine.Transform target;
		IAstarAI ai;

		void OnEnable () {
			// The agent is looked up again on every enable.
			ai = GetComponent<IAstarAI>();
			// Update the destination right before searching for a path as well.
			// This is enough in theory, but this script will also update the destination every
			// frame as the destination is used for debugging and may be used for other things by other
			// scripts as well. So it makes sense that it is up to date every frame.
			if (ai != null) ai.onSearchPath += Update;
		}

		/// <summary>
		/// Unsubscribing means a disabled setter stops changing the destination before path
		/// searches.
		/// </summary>
		void OnDisable () {
			if (ai != null) ai.onSearchPath -= Update;
		}

		/// <summary>Updates the AI's destination every frame</summary>
		void Update () {
			// A null target leaves the last destination unchanged.
			if (target != null && ai != null) ai.destination = target.position;
		}
	}
}
