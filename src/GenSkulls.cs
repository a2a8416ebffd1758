/*
 * Spawns four skulls under mainGO at distinct random positions; removing each used position stops
 * it being reused, so at least four positions must be listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenSkulls : MonoBehaviour {

	public GameObject takeSkull;
	public GameObject mainGO;
	public List<Transform> takeSkullPositions = new List<Transform> ();

	void Start () {
		for (var i = 0; i < 4; i ++){
			int rand = Random.Range (0, takeSkullPositions.Count);
			GameObject sk = (GameObject)Instantiate(takeSkull, takeSkullPositions[rand].position, takeSkullPositions[rand].rotation);
			sk.transform.SetParent (mainGO.transform);
            takeSkullPositions.RemoveAt(rand);
		}
	}
}
