/*
 * When the player enters, shows a localized dialog line for ten seconds, choosing the line from
 * rayMan.count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TriggerChapel : MonoBehaviour {

    public Text textDialog;
    public RayManager rayMan;
    private int countTrigger = 0;
    bool after4Shown = false;

    IEnumerator SetText(string text)
    {
        textDialog.text = Localization.getLocalizedString(text);
        yield return new WaitForSeconds(10);
        textDialog.text = null;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            ++countTrigger;

            // The before-four line shows only on the first entry. Later entries while count is
            // under 4 show nothing. Once count equals 4, after4Shown lets the after-four line show
            // once.
            if (rayMan.count < 4 && countTrigger == 1)
            {
                StartCoroutine(SetText("trigchapeldo4"));
            }
            else if (rayMan.count == 4 && after4Shown == false)
            {
                StartCoroutine(SetText("trigchapelposle4"));
                after4Shown = true;
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

}
