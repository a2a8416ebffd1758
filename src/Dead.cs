/*
 * Kills the player through its damage handler two seconds after start, using Invoke on SetDead.
 */
using UnityEngine;

public class Dead : MonoBehaviour {

	vp_FPPlayerDamageHandler damage;

	void Start () {
		damage = GetComponent<vp_FPPlayerDamageHandler> ();

		Invoke ("SetDead", 2f);
	}

	void SetDead(){
		damage.Die();

		Debug.Log ("TestDead()");
	}

	void Update () {
	
	}
}
