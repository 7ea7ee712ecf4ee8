/*
 * Drives the main menu, loading screen, in-game HUD and audio script through the test engine. Each
 * test checks scene names, panel visibility, Time.timeScale, and the printed "Play " and "Android
 * PlayAd" lines. Engine.Frame advances one frame, so a scene change requested by a call has taken
 * effect before Scene is read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenu_PlaysMusicTogglesSettingsAndQuits()
	{
		Engine.LoadScene(0);
		mainMenuScript menu = Find<mainMenuScript>("MainMenu");
		// Over 12.1 seconds the menu starts the background music and then the animal sounds in
		// this order, with elephent played twice.
		Engine.Run(12.1f);
		Assert.Equal(new[] { "Play bgMusic", "Play elephent", "Play lion", "Play rhino", "Play elephent" }, Lines("Play "));
		Assert.False(menu.settingOptions.activeSelf);
		menu.settings();
		Assert.True(menu.settingOptions.activeSelf);
		menu.settings();
		Assert.False(menu.settingOptions.activeSelf);
		menu.quit();
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void MainMenu_PlayAndHintGoToLoading_RemoveAdsHiddenOnlyWhenBought()
	{
		Engine.LoadScene(0);
		// After one frame the removeAds button must show while no purchase is stored.
		Engine.Frame();
		Assert.True(Shown("removeAds"));
		Find<mainMenuScript>("MainMenu").PlayGame();
		Engine.Frame();
		Assert.Equal("Loading", Scene);

		Engine.LoadScene(0);
		mainMenuScript menu = Find<mainMenuScript>("MainMenu");
		Engine.Frame();
		// The hint panel opens at once, and the switch to Loading only shows after the next frame.
		menu.showHint();
		Assert.True(menu.hint.activeSelf);
		Engine.Frame();
		Assert.Equal("Loading", Scene);

		// A stored removeAd of 1 hides the button when the menu loads again.
		PlayerPrefs.SetInt("removeAd", 1);
		Engine.LoadScene(0);
		Engine.Frame();
		Assert.False(Shown("removeAds"));
	}

	[Fact]
	public void Loading_GoesOnToTheGame()
	{
		Engine.LoadScene(2);
		Engine.Frame();
		Assert.Equal("Game", Scene);
	}

	[Fact]
	public void Hud_ShowsTheLevel_PausesWithAdsAndGoesBackToTheMenu()
	{
		Engine.LoadScene(1);
		CanvasHandler canvas = Find<CanvasHandler>("Canvas");
		// The level is stored before the first frame, so the label must read 14 once that frame
		// runs.
		PlayerPrefs.SetInt("leveloflion", 14);
		Engine.Frame();
		Assert.Equal("14", Find<Text>("LionLevel").text);

		// While paused, a second of running must leave Time.time unchanged, and the native ad and
		// then the banner are requested.
		canvas.pause();
		float time = Time.time;
		Engine.Run(1);
		Assert.Equal(time, Time.time);
		Assert.True(canvas.pausePanel.activeSelf);
		Assert.Equal(new[] { "Android PlayAd(yuansheng)", "Android PlayAd(Banner)" }, Lines("Android PlayAd"));
		// After resume, time advances again and the last ad call closes the banner.
		canvas.resume();
		Engine.Run(1);
		Assert.True(Time.time > time);
		Assert.False(canvas.pausePanel.activeSelf);
		Assert.Equal("Android PlayAd(bannerClose)", Lines("Android PlayAd").Last());

		canvas.MainMenu();
		Engine.Frame();
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void Hud_MiniMapHintAndRestart()
	{
		Engine.LoadScene(1);
		CanvasHandler canvas = Find<CanvasHandler>("Canvas");
		Engine.Frame();
		Assert.False(canvas.minimapCamera.activeSelf);
		Assert.True(Shown("GamePanel") && !Shown("MapPanel"));
		canvas.miniMap();
		Assert.True(canvas.minimapCamera.activeSelf && Shown("MapPanel") && !Shown("GamePanel"));
		// Opening the map swaps the panels and stops time, and closing it restores a timeScale of
		// 1.
		Assert.Equal(0, Time.timeScale);
		canvas.miniMap();
		Assert.True(!canvas.minimapCamera.activeSelf && Shown("GamePanel") && !Shown("MapPanel"));
		Assert.Equal(1, Time.timeScale);

		canvas.ShowHint();
		Assert.True(canvas.hintPanel.activeSelf);
		Assert.Equal("Android PlayAd(yuansheng)", Lines("Android PlayAd").Last());
		canvas.CloseShowHint();
		Assert.False(canvas.hintPanel.activeSelf);

		canvas.pause();
		// Restarting from pause needs two frames to load a fresh Game scene with a new canvas and
		// a timeScale of 1.
		canvas.restart();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("Game", Scene);
		Assert.NotSame(canvas, Find<CanvasHandler>("Canvas"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Sounds_EachCodePlaysItsClip_AndTheWalkStops()
	{
		Engine.LoadScene(0);
		Engine.Frame();
		AudioScript audio = AudioScript.instanceOfAudioScript;
		string[] clips = { "buttonClick", "love", "elephent", "lion", "rhino", "wolf", "fox", "bear", "goat", "lion", "cow", "pig", "stag", "zebra", "lionWalk", "lionRun" };
		// Codes -3 to 16 cover both edges: -1 plays the background music, 0 to 15 index clips, and
		// -3, -2 and 16 print nothing.
		for (int code = -3; code <= 16; code++)
		{
			ClearLog();
			audio.playMusic(code);
			string[] expected = code == -1 ? new[] { "Play bgMusic" } : code >= 0 && code <= 15 ? new[] { "Play " + clips[code] } : new string[0];
			Assert.Equal(expected, Lines("Play "));
		}
		AudioSource[] sources = audio.gameObject.GetComponents<AudioSource>();
		// Code -2 stops the background music source.
		audio.playMusic(-2);
		Assert.False(sources.Single(s => s.clip.name == "bgMusic").isPlaying);
		ClearLog();
		audio.playButtonClickSound();
		Assert.Equal(new[] { "Play buttonClick" }, Lines("Play "));

		// The walk source must still be playing after the loop, and stopWalkingSound must stop it.
		AudioSource walk = sources.Single(s => s.clip.name == "lionWalk");
		Assert.True(walk.isPlaying);
		audio.stopWalkingSound();
		Assert.False(walk.isPlaying);
	}
}
