/*
 * While the player is inside this trigger, the background sound object is detached from the player
 * so it stays put, and the reverb zone is on; leaving reattaches the sound and turns the zone off.
 */
using UnityEngine;

public class SoundInHouse : MonoBehaviour
{
	public GameObject soundFon;

	public GameObject player;

	public GameObject reverbZone;

	private void OnTriggerEnter(Collider coll)
	{
		if (coll.tag == "Player")
		{
			soundFon.transform.SetParent(null);
			reverbZone.SetActive(true);
		}
	}

	private void OnTriggerExit(Collider coll)
	{
		if (coll.tag == "Player")
		{
			soundFon.transform.SetParent(player.transform);
			reverbZone.SetActive(false);
		}
	}

	private void Update()
	{
	}
}
