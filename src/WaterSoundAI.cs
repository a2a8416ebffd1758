/*
 * Moves this object along z with the player while the player's z is between 15 and 106, keeping
 * its own x and y.
 */
using UnityEngine;

public class WaterSoundAI : MonoBehaviour {

    public Transform Player;

    // Update is called once per frame
    void Update () {
		if ((Player.position.z >= 15f))
            {
            if (Player.position.z <= 106f)
                {
                        transform.position = new Vector3(transform.position.x, transform.position.y, Player.position.z);
                }
            }
    }
}
