/*
 * Runs the in-game pause menu on the player object. It sets the language the same way the main
 * menu does, localizes every label, and restores the saved mouse sensitivity and volume. It also
 * pauses or resumes audio together with the vp_FPPlayerEventHandler Pause event. PauseOn records
 * the audio sources that were playing in pausedAus, and PauseOff resumes exactly those and empties
 * the list. The Pause event is toggled rather than set, so PauseOn and PauseOff must alternate;
 * Replay and Menu toggle it once more when leaving the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pause : MonoBehaviour
{
	private vp_FPPlayerEventHandler FPPlayer;

	private vp_FPInput playerInput;

	public Animator anim;

	public Slider sliderSens;

	public Slider sliderVolume;

	public Text textSens;

	public Text textVolume;

	public Text buttonReplay;

	public Text buttonMainMenu;

	public Text buttonQuit;

	public Text replay7;

	public Text menu7;

	public Text quit7;

	public Text[] yes;

	public Text[] no;

	public CanvasGroup group;

	public AudioClip aud;

	public AudioSource aus;

	private List<AudioSource> pausedAus = new List<AudioSource>();

	private void Awake()
	{
		// The frame rate cap is global and stays after this scene is left.
		Application.targetFrameRate = 60;
		FPPlayer = GetComponent<vp_FPPlayerEventHandler>();
		playerInput = GetComponent<vp_FPInput>();
		if (PlayerPrefs.HasKey("lang"))
		{
			if (PlayerPrefs.GetString("lang") == "ru")
			{
				Localization.setLanguageCode("ru");
			}
			else if (PlayerPrefs.GetString("lang") == "en")
			{
				Localization.setLanguageCode("en");
			}
			else if (PlayerPrefs.GetString("lang") == "po")
			{
				Localization.setLanguageCode("po");
			}
		}
		else if (Application.systemLanguage == SystemLanguage.Russian)
		{
			Localization.setLanguageCode("ru");
		}
		else
		{
			Localization.setLanguageCode("en");
		}
	}

	private void Start()
	{
		aus.clip = aud;
		buttonReplay.text = Localization.getLocalizedString("replay");
		buttonMainMenu.text = Localization.getLocalizedString("mainmenu");
		buttonQuit.text = Localization.getLocalizedString("quit");
		replay7.text = Localization.getLocalizedString("replay?");
		menu7.text = Localization.getLocalizedString("mainmenu?");
		quit7.text = Localization.getLocalizedString("quit?");
		foreach (Text text in yes)
		{
			text.text = Localization.getLocalizedString("yes");
		}
		foreach (Text text in no)
		{
			text.text = Localization.getLocalizedString("no");
		}
		// GetFloat returns 0 for a missing key, so on a first run both labels start at 0.
		SensitivityText(PlayerPrefs.GetFloat("sens"));
		VolumeText(PlayerPrefs.GetFloat("volume"));
		if (PlayerPrefs.HasKey("sens"))
		{
			Sensitivity(PlayerPrefs.GetFloat("sens"));
			sliderSens.value = PlayerPrefs.GetFloat("sens");
		}
		else
		{
			// Without a saved value the sensitivity slider starts at 3 and the volume slider at 1;
			// only a saved value is applied to the input and the listener here.
			sliderSens.value = 3f;
			SensitivityText(PlayerPrefs.GetFloat("sens"));
		}
		if (PlayerPrefs.HasKey("volume"))
		{
			Volume(PlayerPrefs.GetFloat("volume"));
			sliderVolume.value = PlayerPrefs.GetFloat("volume");
		}
		else
		{
			sliderVolume.value = 1f;
			VolumeText(PlayerPrefs.GetFloat("volume"));
		}
	}

	public void PauseOn()
	{
		anim.SetTrigger("Pause");
		// FindObjectsOfType returns only active objects, and only sources playing at this moment
		// are paused and remembered.
		AudioSource[] sources = (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource));
		for (int i = 0; i < sources.Length; i++)
		{
			if (sources[i].isPlaying)
			{
				pausedAus.Add(sources[i]);
				sources[i].Pause();
			}
		}
		FPPlayer.Pause.Set(!FPPlayer.Pause.Get());
	}

	public void PauseOff()
	{
		for (int i = 0; i < pausedAus.Count; i++)
		{
			// A source destroyed while paused compares equal to null and is skipped.
			if (pausedAus[i] != null)
			{
				pausedAus[i].Play();
			}
		}
		pausedAus.Clear();
		FPPlayer.Pause.Set(!FPPlayer.Pause.Get());
	}

	private void SensitivityText(float value)
	{
		textSens.text = Localization.getLocalizedString("sens") + " " + value;
	}

	private void VolumeText(float volume)
	{
		// The volume is shown as a rounded percentage: 0.756 becomes 76%.
		volume = Mathf.Round(volume * 100f);
		textVolume.text = Localization.getLocalizedString("volume") + " " + volume + "%";
	}

	public void Sensitivity(float value)
	{
		// The slider value is divided by 10 on both axes, so a value of 3 gives 0.3.
		playerInput.MouseLookSensitivity = new Vector2(value / 10f, value / 10f);
		SensitivityText(value);
		PlayerPrefs.SetFloat("sens", value);
		PlayerPrefs.Save();
	}

	public void Volume(float vol)
	{
		// AudioListener.volume is global, so this scales every sound in the game.
		AudioListener.volume = vol;
		VolumeText(vol);
		PlayerPrefs.SetFloat("volume", vol);
		PlayerPrefs.Save();
	}

	public void StartPanelBlack()
	{
		StartCoroutine(PanelBlack());
		ButtonSound();
	}

	public void ButtonSound()
	{
		aus.Play();
	}

	public IEnumerator PanelBlack()
	{
		float i = 1f;
		while (i > 0f)
		{
			group.alpha = i;
			yield return new WaitForEndOfFrame();
			i -= 0.05f;
		}
		group.alpha = 0f;
	}

	public void Replay()
	{
		// LoadScene finishes on the next frame, so the toggle after it still reaches the current
		// player before the scene is replaced.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		FPPlayer.Pause.Set(!FPPlayer.Pause.Get());
	}

	public void Menu()
	{
		SceneManager.LoadScene("menu");
		FPPlayer.Pause.Set(!FPPlayer.Pause.Get());
	}

	public void Quit()
	{
		Application.Quit();
	}
}
