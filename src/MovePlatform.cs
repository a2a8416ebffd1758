/*
 * Moves a platform back and forth along its x axis or spins it about y, with speed and starting
 * direction picked at random once.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour
{
	public enum direct
	{
		pos,
		rot
	}

	private float dir;

	private float speed;

	public direct directional;

	private void Awake()
	{
		// The int overload excludes the maximum, so speed is 3, 4 or 5, and rotation runs at five
		// times that, 15 to 25 degrees per second.
		speed = Random.Range(3, 6);
		if (Random.Range(0, 2) == 0)
		{
			dir = 1f;
		}
		else
		{
			dir = -1f;
		}
	}

	private void FixedUpdate()
	{
		if (directional == direct.pos)
		{
			transform.Translate(new Vector3(dir, 0f, 0f) * Time.fixedDeltaTime * speed);
			// Direction flips once world x passes 7 or -7.
			if (transform.position.x > 7f || transform.position.x < -7f)
			{
				dir *= -1f;
			}
		}
		else
		{
			transform.Rotate(new Vector3(0f, dir, 0f) * Time.fixedDeltaTime * speed * 5f);
		}
	}
}
