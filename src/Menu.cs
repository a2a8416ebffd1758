/*
 * Drives the main menu: it picks the language from the saved preference or from the system
 * language and fills the button labels. It saves a language change, fades a black panel out, loads
 * the game scene asynchronously while showing its progress, opens external pages and quits. Start
 * must run before ButtonSound is useful, since Start assigns the button clip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	public Text textPlay;

	public Text textLang;

	public Text textMoreGames;

	public Text textExit;

	public Text textLoading;

	private AsyncOperation async;

	private bool activeProgress;

	private float proc;

	public CanvasGroup group;

	public AudioClip aud;

	public AudioSource aus;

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
		// Fades the panel out by 0.05 per frame; float steps can leave i a tiny amount above zero
		// on the last pass, so alpha is forced to 0 after the loop.
		float i = 1f;
		while (i > 0f)
		{
			group.alpha = i;
			yield return new WaitForEndOfFrame();
			i -= 0.05f;
		}
		group.alpha = 0f;
	}

	public void SelectLanguageRus()
	{
		Localization.setLanguageCode("ru");
		SetText();
		PlayerPrefs.SetString("lang", "ru");
		PlayerPrefs.Save();
	}

	public void SelectLanguageEng()
	{
		Localization.setLanguageCode("en");
		SetText();
		PlayerPrefs.SetString("lang", "en");
		PlayerPrefs.Save();
	}

	public void SelectLanguagePor()
	{
		Localization.setLanguageCode("po");
		SetText();
		PlayerPrefs.SetString("lang", "po");
		PlayerPrefs.Save();
	}

	private void SetText()
	{
		textPlay.text = Localization.getLocalizedString("play");
		textLang.text = Localization.getLocalizedString("lang");
		textMoreGames.text = Localization.getLocalizedString("moregames");
		textExit.text = Localization.getLocalizedString("exit");
	}

	private void Start()
	{
		// Resets the time scale, since RayManager's ending sets it to 0 before the player returns
		// to this menu.
		Time.timeScale = 1f;
		// A saved value other than ru, en or po sets no language here.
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
		SetText();
		activeProgress = false;
		aus.clip = aud;
	}

	private void Update()
	{
		if (activeProgress)
		{
			// Unity reports loading progress up to 0.9 before the scene activates, so adding 0.1
			// reaches 100; for example, progress 0.45 shows 55%.
			proc = async.progress + 0.1f;
			proc *= 100f;
			// Both the Play label and the loading label show the same text.
			textPlay.text = textLoading.text = Localization.getLocalizedString("loading") + " " + proc.ToString("n0") + "%";
		}
	}

	public void Play()
	{
		textLoading.gameObject.SetActive(true);
		activeProgress = true;
		// async is assigned in the same call that sets activeProgress, so Update first reads it on
		// the next frame.
		async = SceneManager.LoadSceneAsync("game");
	}

	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void VK()
	{
		Application.OpenURL("https://vk.com/example_studio");
	}

	public void FB()
	{
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}

	public void Exit()
	{
		Application.Quit();
	}
}
