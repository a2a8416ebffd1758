/*
 * Plays this object's sound and moves whatever enters. The player goes to the world origin with
 * identity rotation. Objects tagged CubeRotate go to (0, 1.5, -4).
 */
using UnityEngine;

public class TriggerHor : MonoBehaviour {

    AudioSource aus;
    private vp_FPCamera m_Camera = null;
    
    // Use this for initialization
    void Awake () {

        aus = GetComponent<AudioSource>();
        // The camera is found once by the MainCamera tag and reused on every trigger.
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<vp_FPCamera>();

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // If we don't do this, the orientation of the character's camera will be reset
            m_Camera.SetRotation(m_Camera.Transform.eulerAngles, false, true);

            other.gameObject.transform.position = Vector3.zero;
            other.gameObject.transform.rotation = Quaternion.identity;

            // Set again after the move with the camera's current angles, so the view keeps its
            // orientation through the teleport.
            m_Camera.SetRotation(m_Camera.Transform.eulerAngles, false, true);

            aus.Play();
        }
        else if(other.tag == "CubeRotate")
        {
            other.gameObject.transform.position = new Vector3(0f, 1.5f, -4f);
            aus.Play();
        }
    }

}
