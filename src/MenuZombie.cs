/*
 * Moves a menu zombie sideways each frame at a speed chosen randomly when it starts. Once it
 * passes DestinationX in its walking direction, it destroys itself.
 */
using UnityEngine;

public class MenuZombie : MonoBehaviour 
{
	// VARIABLES //
	private float walkingSpeed;
	private Vector2 vector;

	private bool walkLeft; public bool WalkLeft 
	{
		get { return walkLeft; }
		set 
		{
			walkLeft = value;

			// Choosing to walk left also mirrors the object by negating its x scale; walking right
			// leaves the scale as it is.
			vector = (WalkLeft) ? Vector2.left : -Vector2.left;

			if (walkLeft) 
			{
				var scale = transform.localScale;
				scale.x = -scale.x;
				transform.localScale = scale;
			}

		}
	}

	private bool destinationSet;
	private float destinationX; public float DestinationX
	{
		get { return destinationX; }
		set { destinationX = value; destinationSet = true; }
	}

	[SerializeField]
	private float minSpeed = 3.5f;

	[SerializeField]
	private float maxSpeed = 4.5f;

	// UNITY METHODS //
	private void Start()
	{
		walkingSpeed = Random.Range(minSpeed, maxSpeed);
	}

	private void Update()
	{
		transform.Translate(vector * walkingSpeed * Time.deltaTime);

		// Without a DestinationX the zombie walks forever. For example, when walking left with
		// DestinationX set to -10, it is destroyed once its x falls below -10.
		if (destinationSet) 
		{
			if ((walkLeft && transform.position.x < destinationX) || (!walkLeft && transform.position.x > destinationX))
				Destroy(gameObject);
		}
	}

}
