using UnityEngine;

public class RandomRotate : MonoBehaviour
{
	private Vector3 dir;

	private void Start()
	{
		// Spin in degrees per second, scaled by each frame's deltaTime in Update.
		dir = new Vector3(Random.Range(-50f, 50f), Random.Range(-50f, 50f), Random.Range(-50f, 50f));
	}

	private void Update()
	{
		transform.Rotate(dir * Time.deltaTime);
	}
}
