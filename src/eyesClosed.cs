/*
 * Plays an eyes-closing effect. Two images stretch vertically from scale 1 to about 1.8 and then
 * shrink back. StartEyes begins it. evilnessaAI.PlusTine runs before closing, and ScrimOff runs
 * once the eyes are fully closed, before they reopen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class eyesClosed : MonoBehaviour
{
    public GameObject imageOne;
    public GameObject imageTwo;
    public Text textEyes;

    public EvilnessaAI evilnessaAI;

    // Use this for initialization
    void Start () {

        textEyes.text = Localization.getLocalizedString("closeeyes");

    }
	
    public void StartEyes()
    {
        StartCoroutine(EyesClose());
    }

    IEnumerator EyesOpen()
    {
        float i = 1.81f;
        float j = 1.81f;
        // Scales applied run 1.81, 1.73, … 1.01, so the last value set is about 1.01.
        while (i > 1f && j > 1f)
        {
            imageOne.transform.localScale = new Vector3(1, i, 1);
            imageTwo.transform.localScale = new Vector3(1, j, 1);

            yield return new WaitForSeconds(0.01f);

            i -= 0.08f;
            j -= 0.08f;
        }
    }

    IEnumerator EyesClose()
    {
        evilnessaAI.PlusTine();
        float i = 1f;
        float j = 1f;
        // Scales applied run 1.0, 1.08, … 1.80, which is eleven steps about 0.01 s apart.
        while(i < 1.81f && j < 1.81f)
        {
            imageOne.transform.localScale = new Vector3(1, i, 1);
            imageTwo.transform.localScale = new Vector3(1, j, 1);

            yield return new WaitForSeconds(0.01f);

            i += 0.08f;
            j += 0.08f;
        }
        evilnessaAI.ScrimOff();
        StartCoroutine(EyesOpen());
    }
    
}
