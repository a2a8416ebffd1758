/*
 * Loads the menu scene and checks its starting language and the saved one, loading progress before
 * the game, links and exit, and the fading panels. Play's constructor sets LANG to English, so
 * tests that need Russian set it before loading.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void OpensInTheSystemLanguageWithTimeRunning()
	{
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		// Time stopped before the load must be running again once the menu is up.
		Time.timeScale = 0f;
		Load("menu");
		Assert.Equal("Играть", Get<Text>("PlayButton").text);
		Assert.Equal("Выход", Get<Text>("ExitButton").text);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SavedLanguageWinsAtTheNextStart()
	{
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		Load("menu");
		Do("tap Portuguese");
		Assert.Equal("Jogar", Get<Text>("PlayButton").text);
		// The saved choice outranks the Russian LANG on the next load.
		Load("menu");
		Assert.Equal("Idioma", Get<Text>("LanguageLabel").text);
	}

	[Fact]
	public void PlayShowsLoadingThenTheGame()
	{
		Load("menu");
		Do("tap PlayButton", "wait 0.2");
		Seen("Loading: Loading 10%");
		Seen("PlayButton: Loading 100%");
		Seen("scene game");
	}

	[Fact]
	public void LinksOpenAndExitEnds()
	{
		Load("menu");
		Do("tap MoreGamesButton", "tap VK", "tap FB");
		Assert.Equal(3, Count("open https://"));
		Do("tap ExitButton");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void PanelFadesWithAClick()
	{
		Load("menu");
		Do("tap FadeButton");
		Seen("sound ClickSound: click");
		Assert.InRange(Get<CanvasGroup>("Panel").alpha, 0.5f, 0.99f);
		Do("wait 0.5");
		Assert.Equal(0f, Get<CanvasGroup>("Panel").alpha);
		Load("game");
		Do("tap FadeButton", "wait 0.5");
		Seen("sound ClickSound: click");
		Assert.Equal(0f, Get<CanvasGroup>("PauseMenu").alpha);
	}
}
