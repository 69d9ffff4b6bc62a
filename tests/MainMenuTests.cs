/*
 * Each test drives the start scene from a fresh launch of the app through Play. The test seeds
 * PlayerPrefs in the launch callback, sends scripted swipes, taps and frame waits, and then checks
 * three things: the saved keys, the text dump from Play.Screen, and live Unity objects. The local
 * Launch marks today's reward as taken, so only the start menu is stacked. The daily-reward tests
 * call Play.Launch directly so that the reward popup opens. Up, ToSnakes and Settle are the
 * reusable gestures.
 */
using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The main menu's jobs, each from the start.</summary>
public class MainMenuTests
{
	/// <summary>
	/// Both dates are formatted with PlayerData.DateFormat, so they compare equal to the strings
	/// the game saves; saving Yesterday under rewardChangeDay makes the launch count as a new
	/// reward day.
	/// </summary>
	static readonly string Today = DateTime.Now.ToString(PlayerData.DateFormat);
	static readonly string Yesterday = DateTime.Now.AddDays(-1).ToString(PlayerData.DateFormat);
	// Swipes on the previews (y counts from the bottom of a 1080x1920 screen), then the step's frames.
	const string Up = "swipe 500 800 500 1200", ToSnakes = "swipe 900 1000 300 1000", Settle = "frames 20";

	/// <summary>A launch on a day whose reward is already taken: nothing opens over the start menu.</summary>
	static void Launch(Action saved = null)
	{
		// The reward mark is written before the test's own values, so a callback that sets reward
		// keys overrides it.
		Play.Launch(() => { Play.RewardTakenToday(); saved?.Invoke(); });
	}

	/// <summary>
	/// Unity's PlayerPrefs.GetInt returns 0 for a key that was never saved, so an unset index reads
	/// as the first level or snake.
	/// </summary>
	static int Int(string key) => PlayerPrefs.GetInt(key);
	static string Str(string key) => PlayerPrefs.GetString(key);

	/// <summary>
	/// Leaving through the pause popup's main-menu button brings the player back to Start, where
	/// the rating tests expect their popup; the 10 frames give that scene time to load.
	/// </summary>
	static void PlayARun() => Play.Do("tap StartMenu2.OnPlayCenterButtonClick", Settle, "tap StatusBarMenu.OnHomeButtonClick",
		"tap PopupGamePause.OnMainMenuClick", "frames 10");

	[Fact]
	public void LaunchShowsTheSavedLevelsHighScoreThemeColoursAndSchedulesTheReminder()
	{
		// Language 1 gives the English texts checked below; without it the level names read in
		// Cyrillic, as in the swipe test.
		Launch(() => { PlayerPrefs.SetInt("levelIndex", 1); PlayerPrefs.SetInt("highScore1", 77); PlayerPrefs.SetInt("levelThemeIndex1", 3); PlayerPrefs.SetInt("language", 1); PlayerPrefs.SetInt("stars", 42); });
		Play.Do("seconds 4");
		var screen = Play.Screen();
		// A count of 1 means the start menu is the only menu on the stack.
		Assert.Equal(1, MenuManager.Instance.MenuCount());
		Assert.True(StartMenu2.Instance.gameObject.activeSelf);
		Assert.Contains("StatusBarMenu/starsMax: 42", screen);
		Assert.Contains("highScoreValue: 77", screen);
		Assert.Contains("highScoreText: HIGH SCORE", screen);
		Assert.Contains("LevelName: FROST", screen);
		// Theme index 3 gives a red channel of 3/12 in the sky, fog and light alike; the palette
		// test checks the same rule with indexes 1 and 4.
		Assert.Equal(3 / 12f, Camera.main.backgroundColor.r, 3);
		Assert.Equal(3 / 12f, RenderSettings.fogColor.r, 3);
		Assert.Equal(3 / 12f, GameObject.Find("Directional Light").GetComponent<Light>().color.r, 3);
		Assert.Equal("Get your daily bonus.", NotificationManager.Pending[NotificationController.DailyRewardNotificationId].Title);
	}

	[Fact]
	public void SwipesStepTheLevelAndSnakeAndSlideBetweenTheListsAndTheChoiceIsKept()
	{
		Launch(() => PlayerPrefs.SetInt("highScore1", 77));
		Play.Do(Up, Settle);
		Assert.Equal(1, Int("levelIndex"));
		Assert.Contains("LevelName: ЗИМА", Play.Screen());
		Assert.Contains("highScoreValue: 77", Play.Screen());
		Assert.False(LevelsVerticalScroll.Instance.lockImage.activeSelf);
		// Two more steps reach level 3, which is locked: its lock image shows, the high score
		// disappears and the centre button is hidden.
		Play.Do(Up, Settle, Up, Settle);
		Assert.DoesNotContain("highScoreValue", Play.Screen());
		Assert.True(LevelsVerticalScroll.Instance.lockImage.activeSelf);
		Assert.False(StartMenu2.Instance.centerButton.activeSelf);
		// On the snakes list the camera sits at x -20, and the Up swipe steps snakeIndex from 0 to
		// 1.
		Play.Do(ToSnakes, Settle, Up, Settle);
		Assert.Equal(-20f, Camera.main.transform.position.x, 3);
		Assert.Equal(1, Int("snakeIndex"));

		// Reloading Start without a new launch shows that the lists come back at the previews last
		// shown, locked level 3 included.
		SceneManager.LoadScene("Start");
		Play.Do("frames 10");
		Assert.Equal(3, LevelsVerticalScroll.Instance.GetPreviewIndex());
		Assert.Equal(1, SnakesVerticalScroll.Instance.GetPreviewIndex());
		Assert.Contains("LevelName: ГРИБЫ", Play.Screen());
	}

	[Fact]
	public void ASwipeKeepsItsDominantAxisAndNoneStartsAtTheScreenEdgesOrUnderSevenPixels()
	{
		Launch();
		// This swipe moves 400 px across and 500 px up, so the vertical axis wins: the level steps
		// and the camera stays at x -200 on the levels list.
		Play.Do("swipe 300 800 700 1300", Settle);
		Assert.Equal(1, Int("levelIndex"));
		Assert.Equal(-200f, Camera.main.transform.position.x, 3);
		// A tap whose finger drifts a few pixels up is no swipe either.
		Play.Do("swipe 500 300 500 1000", Settle, "swipe 500 1800 500 1000", Settle, "swipe 500 1000 494 1000", Settle, "swipe 500 1000 500 1005", Settle);
		// None of the four gestures moves anything: two start at the screen edges and two move
		// less than seven pixels.
		Assert.Equal(1, Int("levelIndex"));
		Assert.Equal(-200f, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void TheCentreButtonPlaysTheChosenLevelWithTheChosenSnakeOrOffersTheUnlock()
	{
		Launch(() => PlayerPrefs.SetInt("snakeIndex", 2));
		Play.Do(Up, Settle, "tap StartMenu2.OnPlayCenterButtonClick", Settle);
		Assert.Equal("Frost", SceneManager.GetActiveScene().name);
		// The snake object's name is one higher than the saved index, so index 2 plays Snake3.
		Assert.StartsWith("Snake3", GameController.Instance.snakeInGame.name);

		// The Play button plays the chosen level too.
		Launch(() => PlayerPrefs.SetInt("levelIndex", 1));
		Play.Do("tap StartMenu2.OnPlayClick", Settle);
		Assert.Equal("Frost", SceneManager.GetActiveScene().name);

		Launch(() => PlayerPrefs.SetInt("levelIndex", 4));
		// Level 4 is locked, so the scene stays Start and the unlock popup shows its price of 600.
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick");
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		Assert.Equal("600", PopupLevelMenuVS.Instance.starsToUpgradeText.text);
	}

	[Fact]
	public void UnlockingALockedLevelAndSnakePaysTheirPriceAndSelectsThem()
	{
		Launch(() => { PlayerPrefs.SetInt("stars", 1000); PlayerPrefs.SetInt("levelIndex", 3); PlayerPrefs.SetInt("snakeIndex", 4); });
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "tap PopupLevelMenuVS.OnOpenNowClick");
		// Level 3 costs 500 of the 1000 stars, and the fourth character of unlockLevels turns from
		// 0 to 1.
		Assert.Equal(500, Int("stars"));
		Assert.Equal("1111000", Str("unlockLevels"));
		Assert.False(LevelsVerticalScroll.Instance.lockImage.activeSelf);
		// The snake is locked in the other list: the camera slides there, then its popup opens.
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", Settle, "tap PopupSnakeMenuVS.OnOpenNowClick");
		// The snake costs 350, so 500 drops to 150, and the fifth character of unlockSnakes is
		// set.
		Assert.Equal(150, Int("stars"));
		Assert.Equal("111010000", Str("unlockSnakes"));
		Assert.Equal(4, Int("snakeIndex"));
		Assert.Contains("starsMax: 150", Play.Screen());
	}

	[Fact]
	public void WithoutEnoughStarsTheFirstTapWarnsAndTheSecondCloses()
	{
		Launch(() => { PlayerPrefs.SetInt("stars", 100); PlayerPrefs.SetInt("levelIndex", 3); });
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "tap PopupLevelMenuVS.OnOpenNowClick");
		Assert.True(PopupLevelMenuVS.Instance.notEnoughStars.gameObject.activeSelf);
		Play.Do("tap PopupLevelMenuVS.OnOpenNowClick");
		// The second tap closes the popup without spending anything; the unlock string still shows
		// only the first three levels open.
		Assert.Null(PopupLevelMenuVS.Instance);
		Assert.Equal(100, Int("stars"));
		Assert.Equal("1110000", Str("unlockLevels"));
	}

	[Fact]
	public void APaletteButtonSavesAnOpenThemeAndSellsALockedOne()
	{
		Launch(() => PlayerPrefs.SetInt("stars", 300));
		var mesh = LevelsPreviews.Instance.levelsPreview[0].GetComponentInChildren<MeshFilter>();
		float u = mesh.mesh.uv[0].x;
		Play.Do("tap StartMenu2.OnPalette2Click");
		// Palette n sets theme index n-1 when the theme is open, so palette 2 saves index 1 and
		// the fog red becomes 1/12.
		Assert.Equal(1, Int("levelThemeIndex0"));
		Assert.Equal(1 / 12f, RenderSettings.fogColor.r, 3);
		// Each theme index shifts the preview mesh's u coordinate by 400/2048, so index 1 adds
		// 400/2048 and the shop's cell 3 (index 2) adds 800/2048.
		Assert.Equal(u + 400f / 2048f, mesh.mesh.uv[0].x, 4);
		// A theme chosen in the shop shows on the preview.
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap TabPages.Show 2", "tap Tab2Levels.Cell3Click", "tap TabsLevelsMenu.OnCloseAllTabsClick");
		Assert.Equal(u + 800f / 2048f, mesh.mesh.uv[0].x, 4);
		Play.Do("tap StartMenu2.OnPalette5Click", "tap PopupPaletteMenu.OnOpenNowClick");
		// Palette 5 is locked: buying it costs 250 of the 300 stars, sets the fifth character of
		// unlockThemes and selects index 4.
		Assert.Equal(50, Int("stars"));
		Assert.Equal("111010000000", Str("unlockThemes"));
		Assert.Equal(4, Int("levelThemeIndex0"));
		Assert.Equal(4 / 12f, Camera.main.backgroundColor.r, 3);
		Play.Do(ToSnakes, Settle, "tap StartMenu2.OnPalette3Click");
		// On the snakes list a palette tap sets the snake's theme, not the level's.
		Assert.Equal(2, Int("snakeThemeIndex0"));
	}

	[Fact]
	public void TheStatusBarSwitchesSettingsSoundControlAndLanguageAndOpensItsPopups()
	{
		Launch();
		var bar = StatusBarMenu.Instance;
		Play.Do("tap StatusBarMenu.OnSettingsClick");
		Assert.True(bar.soundImage.gameObject.activeSelf && bar.gdrpButton.activeSelf);
		Play.Do("tap StatusBarMenu.OnSoundClick", "tap StatusBarMenu.OnControlClick", "tap StatusBarMenu.OnLangClick");
		Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
		// Each toggle is tapped once: all AudioSources mute and sound is saved as 1, control
		// becomes Gyro, and the labels switch to English.
		Assert.Equal(1, Int("sound"));
		Assert.Equal((int)ControlType.Gyro, Int("control"));
		var screen = Play.Screen();
		foreach (var label in new[] { "highScoreText: HIGH SCORE", "label: Play", "label: LEVELS", "label: SNAKES", "label: Eng", "LevelName: FOREST" })
			Assert.Contains(label, screen);
		Play.Do("tap StatusBarMenu.OnHomeButtonClick");
		Assert.NotNull(PopupMainPause.Instance);
		// A second Home tap closes the pause popup, and Donate then opens its own popup.
		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap StatusBarMenu.OnDonateClick");
		Assert.Null(PopupMainPause.Instance);
		Assert.NotNull(PopupDonateMenu.Instance);
	}

	[Fact]
	public void TheConsentPopupSavesTheAnswerOpensThePoliciesAndSellsTheAdFreeBalance()
	{
		Launch();
		Play.Do("tap StatusBarMenu.OnSettingsClick", "tap StatusBarMenu.OnGDRPClick", "tap PopupGDRPMenu.OnOpenGoogleAdMobPolicy",
			"tap PopupGDRPMenu.OnOpenSnakePolicy", "tap PopupGDRPMenu.OnGDRPNoClick");
		// Each policy button opens one URL, so two are recorded.
		Assert.Equal(2, Application.OpenedUrls.Count);
		// No saves gdrp 1, and Yes later saves 0.
		Assert.Equal(1, Int("gdrp"));
		Assert.Null(PopupGDRPMenu.Instance);
		Play.Do("tap StatusBarMenu.OnSettingsClick", "tap StatusBarMenu.OnGDRPClick", "tap PopupGDRPMenu.OnGDRPYesClick");
		Assert.Equal(0, Int("gdrp"));
		Play.Do("tap StatusBarMenu.OnSettingsClick", "tap StatusBarMenu.OnGDRPClick", "tap PopupGDRPMenu.OnPayAddsFreeClick");
		Assert.Equal(10001, Int("stars"));
		Assert.Contains("starsMax: 10001", Play.Screen());
	}

	[Fact]
	public void TheDailyRewardPaysTheDaysStarsOnceAndThreeTimesThroughTheAd()
	{
		// The launch advances rewardIndex from 1 to 2, so the third border is highlighted.
		Play.Launch(() => { PlayerPrefs.SetInt("rewardIndex", 1); PlayerPrefs.SetString("rewardChangeDay", Yesterday); });
		Assert.True(PopupDailyRewardMenu.Instance.thickBorders[2].gameObject.activeSelf);
		Play.Do("tap PopupDailyRewardMenu.OnOkClick", "tap StartMenu2.OnCalenarClick", "frames 1");
		Assert.Equal(100, Int("stars"));
		// Reopening from the calendar shows the tomorrow button, and OK there pays nothing more.
		Assert.True(PopupDailyRewardMenu.Instance.OkTomorrowButton.activeSelf);
		Play.Do("tap PopupDailyRewardMenu.OnOkClick");
		Assert.Null(PopupDailyRewardMenu.Instance);
		Assert.Equal(100, Int("stars"));

		// No ad to show: the day's reward is still there for OK.
		Play.Launch();
		// Without a ready ad, X2 pays nothing; the finally block restores readiness even if the
		// tap throws.
		UnityEngine.Monetization.Monetization.TestReady = false;
		try { Play.Do("tap PopupDailyRewardMenu.OnX2Click"); }
		finally { UnityEngine.Monetization.Monetization.TestReady = true; }
		Play.Do("tap PopupDailyRewardMenu.OnOkClick");
		// A fresh launch starts at the first day, whose reward is 25 stars.
		Assert.Equal(25, Int("stars"));

		Play.Launch();
		Play.Do("tap PopupDailyRewardMenu.OnX2Click");
		// Through the ad the day pays three times 25.
		Assert.Equal(75, Int("stars"));
		Assert.Contains("starsMax: 75", Play.Screen());
	}

	[Fact]
	public void ALaunchOnTheSameSavesFileKeepsTheBalanceAndTheDaysRewardTaken()
	{
		var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// Both launches load the same temporary file, so the second one reads the 25 stars and the
		// taken reward back before the file is deleted.
		Play.Launch(() => PlayerPrefs.Load(file));
		Play.Do("tap PopupDailyRewardMenu.OnOkClick");
		Play.Launch(() => PlayerPrefs.Load(file));
		File.Delete(file);
		Assert.Null(PopupDailyRewardMenu.Instance);
		Assert.Contains("starsMax: 25", Play.Screen());
	}

	[Fact]
	public void TheRewardDayAdvancesOnceADayWrapsAfterTheSixthAndPaysATheme()
	{
		Play.Launch(() => { PlayerPrefs.SetInt("rewardIndex", 4); PlayerPrefs.SetString("rewardChangeDay", Yesterday); });
		// From yesterday, index 4 advances to 5, the sixth day, whose OK unlocks the fourth theme.
		Assert.Equal(5, Int("rewardIndex"));
		Play.Do("tap PopupDailyRewardMenu.OnOkClick");
		Assert.Equal("111100000000", Str("unlockThemes"));
		Play.Launch(() => { PlayerPrefs.SetInt("rewardIndex", 5); PlayerPrefs.SetString("rewardChangeDay", Yesterday); });
		// Index 5 wraps to 0.
		Assert.Equal(0, Int("rewardIndex"));
		// On the same day the index stays put and no reward popup opens.
		Launch(() => { PlayerPrefs.SetInt("rewardIndex", 3); PlayerPrefs.SetString("rewardChangeDay", Today); });
		Assert.Equal(3, Int("rewardIndex"));
		Assert.Null(PopupDailyRewardMenu.Instance);
	}

	[Fact]
	public void AfterARunTheRatingSendsFourStarsAndMoreToTheStoreAndLessToMail()
	{
		Launch();
		PlayARun();
		Play.Do("tap PopupRatingMenu.OnRateStarClick 4", "seconds 1");
		Assert.Equal("market://details?id=" + Application.identifier, Application.OpenedUrls.Single());
		Assert.Null(PopupRatingMenu.Instance);
		Assert.Equal(1, Int("canShowRating"));
		// A new launch starts from the values seeded in its callback, so the popup comes back even
		// though canShowRating was just saved as 1.
		Launch();
		PlayARun();
		Play.Do("tap PopupRatingMenu.OnRateStarClick 3", "seconds 1");
		Assert.StartsWith("mailto:", Application.OpenedUrls.Single());
		Launch();
		PlayARun();
		Play.Do("tap PopupRatingMenu.OnLaterClick");
		Assert.Null(PopupRatingMenu.Instance);
		Assert.True(PlayerData.Instance.GetCanShowRating());
	}

	[Fact]
	public void TheRatingShowsOncePerSessionAndNeverAfterARating()
	{
		Launch();
		PlayARun();
		Play.Do("tap PopupRatingMenu.OnNeverClick");
		Assert.Equal(1, Int("canShowRating"));
		// The second run in the same session returns to Start with no rating popup.
		PlayARun();
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		Assert.Null(PopupRatingMenu.Instance);
		Launch(() => PlayerPrefs.SetInt("canShowRating", 1));
		PlayARun();
		Assert.Null(PopupRatingMenu.Instance);
	}

	[Fact]
	public void BackClosesTheTopMenuAndOnTheStartMenuExits()
	{
		Play.Launch();
		Play.Do("back");
		Assert.Null(PopupDailyRewardMenu.Instance);
		// A popup keeps the start menu shown under it.
		Play.Do("tap StatusBarMenu.OnHomeButtonClick");
		Assert.True(PopupMainPause.Instance != null && StartMenu2.Instance.gameObject.activeSelf);
		Play.Do("back");
		Assert.Null(PopupMainPause.Instance);
		Assert.False(EngineHost.QuitRequested);
		// Back on the bare start menu requests quitting; the pause popup's Exit does the same.
		Play.Do("back");
		Assert.True(EngineHost.QuitRequested);
		Launch();
		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupMainPause.OnExitClick");
		Assert.True(EngineHost.QuitRequested);
	}
}
