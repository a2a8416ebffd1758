/*
 * Fades this object's CanvasGroup out, gives its Text a random color from the array, fades it back
 * in, then repeats by starting itself again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class miganie : MonoBehaviour
{
    CanvasGroup cg;
    Text text;
    public Color[] color;

    void Start()
    {
        cg = GetComponent<CanvasGroup>();
        text = GetComponent<Text>();
        StartCoroutine(ColorMiganie());
    }

    IEnumerator ColorMiganie()
    {
        //Change alpha
        for(float i = 1; i > 0; i -= 0.01f)
        {
            cg.alpha = i;
            yield return new WaitForSeconds(0.01f);
        }

        // The integer Range excludes the max, so the index always fits, but the array needs at
        // least one color.
        int rand = Random.Range(0, color.Length);
        text.color = color[rand];


        //Change alpha
        for (float i = 0; i < 1; i += 0.01f)
        {
            cg.alpha = i;
            yield return new WaitForSeconds(0.01f);
        }

        // Starts the next cycle as a new coroutine, and this one then ends.
        StartCoroutine(ColorMiganie());
    }
}
