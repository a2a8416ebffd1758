/*
 * Sets the attached light to a random intensity between 1 and 2 every frame, making it flicker.
 */
using UnityEngine;

public class RandomLight : MonoBehaviour
{
	private Light svet;

	private void Awake()
	{
		svet = GetComponent<Light>();
	}

	private void Update()
	{
		svet.intensity = Random.Range(1f, 2f);
	}
}
