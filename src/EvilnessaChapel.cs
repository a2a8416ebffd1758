/*
 * When the player enters the trigger, the chapel attacker appears at a random spawn point with a
 * one-in-three chance. It is hidden when the player leaves, and its head turns toward the player
 * while the player is inside.
 */
using UnityEngine;

public class EvilnessaChapel : MonoBehaviour {

	public GameObject evilnessa;
	public GameObject evilnessaHead;
	public Transform[] evilnessaPositions;

	GameObject player;

	bool inTrigger = false;

	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	void OnTriggerEnter (Collider other){
		if (other.tag == "Player") {
			inTrigger = true;
			// Integer Random.Range excludes the maximum, so rand is 0, 1 or 2, and only 1 spawns.
			int rand = Random.Range (0, 3);
			if (rand == 1) {
				int randPosition = Random.Range (0, evilnessaPositions.Length);

				evilnessa.transform.position = evilnessaPositions [randPosition].position;
				evilnessa.transform.rotation = evilnessaPositions [randPosition].rotation;

				evilnessa.SetActive (true);
			} 
		}
	}

	void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			evilnessa.SetActive (false);
			inTrigger = false;
		}
	}

	void Update () {
		if (inTrigger) {
			evilnessaHead.transform.LookAt (player.transform);
		}
	}
}
