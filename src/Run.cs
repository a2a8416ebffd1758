/*
 * Manages a stamina-limited run button. While running, timer and the indicator bar drain over
 * timerRun seconds. When the timer runs out, the breath sound plays and the button is released,
 * and when not running both refill up to timerRun.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public class Run : MonoBehaviour
{
	public SimpleButton button;

	public Image ImageRunIndicator;

	public Color[] colors;

	[SerializeField]
	private float timerRun;
	private float timer;

	public AudioClip breathSound;

	public AudioSource aus;

	private bool running;

	private void Awake()
	{
		aus.clip = breathSound;
	}

	private void Start()
	{
		timer = timerRun;
	}

	public void TryRun()
	{
		// A run can start while timer is zero or above, so a timer sitting at exactly 0 still
		// allows it.
		if (timer >= 0f)
		{
			button.PointerEnter();
			running = true;
		}
		else
		{
			running = false;
		}
	}

	public void RunTimeStop(bool b)
	{
		running = b;
	}

	private void Update()
	{
		if (running)
		{
			timer -= Time.deltaTime;
			// The bar drains over timerRun seconds, as the timer does.
			ImageRunIndicator.fillAmount -= Time.deltaTime / timerRun;
			if (timer <= 0f)
			{
				if (aus.clip != null)
				{
					aus.Play();
				}
				button.PointerOff();
				running = false;
			}
		}
		else if (timer < timerRun)
		{
			timer += Time.deltaTime;
			ImageRunIndicator.fillAmount += Time.deltaTime / timerRun;
		}
		if (timer < timerRun)
		{
			// The bar colour moves from colors[0] when empty to colors[1] when full, so colors
			// needs at least two entries.
			ImageRunIndicator.color = Color.Lerp(colors[0], colors[1], ImageRunIndicator.fillAmount);
		}
	}
}
