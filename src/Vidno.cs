/*
 * Tracks in visible whether any camera currently renders this object.
 */
using UnityEngine;

public class Vidno : MonoBehaviour {
    public bool visible = false;

    public void OnBecameVisible()
    {
        visible = true;
    }

    public void OnBecameInvisible()
    {
        visible = false;
    }
}
