/*
 * Moves the player between the main level and one of four numbered alternate scenes (hor1 to hor4)
 * and back, and switches visibility, camera effects, fog, sky and background audio on each
 * crossing. HorGame goes in: it plays the pickup sound, blurs the view, detaches playerTransform,
 * and fades the black panel in. It then hides main, shows the chosen scene and puts the player at
 * the world origin. NormalGame comes back: it moves the player to playerTransform's pose,
 * reattaches it, shows main again and hides the chosen scene. The return reads the pose left
 * behind when playerTransform was detached, so HorGame for an index has to run before NormalGame
 * for it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class Hor : MonoBehaviour
{
	public GameObject main;

	public GameObject hor1;

	public GameObject hor2;

	public GameObject hor3;

	public GameObject hor4;

	public Camera cam;

	public GameObject skyTest;

	public AudioClip soundFonMain;

	public AudioClip soundFonHor;

	public AudioSource ausFon;

	public AudioClip soundTakeSkull;

	public AudioClip soundInHor;

	public CanvasGroup groupPanelBlack;

	public AudioSource sourceHor;

	public AudioSource ausChapel;

	public GameObject source4Skulls;

	public Text textDialog;

	public Text textTargetText;

	private GameObject player;

	private BlurOptimized blur;

	private NoiseAndScratches noise;

	private vp_FPPlayerEventHandler FPPlayer;

	private EvilnessaAI evilnessaAI;

	private vp_FPController controller;

	public Transform playerTransform;

	public vp_FPCamera m_Camera;

	private void Awake()
	{
		// The component is expected on the player object itself, so the player is this GameObject
		// and the controller and AI components are read from it.
		player = gameObject;
		// Both image effects are looked up on the object tagged MainCamera; if it lacks either
		// component, that field stays null.
		blur = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<BlurOptimized>();
		noise = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<NoiseAndScratches>();
		FPPlayer = player.GetComponent<vp_FPPlayerEventHandler>();
		controller = GetComponent<vp_FPController>();
		evilnessaAI = GetComponent<EvilnessaAI>();
	}

	public IEnumerator NormalGame(int indexHor)
	{
		yield return new WaitForSeconds(1f);
		evilnessaAI.Drink(false);
		// Restores the position and camera angles held by playerTransform, which stayed in the
		// main level while it was unparented during HorGame.
		controller.SetPosition(playerTransform.position);
		m_Camera.SetRotation(playerTransform.eulerAngles);
		// Reattaching makes the marker follow the player again, so the next HorGame detaches it at
		// the player's current spot.
		playerTransform.SetParent(player.transform);
		// Noise is turned off for every index here, and only case 4 turns it back on with its own
		// settings.
		noise.enabled = false;
		main.SetActive(true);
		switch (indexHor)
		{
		case 1:
			hor1.SetActive(false);
			// Only the first return enables the AI component.
			evilnessaAI.enabled = true;
			StartCoroutine(SetText("hor1_posle"));
			textTargetText.text = Localization.getLocalizedString("targettext1");
			break;
		case 2:
			hor2.SetActive(false);
			StartCoroutine(SetText("hor2_posle"));
			textTargetText.text = Localization.getLocalizedString("targettext2");
			break;
		case 3:
			hor3.SetActive(false);
			StartCoroutine(SetText("hor3_posle"));
			textTargetText.text = Localization.getLocalizedString("targettext3");
			break;
		case 4:
			// The fourth return leaves a haunted setup in the main level: looping chapel audio,
			// the skull source object, light grain without scratches, constant camera shake and AI
			// level 1.
			hor4.SetActive(false);
			ausChapel.loop = true;
			ausChapel.Play();
			source4Skulls.SetActive(true);
			noise.enabled = true;
			noise.grainIntensityMax = 0.2f;
			noise.scratchIntensityMin = 0f;
			noise.scratchIntensityMax = 0f;
			m_Camera.ShakeSpeed = 10f;
			m_Camera.ShakeAmplitude = new Vector3(2f, 2f, 0f);
			StartCoroutine(SetText("hor4_posle"));
			textTargetText.text = Localization.getLocalizedString("targettext4");
			evilnessaAI.SetLevel(1);
			break;
		}
		// An index other than 1 to 4 skips the switch but still restores the sky, the fog and the
		// main background audio.
		cam.clearFlags = CameraClearFlags.Skybox;
		skyTest.SetActive(true);
		RenderSettings.fog = true;
		ausFon.clip = soundFonMain;
		ausFon.Play();
	}

	private IEnumerator SetText(string text)
	{
		yield return new WaitForSeconds(2f);
		textDialog.text = Localization.getLocalizedString(text);
		yield return new WaitForSeconds(10f);
		textDialog.text = null;
	}

	public IEnumerator HorGame(int indexHor)
	{
		sourceHor.clip = soundTakeSkull;
		sourceHor.Play();
		evilnessaAI.Drink(true);
		yield return new WaitForSeconds(1f);
		skyTest.SetActive(false);
		blur.enabled = true;
		blur.downsample = 2;
		blur.blurSize = 10f;
		blur.blurIterations = 4;
		// Detaching here leaves the marker at the player's main-level pose before the player is
		// moved to the origin below.
		playerTransform.SetParent(null);
		yield return new WaitForSeconds(0.5f);
		// Fades the black panel in by 0.05 per frame, about 20 frames; the last value set inside
		// the loop is near 0.95, so alpha is set to 1 after it.
		float i = 0f;
		while (i < 1f)
		{
			groupPanelBlack.alpha = i;
			yield return new WaitForEndOfFrame();
			i += 0.05f;
		}
		groupPanelBlack.alpha = 1f;
		yield return new WaitForSeconds(1.5f);
		textTargetText.text = Localization.getLocalizedString("targetskull");
		sourceHor.clip = soundInHor;
		sourceHor.Play();
		// Blur is reset and switched off only once the screen is fully black, so the change is not
		// seen.
		blur.enabled = false;
		blur.downsample = 0;
		blur.blurSize = 0f;
		blur.blurIterations = 1;
		noise.enabled = true;
		groupPanelBlack.alpha = 0f;
		main.SetActive(false);
		switch (indexHor)
		{
		case 1:
			hor1.SetActive(true);
			StartCoroutine(SetText("hor1"));
			break;
		case 2:
			hor2.SetActive(true);
			StartCoroutine(SetText("hor2"));
			break;
		// Scenes 3 and 4 get no entry dialog line.
		case 3:
			hor3.SetActive(true);
			break;
		case 4:
			hor4.SetActive(true);
			break;
		}
		// SetRotation with force passes the camera's current angles into vp_FPCamera; the second
		// call, after the transforms are zeroed, does the same so the camera's stored rotation
		// matches the identity rotation it now has.
		m_Camera.SetRotation(m_Camera.Transform.eulerAngles, nonPhysicsSnap: false, force: true);
		// The alternate scenes are entered at the world origin, facing forward.
		player.transform.position = Vector3.zero;
		player.transform.rotation = Quaternion.identity;
		m_Camera.transform.rotation = Quaternion.identity;
		m_Camera.SetRotation(m_Camera.Transform.eulerAngles, nonPhysicsSnap: false, force: true);
		// Alternate scenes render on a solid colour background with no fog, which NormalGame
		// undoes.
		cam.clearFlags = CameraClearFlags.SolidColor;
		RenderSettings.fog = false;
		ausFon.clip = soundFonHor;
		ausFon.Play();
	}

	private void OnEnable()
	{
		// FPPlayer is set in Awake, which Unity runs before OnEnable on the same object, so it is
		// already resolved here unless the component is missing.
		if (FPPlayer)
		{
			FPPlayer.Register(this);
		}
	}

	private void Update()
	{
		// Key Y runs the return from scene 4 and key U the entry to scene 4 directly, without any
		// of RayManager's click checks.
		if (Input.GetKeyDown(KeyCode.Y))
		{
			StartCoroutine(NormalGame(4));
		}
		if (Input.GetKeyDown(KeyCode.U))
		{
			StartCoroutine(HorGame(4));
		}
	}
}
