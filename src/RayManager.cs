/*
 * Handles the player's left-click interactions and the ending. Each click casts a ray up to 3
 * units from the mouse position through the main camera and acts on the tag of what it hits. Doors
 * open or close, and vodka starts a timed drunk state. A TakeSkull object sends the player into
 * the next alternate scene through Hor.HorGame, and a SkullHor object brings them back through
 * Hor.NormalGame. The chest, once four skulls are counted, starts the ending. count is the shared
 * progress counter: TakeSkull raises it, Vodka reads it to restore the objective, and the chest
 * needs it at 4. The hit field holds the latest raycast and is read by the helper methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RayManager : MonoBehaviour
{
	private RaycastHit hit;

	private GameObject playerCamera;

	public Hor hor;

	public GameObject buttonRun;

	public CanvasGroup group;

	public Text textDialog;

	public Text textTargetText;

	public AudioClip openSound;

	public AudioClip closeSound;

	public AudioClip takeSkull;

	public AudioSource ausVodka;

	public AudioClip drinkVodka;

	public AudioSource ausChest;

	public AudioClip soundSkullsInChest;

	public GameObject skullsInChest;

	public GameObject fire;

	public AudioSource ausEnd;

	public GameObject canvasController;

	public GameObject canvasPause;

	public GameObject canvasEnd;

	public GameObject buttonEnd;

	public Text buttonEndText;

	public CanvasGroup groupEnd;

	public AudioSource[] foni;

	public AudioSource sourceEnd;

	public Text textEnd;

	public Transform target;

	private EvilnessaAI evilnessaAI;

	private AudioReverbFilter reverb;

	private vp_FPCamera cam;

	private vp_FPInput input;

	/// <summary>
	/// Each flag is set once its return skull is used, so clicking that skull again does nothing.
	/// </summary>
	private bool skull1;

	private bool skull2;

	private bool skull3;

	private bool skull4;

	/// <summary>
	/// True during the 60-second drunk state; it hides the run button and blocks taking a skull.
	/// </summary>
	private bool drink;

	private bool chest;

	/// <summary>
	/// Once set, Update turns the player toward target every frame.
	/// </summary>
	private bool end;

	/// <summary>
	/// Number of skulls taken, which is also the index passed to Hor.HorGame.
	/// </summary>
	[HideInInspector]
	public int count;

	private void Awake()
	{
		playerCamera = GameObject.FindGameObjectWithTag("MainCamera");
		cam = playerCamera.GetComponent<vp_FPCamera>();
		reverb = playerCamera.GetComponent<AudioReverbFilter>();
		input = GetComponent<vp_FPInput>();
		evilnessaAI = GetComponent<EvilnessaAI>();
	}

	private IEnumerator Chest()
	{
		evilnessaAI.Drink(true);
		// Set before the first wait, so clicks on the chest while the sound plays do not start it
		// again.
		chest = true;
		skullsInChest.SetActive(true);
		ausChest.clip = soundSkullsInChest;
		ausChest.Play();
		// Waits the full clip length before lighting the fire and starting the ending.
		yield return new WaitForSeconds(soundSkullsInChest.length);
		fire.SetActive(true);
		StartCoroutine(TheEnd());
	}

	private IEnumerator TheEnd()
	{
		yield return new WaitForEndOfFrame();
		ausEnd.Play();
		end = true;
		cam.ShakeSpeed = 10f;
		cam.ShakeAmplitude = new Vector3(5f, 5f, 0f);
		// Player input and the controller and pause canvases are turned off, so the ending cannot
		// be steered or paused.
		input.enabled = false;
		canvasController.SetActive(false);
		canvasPause.SetActive(false);
		canvasEnd.SetActive(true);
		cam.SetRotation(cam.Transform.eulerAngles, nonPhysicsSnap: false, force: true);
		yield return new WaitForSeconds(5f);
		// Fades each background source to silence in turn, 0.1 per step with at least 0.01 seconds
		// between steps, so a source at volume 1 takes about 10 steps before the next one starts.
		foreach (AudioSource aud in foni)
		{
			while (aud.volume > 0f)
			{
				aud.volume -= 0.1f;
				yield return new WaitForSeconds(0.01f);
			}
		}
		sourceEnd.Play();
		float i = 0f;
		// The end panel fades in by 0.025 per frame, about 40 frames, and alpha is then set to
		// exactly 1.
		while (i < 1f)
		{
			groupEnd.alpha = i;
			yield return new WaitForEndOfFrame();
			i += 0.025f;
		}
		groupEnd.alpha = 1f;
		yield return new WaitForSeconds(2f);
		textEnd.text = Localization.getLocalizedString("endText");
		yield return new WaitForSeconds(10f);
		textEnd.text = Localization.getLocalizedString("endText2");
		yield return new WaitForSeconds(4.5f);
		buttonEndText.text = Localization.getLocalizedString("mainmenu");
		textEnd.gameObject.SetActive(false);
		buttonEnd.SetActive(true);
		// Time is frozen last because WaitForSeconds uses scaled time and would never finish after
		// this; Menu.Start sets the scale back to 1.
		Time.timeScale = 0f;
	}

	private void Update()
	{
		if (end)
		{
			transform.LookAt(target);
		}
		if (drink && buttonRun.activeSelf)
		{
			buttonRun.SetActive(false);
		}
		// Everything below runs only on the frame the left button goes down.
		if (!Input.GetMouseButtonDown(0))
		{
			return;
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (!Physics.Raycast(ray, out hit, 3f))
		{
			return;
		}
		// The tag checks are separate ifs rather than else-if, so each one is tested against the
		// same hit.
		if (hit.transform.tag == "Door")
		{
			Door();
		}
		if (hit.transform.tag == "Chest" && count == 4 && !chest)
		{
			StartCoroutine(Chest());
		}
		if (hit.transform.tag == "Vodka")
		{
			StartCoroutine(Vodka());
		}
		if (hit.transform.tag == "TakeSkull")
		{
			if (!drink)
			{
				TakeSkull();
			}
			else
			{
				// While the player is drunk, a skull cannot be taken and a localized line is shown
				// instead.
				StartCoroutine(SetText("trezv"));
			}
		}
		if (hit.transform.tag == "SkullHor1" && !skull1)
		{
			SkullHor(1);
			skull1 = true;
			// Turns the used skull to face the camera.
			hit.transform.LookAt(playerCamera.transform);
		}
		if (hit.transform.tag == "SkullHor2" && !skull2)
		{
			SkullHor(2);
			skull2 = true;
			hit.transform.LookAt(playerCamera.transform);
		}
		if (hit.transform.tag == "SkullHor3" && !skull3)
		{
			SkullHor(3);
			skull3 = true;
			hit.transform.LookAt(playerCamera.transform);
		}
		if (hit.transform.tag == "SkullHor4" && !skull4)
		{
			SkullHor(4);
			skull4 = true;
			hit.transform.LookAt(playerCamera.transform);
		}
	}

	/// <summary>
	/// Unlike Hor.SetText, this shows the line at once and clears it after 10 seconds.
	/// </summary>
	private IEnumerator SetText(string text)
	{
		textDialog.text = Localization.getLocalizedString(text);
		yield return new WaitForSeconds(10f);
		textDialog.text = null;
	}

	private IEnumerator Vodka()
	{
		evilnessaAI.Drink(true);
		ausVodka.clip = drinkVodka;
		ausVodka.Play();
		// The bottle is destroyed before the first yield, while hit still refers to it.
		Object.Destroy(hit.transform.gameObject);
		yield return new WaitForSeconds(drinkVodka.length);
		reverb.enabled = true;
		float i = 0f;
		while (i < 1f)
		{
			group.alpha = i;
			yield return new WaitForEndOfFrame();
			i += 0.05f;
		}
		group.alpha = 1f;
		group.alpha = 0f;
		textTargetText.text = Localization.getLocalizedString("targetalkash");
		drink = true;
		cam.ShakeSpeed = 0.7f;
		cam.ShakeAmplitude = new Vector3(80f, 80f, 2f);
		// Drunk effects last 60 seconds, then the run button and the objective text are restored.
		yield return new WaitForSeconds(60f);
		reverb.enabled = false;
		cam.ShakeSpeed = 0f;
		drink = false;
		buttonRun.SetActive(true);
		evilnessaAI.Drink(false);
		// Restores the objective text for the current number of skulls; a count outside 0 to 4
		// leaves the drunk objective in place.
		switch (count)
		{
		case 0:
			textTargetText.text = Localization.getLocalizedString("targettext0");
			break;
		case 1:
			textTargetText.text = Localization.getLocalizedString("targettext1");
			break;
		case 2:
			textTargetText.text = Localization.getLocalizedString("targettext2");
			break;
		case 3:
			textTargetText.text = Localization.getLocalizedString("targettext3");
			break;
		case 4:
			textTargetText.text = Localization.getLocalizedString("targettext4");
			break;
		}
	}

	private void TakeSkull()
	{
		// count is raised before the call, so the first skull taken enters scene 1, the second
		// enters scene 2, and so on.
		StartCoroutine(hor.HorGame(count += 1));
		ParticleSystem particles = hit.transform.GetComponentInChildren<ParticleSystem>();
		// The particle system is detached so it keeps playing after the skull is destroyed below;
		// the skull needs a child ParticleSystem.
		particles.gameObject.transform.SetParent(null);
		particles.Play();
		Object.Destroy(hit.transform.gameObject);
	}

	private void SkullHor(int index)
	{
		StartCoroutine(hor.NormalGame(index));
		// The return skull must carry its own AudioSource, which plays the pickup clip.
		AudioSource skullSource = hit.transform.gameObject.GetComponent<AudioSource>();
		skullSource.clip = takeSkull;
		skullSource.Play();
	}

	private void Door()
	{
		Animator doorAnim = hit.transform.gameObject.GetComponent<Animator>();
		AudioSource doorSource = hit.transform.gameObject.GetComponent<AudioSource>();
		// The door's state lives in its Animator bool Open; it is flipped, and the matching clip
		// plays on the door's own AudioSource.
		if (doorAnim.GetBool("Open"))
		{
			doorAnim.SetBool("Open", false);
			doorSource.clip = closeSound;
			doorSource.Play();
		}
		else
		{
			doorAnim.SetBool("Open", true);
			doorSource.clip = openSound;
			doorSource.Play();
		}
	}
}
