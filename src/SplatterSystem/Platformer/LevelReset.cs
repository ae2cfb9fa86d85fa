/*
 * Reloads the active scene when the restart key is pressed or the target drops below minTargetY;
 * with no target set, only the key triggers it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SplatterSystem.Platformer
{
	public class LevelReset : MonoBehaviour
	{
		public Transform target;
		public float minTargetY = -10;

		public KeyCode restartKey = KeyCode.Escape;

		void Update()
		{
			bool keyDown = Input.GetKeyDown(restartKey);
			bool missingPlayer = target != null && target.position.y < minTargetY;

			if (keyDown || missingPlayer )
			{
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			}
		}
	}
}
