/*
 * Sets localized target labels at start. On the player's first entry it runs a delayed dialog: the
 * line appears after two seconds, clears fifteen seconds later, and then this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TriggerStart : MonoBehaviour {

    public Text textDialog;
    public Text textTarget;
    public Text textTargetText;

    bool textStarted = false;

	// Use this for initialization
	void Start () {

        textTarget.text = Localization.getLocalizedString("target");
        textTargetText.text = Localization.getLocalizedString("targettext0");
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // textStarted makes the delayed text start only once per object.
            if(textStarted == false)
            {
                StartCoroutine(StartText());
                textStarted = true;
            }
            
        }

    }

    IEnumerator StartText()
    {
        yield return new WaitForSeconds(2);
        textDialog.text = Localization.getLocalizedString("triggerstart");
        yield return new WaitForSeconds(15);
        textDialog.text = null;
        // Destroying the object ends the trigger, so textStarted only guards re-entries during
        // those seventeen seconds.
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
		
	}

}
