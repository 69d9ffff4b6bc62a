/*
 * Exercises the shop end to end through Play, which launches the game with chosen PlayerPrefs,
 * drives it by named taps, swipes and frame waits, and reads back the screen. Each test launches
 * afresh, opens the levels or snakes shop and checks what the tabs, purchase popups and upgrade
 * sliders show. It also checks what each action writes to PlayerPrefs: the unlock strings,
 * selected indices, star balance and upgrade levels. Several tests go on into a run to check that
 * the saved choices reach the game.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop: the levels and snakes tabs, their purchase popups and the upgrades.</summary>
public class ShopTests
{
	/// <summary>
	/// Launches with a setup callback that marks today's reward as taken and sets the star balance.
	/// The caller's extra writes run last inside that callback, so they can add keys or override
	/// what was set before them.
	/// </summary>
	static void Launch(int stars, System.Action saved = null)
	{
		Play.Launch(() => { Play.RewardTakenToday(); PlayerPrefs.SetInt("stars", stars); saved?.Invoke(); });
	}

	/// <summary>
	/// Returns the first loaded object of type T. Unity's FindObjectOfType skips inactive objects
	/// by default, so a closed tab or popup gives null.
	/// </summary>
	static T Active<T>() where T : Object => Object.FindObjectOfType<T>();

	/// <summary>
	/// Reads the popup's starsToUpgradeText field by name through Build.Get and returns the text it
	/// displays, so prices are compared as strings such as "600".
	/// </summary>
	static string Price(Menu popup) => ((Text)Build.Get(popup, "starsToUpgradeText")).text;

	/// <summary>
	/// Tests activeSelf rather than activeInHierarchy, so a lock or check mark counts as shown even
	/// when its parent is hidden.
	/// </summary>
	static bool Shown(Image[] images, int i) => images[i].gameObject.activeSelf;

	/// <summary>Where a snake's first UV stands: (0, 0) on its own theme's cell of the theme texture.</summary>
	static Vector2 UV(Component snake) => snake.GetComponentInChildren<MeshFilter>(true).mesh.uv[0];

	/// <summary>
	/// Buying level 4 with 700 stars leaves 100, so its price is 600, the same value the price test
	/// reads from the popup.
	/// </summary>
	[Fact]
	public void LevelsTabSelectsAnOpenLevelAndSellsALockedOne()
	{
		// The high score is stored under level index 3, the level bought below, so the start menu
		// can show it only after that level becomes the chosen one.
		Launch(700, () => PlayerPrefs.SetInt("highScore3", 77));
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap Tab1Levels.Cell2Click");
		var tab = Active<Tab1Levels>();
		// Cell 2 is an open level, so one tap selects index 1 and moves the check mark without any
		// popup.
		Assert.Equal(1, PlayerData.Instance.GetLevelIndex());
		Assert.True(Shown(tab.checkMark, 1));

		Play.Do("tap Tab1Levels.Cell4Click");
		// Tapping a locked cell only marks it with the thick border and opens the popup; the check
		// mark stays on the level chosen before.
		Assert.True(Shown(tab.locks, 3) && Shown(tab.thickBorders, 3) && Shown(tab.checkMark, 1));
		Play.Do("tap PopupLevelMenu.OnOpenNowClick");
		Assert.Null(PopupLevelMenu.Instance);
		Assert.False(Shown(tab.locks, 3));
		Assert.True(Shown(tab.checkMark, 3));
		Assert.Equal("1111000", PlayerPrefs.GetString("unlockLevels"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelIndex"));
		Assert.Equal(100, PlayerPrefs.GetInt("stars"));

		// Closing the tabs returns to the start menu, which must now show level 3's high score and
		// the 100 stars left.
		Play.Do("tap TabsLevelsMenu.OnCloseAllTabsClick");
		Assert.Equal("77", Menu<StartMenu2>.Instance.highScoreValue.text);
		Assert.Contains("starsMax: 100", Play.Screen());
		// The start menu's list shows the level bought, open, and plays it.
		Assert.Equal(3, LevelsVerticalScroll.Instance.GetPreviewIndex());
		Assert.False(LevelsVerticalScroll.Instance.IsPreviewLocked());
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
		Assert.Equal("Mushrooms", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelThemesTabAppliesAnOpenThemeAndSellsALockedOne()
	{
		// Theme cell 4 costs 200 here, taking 1000 stars down to 800. Buying it also applies it at
		// once, including the camera's sky colour.
		Launch(1000);
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap TabPages.Show 2", "tap Tab2Levels.Cell2Click");
		Assert.Equal(1, PlayerPrefs.GetInt("levelThemeIndex0"));
		Assert.Null(PopupPaletteMenu.Instance);

		Play.Do("tap Tab2Levels.Cell4Click", "tap PopupPaletteMenu.OnOpenNowClick");
		Assert.Equal('1', PlayerPrefs.GetString("unlockThemes")[3]);
		Assert.Equal(3, PlayerPrefs.GetInt("levelThemeIndex0"));
		Assert.Equal(800, PlayerPrefs.GetInt("stars"));
		Assert.Equal(PlayerData.Instance.GetSkyColor(3), Camera.main.backgroundColor);
		Assert.True(Shown(Active<Tab2Levels>().checkMark, 3));

		// A level's own theme is open in the tab while that level is chosen.
		Launch(0, () => { PlayerPrefs.SetString("unlockLevels", "1111100"); PlayerPrefs.SetInt("levelIndex", 4); });
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap TabPages.Show 2");
		Assert.False(Shown(Active<Tab2Levels>().locks, 4));
		Assert.True(Shown(Active<Tab2Levels>().locks, 5));
	}

	[Fact]
	public void BlockerThemeBoughtInTheTabColoursTheBlocksOfTheNextRun()
	{
		// Blocker theme cell 3 (index 2) costs 150: 1000 − 850. The unlock string gains a '1' at
		// that index.
		Launch(1000);
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap TabPages.Show 3", "tap Tab3Levels.Cell3Click", "tap PopupBlockerPaletteMenu.OnOpenNowClick");
		Assert.Equal("1010000", PlayerPrefs.GetString("unlockBlockerThemes"));
		Assert.Equal(850, PlayerPrefs.GetInt("stars"));
		// An open theme is selected at once, without a popup.
		Play.Do("tap Tab3Levels.Cell1Click", "tap Tab3Levels.Cell3Click");
		Assert.Null(PopupBlockerPaletteMenu.Instance);
		Assert.Equal(2, PlayerPrefs.GetInt("blockerThemeIndex"));

		Play.Do("tap TabsLevelsMenu.OnCloseAllTabsClick", "tap StartMenu2.OnPlayCenterButtonClick", "frames 60",
			"tap PopupTapToStart.OnTapToStartClick", "frames 300");
		var block = Object.FindObjectsOfType<Blocker>().First();
		// The block's default colour is gradient 2 sampled at 0.2, which ties the run's blocks to
		// the blocker theme index saved above.
		Assert.Equal(block.gradients[2].Evaluate(0.2f), block.DefaultColor);
	}

	[Fact]
	public void SnakesTabShowsThePreviewsAndSellsALockedSnake()
	{
		// Snake cell 5 (index 4) costs 250: 1000 − 750.
		Launch(1000);
		Play.Do("tap StartMenu2.OnSnakesShopClick");
		var main = (Snake[])Build.Get(SnakesPreviews.Instance, "mainPreviews");
		// Seven snakes are in preview mode while the snakes tab is open; each main preview is
		// shown only when its snake is selected or tried.
		Assert.Equal(7, Object.FindObjectsOfType<Snake>().Count(s => s.PreviewMode));
		Assert.True(main[0].gameObject.activeSelf);

		Play.Do("tap Tab1Snakes.Cell2Click");
		Assert.Equal(1, PlayerPrefs.GetInt("snakeIndex"));
		Assert.True(main[1].gameObject.activeSelf && !main[0].gameObject.activeSelf);

		// A locked snake is previewed while its popup is open.
		Play.Do("tap Tab1Snakes.Cell5Click");
		Assert.True(main[4].gameObject.activeSelf);
		Play.Do("tap PopupSnakeMenu.OnOpenNowClick");
		Assert.Equal("111010000", PlayerPrefs.GetString("unlockSnakes"));
		Assert.Equal(4, PlayerPrefs.GetInt("snakeIndex"));
		Assert.Equal(750, PlayerPrefs.GetInt("stars"));
		Assert.True(Shown(Active<Tab1Snakes>().checkMark, 4));
		Assert.Equal(4, SnakesVerticalScroll.Instance.GetPreviewIndex());
	}

	[Fact]
	public void SnakeThemesTabSelectsAndSellsThemesOfTheChosenSnake()
	{
		// Snake themes are saved per snake, so with snake 2 chosen the key is snakeThemeIndex2.
		// Theme cell 6 costs 300: 1000 − 700.
		Launch(1000, () => PlayerPrefs.SetInt("snakeIndex", 2));
		Play.Do("tap StartMenu2.OnSnakesShopClick", "tap TabPages.Show 3", "tap Tab3Snakes.Cell2Click");
		Assert.Equal(1, PlayerPrefs.GetInt("snakeThemeIndex2"));
		// Both tab previews of snake 2 move from its own theme's cell (3) to theme 2's.
		foreach (var previews in new[] { "snakesPreviews", "mainPreviews" })
			Assert.Equal(new Vector2(-400f / 2048f, 0f), UV(((Snake[])Build.Get(SnakesPreviews.Instance, previews))[2]));

		Play.Do("tap Tab3Snakes.Cell6Click", "tap PopupSnakePaletteMenu.OnOpenNowClick");
		Assert.Equal("111001000000", PlayerPrefs.GetString("unlockSnakeThemes"));
		Assert.Equal(5, PlayerPrefs.GetInt("snakeThemeIndex2"));
		Assert.Equal(700, PlayerPrefs.GetInt("stars"));
		Assert.False(Shown(Active<Tab3Snakes>().locks, 5));
	}

	[Fact]
	public void TheRunsSnakeWearsTheThemeTriedFromTheSnakesListElseItsSavedOneElseItsOwn()
	{
		// The three launches show the order of priority. With no saved theme the run's UV is zero,
		// its own cell. With theme 5 saved, the saved theme's offset is used. A theme tried from
		// the start menu's list, reached by the swipe, outranks the saved one.
		Launch(0, () => PlayerPrefs.SetInt("snakeIndex", 2));
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
		Assert.Equal(Vector2.zero, UV(GameController.Instance.snakeInGame));
		System.Action saved = () => { PlayerPrefs.SetInt("snakeIndex", 2); PlayerPrefs.SetInt("snakeThemeIndex2", 5); };
		Launch(0, saved);
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
		Assert.Equal(new Vector2(-800f / 2048f, -198f / 2048f), UV(GameController.Instance.snakeInGame));
		Launch(0, saved);
		Play.Do("swipe 900 1000 300 1000", "frames 20", "tap StartMenu2.OnPalette8Click", "tap PopupPaletteMenu.OnTryClick", "frames 30");
		Assert.Equal(new Vector2(0f, -198f / 2048f), UV(GameController.Instance.snakeInGame));
	}

	[Fact]
	public void UpgradesArePaidWarnedSavedAndUsedByTheNextRun()
	{
		// Each of the four first upgrade levels costs 50, so buying all four takes 230 stars down
		// to 30. Each popup buys on its first tap while the stars cover the price.
		Launch(230);
		Play.Do("tap StartMenu2.OnSnakesShopClick", "tap TabPages.Show 2",
			"tap SliderStrength.SliderClick", "tap PopupGainDurationMenu.OnPopupClick",
			"tap SliderGainDuration.SliderClick", "tap PopupBoostDurationMenu.OnPopupClick",
			"tap SliderManeuverability.SliderClick", "tap PopupManeuverabilityMenu.OnPopupClick",
			"tap SliderImpactForce.SliderClick", "tap PopupImpactForceMenu.OnPopupClick");
		Assert.Equal(30, PlayerPrefs.GetInt("stars"));
		foreach (var key in new[] { "duration0", "boost0", "maneuverability0", "impactForce0" })
			Assert.Equal(1, PlayerPrefs.GetInt(key));
		var slider = Active<SliderImpactForce>();
		// After one level the first square is active and the second offers the next purchase with
		// a plus.
		Assert.Equal(slider.ActiveSquare, slider.sliderButtons[0].sprite);
		Assert.Equal(slider.SquareWithPlus, slider.sliderButtons[1].sprite);

		// Level 2 costs 100: the first tap warns, the second closes, nothing is bought.
		Play.Do("tap SliderImpactForce.SliderClick", "tap PopupImpactForceMenu.OnPopupClick");
		Assert.True(PopupImpactForceMenu.Instance.notEnoughStars.gameObject.activeSelf);
		Assert.Contains("недостаточно звезд", Play.Screen());
		Play.Do("tap PopupImpactForceMenu.OnPopupClick");
		Assert.Null(PopupImpactForceMenu.Instance);
		Assert.Equal(1, PlayerPrefs.GetInt("impactForce0"));
		Assert.Equal(30, PlayerPrefs.GetInt("stars"));

		// The run reads the bought levels; the expected circle count, boost time and sensitivity
		// are the values for these upgrade levels.
		Play.Do("tap TabsSnakesMenu.OnCloseAllTabsClick", "tap StartMenu2.OnPlayCenterButtonClick", "frames 60");
		Assert.Equal(5, GameController.Instance.currentCircles);
		Assert.Equal(3.4f, PlayerData.Instance.BoostTime, 3);
		Assert.Equal(0.3f, PlayerData.Instance.ControlSensitivity, 3);
		Assert.Equal(1, PlayerData.Instance.ImpactForce);

		// A block no larger than the impact force breaks on first touch, for no circles.
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		var snake = GameController.Instance.snakeInGame.transform;
		Blocker block = null;
		// Waits up to 100 × 5 frames for a block straight ahead of the snake, within 0.2 units
		// across and 1 to 3 units forward. If none comes, block stays null and SetNumber throws,
		// which fails the test.
		for (int i = 0; i < 100 && block == null; i++)
		{
			Play.Do("frames 5");
			block = Object.FindObjectsOfType<Blocker>().FirstOrDefault(b => Mathf.Abs(b.transform.position.x - snake.position.x) < 0.2f
				&& b.transform.position.z - snake.position.z is > 1f and < 3f);
		}
		// Setting the block's number to 1 makes it equal to impact force 1, so the snake should
		// break it on contact without spending circles.
		block.SetNumber(1);
		float circles = GameController.Instance.currentCircles;
		// Steps one frame at a time, for up to 60 frames, until the block is deactivated.
		for (int i = 0; i < 60 && block.gameObject.activeSelf; i++)
			Play.Do("frames 1");
		Assert.False(block.gameObject.activeSelf);
		Assert.Equal(circles, GameController.Instance.currentCircles);
	}

	[Fact]
	public void CloseAllTabsWaitsForThePopupOverTheTabs()
	{
		Launch(0);
		// A slider tap opens its popup over the tabs, which sets PopupShown and hides the first
		// tab image.
		Play.Do("tap StartMenu2.OnSnakesShopClick", "tap TabPages.Show 2", "tap SliderManeuverability.SliderClick");
		var tabs = Active<Tabs>();
		Assert.True(tabs.PopupShown);
		Assert.False(tabs.tabsImages[0].gameObject.activeSelf);

		// Another slider closes the open popup and opens its own; close all tabs waits for it.
		Play.Do("tap SliderImpactForce.SliderClick", "tap TabsSnakesMenu.OnCloseAllTabsClick");
		Assert.Null(PopupManeuverabilityMenu.Instance);
		Assert.NotNull(PopupImpactForceMenu.Instance);
		Assert.NotNull(TabsSnakesMenu.Instance);

		// Only once the popup closes and the tab image returns does close-all take effect, leaving
		// just the start menu open.
		Play.Do("tap PopupImpactForceMenu.OnPopupCloseClick");
		Assert.True(tabs.tabsImages[0].gameObject.activeSelf);
		Play.Do("tap TabsSnakesMenu.OnCloseAllTabsClick");
		Assert.Null(TabsSnakesMenu.Instance);
		Assert.Equal(1, MenuManager.Instance.MenuCount());
	}

	[Fact]
	public void PricesGrowWithTheIndexOrTheUpgradeLevel()
	{
		// Impact force level 3 makes its next level cost 200 and show "+ 40%". In the levels shop,
		// locked cells 4 and 6 show 600 and 800, so the price rises 100 per cell.
		Launch(0, () => PlayerPrefs.SetInt("impactForce0", 3));
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap Tab1Levels.Cell4Click");
		Assert.Equal("600", Price(PopupLevelMenu.Instance));
		Play.Do("tap Tab1Levels.Cell6Click");
		Assert.Equal("800", Price(PopupLevelMenu.Instance));
		Play.Do("tap PopupLevelMenu.OnPopupCloseClick", "tap TabPages.Show 2", "tap Tab2Levels.Cell12Click");
		Assert.Equal("600", Price(PopupPaletteMenu.Instance));
		Play.Do("tap PopupPaletteMenu.OnPopupCloseClick", "tap TabPages.Show 3", "tap Tab3Levels.Cell7Click");
		Assert.Equal("350", Price(PopupBlockerPaletteMenu.Instance));

		Play.Do("tap PopupBlockerPaletteMenu.OnPopupCloseClick", "tap TabsLevelsMenu.OnCloseAllTabsClick",
			"tap StartMenu2.OnSnakesShopClick", "tap Tab1Snakes.Cell4Click");
		Assert.Equal("200", Price(PopupSnakeMenu.Instance));
		Play.Do("tap PopupSnakeMenu.OnPopupCloseClick", "tap TabPages.Show 3", "tap Tab3Snakes.Cell10Click");
		Assert.Equal("500", Price(PopupSnakePaletteMenu.Instance));
		Play.Do("tap PopupSnakePaletteMenu.OnPopupCloseClick", "tap TabPages.Show 2", "tap SliderImpactForce.SliderClick");
		Assert.Equal("200", Price(PopupImpactForceMenu.Instance));
		Assert.Equal("+ 40%", PopupImpactForceMenu.Instance.value.text);
		// Tapping another slider replaces the open popup. Gain duration is still at level 0 here,
		// so its price is 50.
		Play.Do("tap SliderStrength.SliderClick");
		Assert.Equal("50", Price(PopupGainDurationMenu.Instance));
	}

	[Fact]
	public void UpgradeLevelsAreKeptPerSnakeAndTheUpgradesPageShowsTheSnakeChosenOnTheGridPage()
	{
		// Upgrade keys carry the snake index: snake 1 reads impactForce1, which is 0, so its first
		// level shows 50 and "+ 10%" and takes 500 stars to 450. Snake 0's stored level 2 stays as
		// it was.
		Launch(500, () => PlayerPrefs.SetInt("impactForce0", 2));
		Play.Do("tap StartMenu2.OnSnakesShopClick", "tap Tab1Snakes.Cell2Click", "tap TabPages.Show 2", "tap SliderImpactForce.SliderClick");
		Assert.Equal(("50", "+ 10%"), (Price(PopupImpactForceMenu.Instance), PopupImpactForceMenu.Instance.value.text));
		Play.Do("tap PopupImpactForceMenu.OnPopupClick");
		Assert.Equal(1, PlayerPrefs.GetInt("impactForce1"));
		Assert.Equal(2, PlayerPrefs.GetInt("impactForce0"));
		Assert.Equal(450, PlayerPrefs.GetInt("stars"));

		// Choosing snake 0 back on the grid page makes the upgrades page load snake 0's level, 2.
		Play.Do("tap TabPages.Show 1", "tap Tab1Snakes.Cell1Click", "tap TabPages.Show 2");
		Assert.Equal(2, Active<SliderImpactForce>().InitialValue);
	}

	[Fact]
	public void ShortUnlockStringsArePaddedOrResetAsPlayerDataDoes()
	{
		// Stores unlock strings that are too short. Levels pad "1001" to 7 characters and snakes
		// pad "11" to 9, adding locked flags. The short snake-themes string is replaced by the
		// default 12-character one.
		Launch(0, () =>
		{
			PlayerPrefs.SetString("unlockLevels", "1001");
			PlayerPrefs.SetString("unlockSnakes", "11");
			PlayerPrefs.SetString("unlockSnakeThemes", "1111");
		});
		// Levels and snakes are padded with locked flags; snake themes fall back to the default.
		Play.Do("tap StartMenu2.OnLevelsShopClick");
		var levels = Active<Tab1Levels>().locks;
		// Only the first six level locks are checked; they match "100100" of the padded string,
		// with '1' meaning open.
		Assert.Equal(new[] { false, true, true, false, true, true }, levels.Select(l => l.gameObject.activeSelf));
		Assert.Equal("1001000", PlayerPrefs.GetString("unlockLevels"));

		Play.Do("tap TabsLevelsMenu.OnCloseAllTabsClick", "tap StartMenu2.OnSnakesShopClick");
		Assert.True(Shown(Active<Tab1Snakes>().locks, 2));
		Assert.Equal("110000000", PlayerPrefs.GetString("unlockSnakes"));
		Play.Do("tap TabPages.Show 3");
		Assert.True(Shown(Active<Tab3Snakes>().locks, 3));
		Assert.Equal("111000000000", PlayerPrefs.GetString("unlockSnakeThemes"));
	}
}
