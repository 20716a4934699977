/*
 * Tests a main menu controller, level swiping and an interstitial-ad placement switcher against a
 * simulated engine, checking PlayerPrefs, the loaded scene, audio and lines written to the
 * console. The constructor wipes saved prefs and sends Console output into a writer. Count then
 * tallies text in that writer, so the ad and analytics checks rest on exact log lines. Menu loads
 * a scene before building the controller, and Swipe simulates one horizontal drag.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Holds all console text from one test; xUnit makes a new instance per test, so each test
	/// starts with an empty log.
	/// </summary>
	StringWriter log = new StringWriter();

	public MenuTests()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(log);
	}

	static MainMenuController Menu(int scene)
	{
		// Loading first lets the controller's start-up see the level number: scene 0 logs "Main
		// Menu" and scene 11 logs "Level Selection".
		Application.LoadLevel(scene);
		GameObject g = Level.Make("MainMenu", "Untagged", true);
		g.AddComponent<AudioSource>();
		return g.AddComponent<MainMenuController>();
	}

	int Count(string text)
	{
		// n matches split the text into n+1 pieces, e.g. "x a x" split on "x" gives three pieces,
		// so a count of 2.
		return log.ToString().Split(text).Length - 1;
	}

	static void Swipe(float from, float to)
	{
		// The drag stays at y 300, and one frame runs after the press and after the release so
		// each input is handled on its own.
		Input.Press(new Vector3(from, 300, 0));
		Engine.Run(1);
		Input.Release(new Vector3(to, 300, 0));
		Engine.Run(1);
	}

	[Fact]
	public void MainMenuStartsAndShowsOneChartboostInterstitial()
	{
		AlternateAdCall.MainMenu = true;
		PlayerPrefs.SetInt("LevelsUnlocked", 4);
		PlayerPrefs.SetInt("CurrentLevel", 3);
		// Starting at 0 shows that the menu itself sets timeScale back to 1.
		Time.timeScale = 0;
		MainMenuController menu = Menu(0);
		Engine.Run(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(4, menu.maxLevelsUnlocked);
		Assert.Equal(1, Count("logScreen Main Menu"));
		Assert.Equal("MainMenu", AlternateAdCall.PlaceToShow);
		// The interstitial is cached within 0.2 s but shown only after about 3 s more; the later
		// scene 11 load adds no second cache.
		Engine.RunSeconds(0.2f);
		Assert.Equal(1, Count("cacheInterstitial Default"));
		Assert.Equal(0, Count("showInterstitial Default"));
		Engine.RunSeconds(3);
		Assert.Equal(1, Count("cacheInterstitial Default"));
		Assert.Equal(1, Count("showInterstitial Default"));

		Menu(11);
		Engine.RunSeconds(1);
		Assert.Equal(1, Count("logScreen Level Selection"));
		Assert.Equal(1, Count("cacheInterstitial Default"));
	}

	[Fact]
	public void MenuButtonsClickTweenOpenAndLoad()
	{
		MainMenuController menu = Menu(0);
		AudioSource click = menu.GetComponent<AudioSource>();
		menu.LSPanel = new GameObject[] { Level.Make("Levels", "Untagged", true), Level.Make("Locked", "Untagged", false) };
		foreach(GameObject panel in menu.LSPanel)
		{
			panel.AddComponent<EasyTween>();
		}
		GameObject title = Level.Make("Title", "Untagged", true);
		menu.MMPanel = new GameObject[] { title };
		title.AddComponent<ActivateOnEnable>().EasyTweenStart = Level.Make("Buttons", "Untagged", true).AddComponent<EasyTween>();
		Engine.Run(1);
		menu.MMAnimation();
		Assert.False(title.GetComponent<ActivateOnEnable>().EasyTweenStart.gameObject.activeSelf);
		AlternateAdCall.LevelSelection = true;
		foreach(Action press in new Action[] { menu.BackToMM, menu.More, menu.Rate, menu.PlayButton })
		{
			// Stopping first means isPlaying can only be true because of this press.
			click.Stop();
			press();
			Assert.True(click.isPlaying);
		}
		Assert.False(menu.LSPanel[0].activeSelf);
		Assert.True(menu.LSPanel[1].activeSelf);
		// Across the four presses there is one developer-page URL, one app-details URL, one
		// LevelSelection ad request and a load of scene 11.
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/developer?id="));
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.Equal(1, Count("getInterestitial LevelSelection"));
		Assert.Equal(11, Application.loadedLevel);
		menu.BackToMain();
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void SwipesChooseTheLevelThatLoads()
	{
		Swipe1.levelno = 1;
		MainMenuController menu = Menu(11);
		menu.loading = Level.Make("Loading", "Untagged", false);
		Level.Make("LevelSelection", "Untagged", true).AddComponent<Swipe1>();
		Engine.Run(1);
		// Dragging from x 400 to 100 moves levelno from 1 to 2, and dragging back lowers it. Two
		// back-swipes from 2 stop at 1. A 20 px drag does nothing. Ten forward swipes stop at 10,
		// and one back gives 9, which LoadLevel saves and loads.
		Swipe(400, 100);
		Assert.Equal(2, Swipe1.levelno);
		Swipe(100, 400);
		Swipe(100, 400);
		Assert.Equal(1, Swipe1.levelno);
		Swipe(400, 380);
		Assert.Equal(1, Swipe1.levelno);
		for(int i = 0; i < 10; i++)
		{
			Swipe(400, 100);
		}
		Assert.Equal(10, Swipe1.levelno);
		Swipe(100, 400);
		menu.LoadLevel();
		Assert.True(menu.loading.activeSelf);
		Assert.Equal(9, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(9, Application.loadedLevel);
	}

	[Fact]
	public void EachScreenAlternatesBetweenItsPlacements()
	{
		// Sets every public bool field of AlternateAdCall to true so that every screen takes part.
		foreach(FieldInfo flag in typeof(AlternateAdCall).GetFields())
		{
			if(flag.FieldType == typeof(bool)) flag.SetValue(null, true);
		}
		string[,] screens = {
			{ "MainMenu", "MainMenu", "AlternateMainMenu", "MainMenuAlternate" },
			{ "LevelSelection", "LEvelselect", "AlternateLevelselect", "LevelSelectionAlternate" },
			{ "Gameplay", "Gameplay", "AlternateGameplay", "GameplayAlternate" },
			{ "Pause", "Pause", "AlternatePause", "PauseAlternate" },
			{ "LevelSuccess", "Levelsuccess", "alternateLevelsucc", "LevelSuccessAlternate" },
			{ "LevelFail", "levelFail", "alternateLevelfail", "LevelFailAlternate" },
			{ "AdFail", "adfail", "alternateadfail", "AdFailAlternate" },
		};
		// Columns are the screen, its first placement, its second placement and the name logged on
		// the second call. Three calls show first, second, then first again.
		for(int s = 0; s < screens.GetLength(0); s++)
		{
			string screen = screens[s, 0];
			AlternateAdCall.CallInterstitialAd(screen);
			Assert.Equal(screens[s, 1], AlternateAdCall.PlaceToShow);
			Assert.EndsWith("getInterestitial " + screen + Environment.NewLine, log.ToString());
			AlternateAdCall.CallInterstitialAd(screen);
			Assert.Equal(screens[s, 2], AlternateAdCall.PlaceToShow);
			Assert.EndsWith("getInterestitial " + screens[s, 3] + Environment.NewLine, log.ToString());
			AlternateAdCall.CallInterstitialAd(screen);
			Assert.Equal(screens[s, 1], AlternateAdCall.PlaceToShow);
		}
		int calls = Count("getInterestitial");
		string shown = AlternateAdCall.PlaceToShow;
		// An unlisted screen changes neither the placement nor the number of ad requests.
		AlternateAdCall.CallInterstitialAd("Shop");
		Assert.Equal(shown, AlternateAdCall.PlaceToShow);
		Assert.Equal(calls, Count("getInterestitial"));
	}
}
