using UnityEngine;

public class RandomRotate : MonoBehaviour
{
	private Vector3 dir;

	private void Start()
	{
		// The step is scaled by the first frame's deltaTime once and then applied every frame, so
		// spin speed depends on frame rate.
		dir = new Vector3(Random.Range(-50f, 50f) * Time.deltaTime, Random.Range(-50f, 50f) * Time.deltaTime, Random.Range(-50f, 50f) * Time.deltaTime);
	}

	private void Update()
	{
		base.transform.Rotate(dir);
	}
}
