/*
 * Checks single parts of the game one by one: music and volume, the FPS counter, snake previews,
 * map camera and background sectors, theme lighting and blur, scroll and road clips, the gem
 * reward, and the menu system's own menus. Level launches with today's reward taken, saves
 * duration0 and starts the chosen level, so tests with circles begin with a road already running.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PartsTests
{
	static void Level(int circles = 0)
	{
		// Integer division stores the upgrade step: 25 circles save 5, and 0 saves 0.
		Play.Launch(() => { Play.RewardTakenToday(); PlayerPrefs.SetInt("duration0", circles / 5); });
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
	}

	[Fact]
	public void TheMusicPlaysItsTracksInTurnAndTheVolumesAndMuteReachEverySource()
	{
		Play.Launch(Play.RewardTakenToday);
		var music = GameObject.Find("Audio").GetComponent<AudioSource>();
		var effects = GameObject.Find("Effects").GetComponent<AudioSource>();
		Assert.Equal("music1", music.lastPlayedClip.name);
		Play.Do("seconds 90");
		// After 90 seconds the next track plays, then the first again, so the two tracks
		// alternate.
		Assert.Equal("music2", music.lastPlayedClip.name);
		Play.Do("seconds 90");
		Assert.Equal("music1", music.lastPlayedClip.name);

		// The options' sliders and mute button.
		Play.Do("tap AudioManager.SetMusicVolume 0.3", "tap AudioManager.SetEffectsVolume 0.6", "tap AudioManager.MuteAllSounds");
		// The music and effects volumes land on separate sources, and MuteAllSounds toggles the
		// mute on both.
		Assert.Equal((0.3f, 0.6f), (music.volume, effects.volume));
		Assert.True(music.mute && effects.mute);
		Play.Do("tap AudioManager.MuteAllSounds");
		Assert.False(music.mute || effects.mute);
	}

	[Fact]
	public void TheFpsCounterShowsTheFrameRateInALevel()
	{
		Level();
		Play.Do("seconds 2");
		Assert.Equal("30", Object.FindObjectOfType<FPSScript>().GetComponent<Text>().text);
	}

	[Fact]
	public void OneFingerTurnsAndTwoFingersZoomTheMainSnakePreviewWhilePreviewCamerasFollowTheTabs()
	{
		Play.Launch(Play.RewardTakenToday);
		Play.Do("tap StartMenu2.OnSnakesShopClick");
		var cameras = SnakesPreviews.Instance.GetComponentsInChildren<Camera>(true);
		Assert.All(cameras, c => Assert.True(c.gameObject.activeSelf));
		// The main preview snake is the one standing at the first main preview position.
		var main = Object.FindObjectsOfType<Snake>().Single(s => s.transform.position == SnakesPreviews.Instance.mainPreviewPosition[0]);

		// A 100 px drag turns it 5 degrees; two fingers spreading move it 0.05 nearer.
		Play.Do("touch Began 540 1700", "touch Moved 640 1700 100 0", "touch Ended 640 1700");
		// A 5-degree turn to the left reads back as 355 in eulerAngles.
		Assert.Equal(355f, main.transform.rotation.eulerAngles.y, 2);
		Play.Do("touch Began 350 1500 0 0 750 1500 0 0", "touch Moved 300 1500 -50 0 800 1500 50 0", "touch Ended 300 1500 0 0 800 1500 0 0");
		Assert.Equal(0.95f, main.transform.position.z, 3);

		Play.Do("tap TabsSnakesMenu.OnCloseAllTabsClick", "tap StartMenu2.OnLevelsShopClick");
		// Closing the snakes tabs and opening the levels shop switches every snake preview camera
		// off and a level camera on.
		Assert.All(cameras, c => Assert.False(c.gameObject.activeSelf));
		Assert.True(GameObject.Find("Level Camera 0").activeSelf);
	}

	[Fact]
	public void TheMapCameraDrawsOnceWithoutFogAndTheBackgroundSectorsFollowTheSnake()
	{
		Level(circles: 25);
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		var trees = GameObject.Find("TrackBackground").GetComponentsInChildren<MeshRenderer>(true);
		float Farthest() => trees.Where(t => t.gameObject.activeSelf).Max(t => t.transform.position.z);
		Assert.True(RenderSettings.fog);
		// The map camera's object is inactive, so it is found through
		// Resources.FindObjectsOfTypeAll.
		Assert.False(((MapCamera)Resources.FindObjectsOfTypeAll(typeof(MapCamera)).Single()).gameObject.activeSelf);
		// Trees every 20 m over 960 m in 12 sectors: the first three are on, then three from the snake's.
		Assert.Equal(220f, Farthest());

		QuestTests.Drive(45, v => 10 + v);
		Assert.True(GameController.Instance.snakeInGame.transform.position.z > 80f);
		// The 960 m span in 12 sectors gives 80 m each. Once the snake is past 80 m it is in
		// sector 1, so sectors 1–3 are on, and the last tree of sector 3 (240–320 m) stands at
		// 300.
		Assert.Equal(300f, Farthest());
	}

	[Fact]
	public void ALevelTakesFogSkyAndLightFromTheThemeAndBlursBehindPopups()
	{
		Play.Launch(Play.RewardTakenToday);
		// Palette 3 selects theme index 2, the index the colours below are read for.
		Play.Do("tap StartMenu2.OnPalette3Click", "tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
		var data = PlayerData.Instance;
		Assert.Equal(data.GetFogColor(2), RenderSettings.fogColor);
		Assert.Equal(data.GetSkyColor(2), Camera.main.backgroundColor);
		Assert.Equal(data.GetMainLightColor(2), GameObject.Find("Directional Light").GetComponent<Light>().color);
		Assert.Equal((FogMode.Exponential, 0.03f), (RenderSettings.fogMode, RenderSettings.fogDensity));

		var blur = Camera.main.GetComponent<CameraMyGausianBlur>();
		// The blur is on while the tap-to-start popup shows and off once the run starts.
		Assert.True(blur.enabled);
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		Assert.False(blur.enabled);
	}

	[Fact]
	public void TheScrollPlaysItsSideClipsAndARoadPieceAnimatesOnceFromIdle()
	{
		Play.Launch(Play.RewardTakenToday);
		var side = LevelsVerticalScroll.Instance.elementsVS.GetComponent<PlayableDirector>();
		Play.Do("swipe 540 600 540 1300");
		// An upward swipe plays ScrollUp on the side elements' director, and a downward swipe
		// swaps in ScrollDown.
		Assert.Equal(("ScrollUp", PlayState.Playing), (side.playableAsset.name, side.state));
		Play.Do("frames 30", "swipe 540 1300 540 600");
		Assert.Equal("ScrollDown", side.playableAsset.name);

		Play.Do("frames 30", "tap StartMenu2.OnPlayCenterButtonClick", "frames 30", "tap RoadAnimator.Play");
		var road = Object.FindObjectsOfType<RoadAnimator>().Single(r => r.GetComponent<Animator>().GetBool("Start"));
		var animator = road.GetComponent<Animator>();
		// The clip's end event, then a state other than Idle: no new play.
		road.AnimationFinishEvent();
		animator.Play("Start");
		Play.Do("tap RoadAnimator.Play");
		// After the finish event and a non-Idle state, a second Play leaves the Start bool off.
		Assert.False(animator.GetBool("Start"));
	}

	[Fact]
	public void TheGemAnimationEndAddsTheDoubledStarsAndReloadsTheLevel()
	{
		Level();
		// No circles: the first block ends the run, and the continue countdown runs out.
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 30");
		Assert.NotNull(Menu<PopupGameOverMenu>.Instance);
		var gc = GameController.Instance;
		// Both values are read before the ad, so the doubling can be checked against them.
		int stars = gc.ResultStarsMaxSession, run = gc.ResultStars;

		// The ad's reward starts the 1.5 s gem animation; its end switches IncreaseGemsClose on.
		Play.Do("tap PopupGameOverMenu.OnX2Click", "seconds 1");
		// After one second the 1.5 s animation is still running, so nothing is added yet; after
		// the next second the run's stars are added twice.
		Assert.Equal(stars, gc.ResultStarsMaxSession);
		Play.Do("seconds 1");
		Assert.Equal(stars + 2 * run, gc.ResultStarsMaxSession);
		Assert.NotNull(Menu<PopupTapToStart>.Instance);
	}

	[Fact]
	public void TheMenuSystemsOwnMenusOpenAndCloseThroughTheMenuManager()
	{
		Play.Launch(Play.RewardTakenToday);
		// Nothing in the game opens them: they are opened as their own code does.
		MainMenu.Show();
		Play.Do("tap MainMenu.OnPlayPressed", "back");
		// Back over the game menu opens the pause menu, which hides the main menu.
		Assert.NotNull(PauseMenu.Instance);
		Assert.False(MainMenu.Instance.gameObject.activeSelf);
		Play.Do("tap PauseMenu.OnQuitPressed");
		// Quit closes both the pause and game menus and shows the main menu again.
		Assert.True(PauseMenu.Instance == null && GameMenu.Instance == null);
		Assert.True(MainMenu.Instance.gameObject.activeSelf);

		Play.Do("tap MainMenu.OnOptionsPressed");
		OptionsMenu.Instance.Slider.value = 0.5f;
		Play.Do("tap OptionsMenu.OnMagicButtonPressed");
		// The title formats the slider value with the percent format, so the expected text is
		// built the same way.
		Assert.Equal(string.Format("This menu is {0:P} awesome", 0.5f), AwesomeMenu.Instance.Title.text);
		Play.Do("back", "back");
		// Two backs close the awesome and options menus; a third on the main menu requests
		// quitting.
		Assert.True(AwesomeMenu.Instance == null && OptionsMenu.Instance == null);
		Play.Do("back");
		Assert.True(EngineHost.QuitRequested);
	}
}
