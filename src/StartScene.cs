/*
 * Disables the player's input component while a localized start message fades in; about halfway
 * through the fade a close button is shown and fades in too. Pressing the button turns input back
 * on and removes this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartScene : MonoBehaviour {

    public Text textSS;
    public Text closeButton;
    public Button buttonClose;

    public vp_FPInput player;
    
    private bool buttonOn = false;

    // Use this for initialization
    void Start () {
        player.enabled = false;
        textSS.text = Localization.getLocalizedString("start");
        closeButton.text = Localization.getLocalizedString("close");
        StartCoroutine(TextSS());
    }

    IEnumerator TextSS()
    {
        float i = 0;
        while (i < 1)
        {
            textSS.color = new Color(1, 1, 1, i);

            // StartCoroutine runs ButtonActive up to its first yield right away, which sets
            // buttonOn, so the button coroutine starts only once.
            if (i >= 0.5f && buttonOn == false)
            {
                StartCoroutine(ButtonActive());
            }

            yield return new WaitForSeconds(0.01f);
            // It takes 500 steps of 0.002, each after at least 0.01 s, so the fade lasts at least
            // five seconds and the button starts at about step 250.
            i += 0.002f;
        }
    }

    IEnumerator ButtonActive()
    {
        buttonOn = true;
        buttonClose.gameObject.SetActive(true);
        float i = 0;
        while(i < 1)
        {
            closeButton.color = new Color(closeButton.color.r, closeButton.color.g, closeButton.color.b, i);
            yield return new WaitForSeconds(0.01f);
            i += 0.02f;
        }
    }

    public void ButtonClose()
    {
        player.enabled = true;
        Destroy(gameObject);
    }
	
}
