using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>A level's jobs and the rules they rest on, each from the start.</summary>
public class LevelTests
{
	static GameController Game => GameController.Instance;
	static Snake Snake => Game.snakeInGame;
	static Vector3 At => Snake.transform.position;
	static Vector3 P(Component c) => c.transform.position;
	static readonly float[] Lanes = { -0.82f, -0.41f, 0f, 0.41f, 0.82f };

	/// <summary>Launches with the start circles' upgrade (5 a level) and the first level's saved stage; plays it.</summary>
	static void Level(int circles = 0, int stage = 0, Action saved = null, int frames = 30)
	{
		Play.Launch(() =>
		{
			Play.RewardTakenToday();
			PlayerPrefs.SetInt("duration0", circles / 5);
			PlayerPrefs.SetInt("levelStageIndex0", stage);
			saved?.Invoke();
		});
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames " + frames);
	}

	static void Until(Func<bool> done, int frames = 3000)
	{
		for (int i = 0; i < frames && !done(); i++)
			Play.Do("frames 1");
	}

	/// <summary>The nearest T ahead of the snake.</summary>
	static T Ahead<T>(Func<T, bool> which = null) where T : Component =>
		Object.FindObjectsOfType<T>().Where(c => P(c).z > At.z + 0.3f && (which == null || which(c)))
			.OrderBy(c => P(c).z).FirstOrDefault();

	/// <summary>A finger drags sideways until the snake is at x: a frame's dx px move it dx/10 * (2 * maneuverability + 0.3) / 30.</summary>
	static void Steer(float x)
	{
		Play.Do("touch Began 540 900");
		for (int i = 0; i < 20 && Snake != null && Mathf.Abs(x - At.x) > 0.005f; i++)
		{
			float px = Mathf.Clamp(x - At.x, -0.3f, 0.3f) * 300f / (PlayerData.Instance.ControlSensitivity * 2 + 0.3f);
			Play.Do(FormattableString.Invariant($"touch Moved {540 + px} 900 {px} 0"));
		}
		Play.Do("touch Ended 540 900");
	}

	/// <summary>Plays until done: before each row of blocks, steers to the lane whose blocks cost least.</summary>
	static void Drive(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done() && Snake != null; i++)
		{
			var row = Object.FindObjectsOfType<Blocker>().Where(b => P(b).z > At.z + 0.3f && P(b).z < At.z + 3f).ToList();
			if (row.Count > 0)
			{
				row = row.Where(b => P(b).z < row.Min(r => P(r).z) + 0.3f).ToList();
				Steer(Lanes.OrderBy(l => row.Where(b => Mathf.Abs(P(b).x - l) < 0.2f).Sum(b => b.Circles) * 10 + Mathf.Abs(l - At.x)).First());
			}
			Play.Do("frames 8");
		}
	}

	[Fact]
	public void TapToStartWaitsWithTheSnakeAndRoadAtTheSavedStageWithItsUpgradedCircles()
	{
		// Stage 2 starts 12 m before its line at 240, and so do the road and, from the first frame, the scenery.
		Level(circles: 25, stage: 2, frames: 10);
		Assert.Equal(228f, P(Object.FindObjectOfType<Road2TrackData>().backgrounds[0]).z, 3);
		Play.Do("frames 20", "seconds 1");
		Assert.True(Game.Paused && Menu<PopupTapToStart>.Instance != null);
		Assert.Equal(228f, At.z, 3);
		Assert.Equal(228f, P(Object.FindObjectOfType<Road2TrackData>().tracks[0]).z, 3);
		Assert.Equal(("25", 0), (Snake.headCounter.text, Game.currentScore));

		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 1");
		Assert.True(Menu<ForegroundPopupMenu>.Instance != null && At.z > 229f);
	}

	[Fact]
	public void TheRunSteersByTouchRecyclesTheRoadAndCountsMetersScoreAndTheMapMarker()
	{
		Level(circles: 100);
		var road = Object.FindObjectOfType<Road2TrackData>().tracks;
		int pieces = road.Count;
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 1");
		float marker = Menu<ForegroundPopupMenu>.Instance.mapPoint.localPosition.x;
		// 100 px: 10 * 0.7 units a second, for one frame.
		Play.Do("touch Began 540 900", "touch Moved 640 900 100 0", "touch Ended 640 900");
		Assert.Equal(7f / 30f, At.x, 3);

		Play.Do("seconds 20");
		Assert.Equal(pieces, road.Count);
		Assert.True(P(road[0]).z > 20f && P(road[0]).z < At.z);
		Assert.NotNull(Ahead<Blocker>());
		Assert.InRange(Game.ResultMeters, (At.z - 3f) * Game.MetersCoefficient, At.z * Game.MetersCoefficient);
		Assert.True(Game.currentScore > 0);
		Assert.Equal(Game.ResultTotalScore.ToString(), Menu<StatusBarMenu>.Instance.scoreValue.text);
		Assert.True(Menu<ForegroundPopupMenu>.Instance.mapPoint.localPosition.x > marker);
	}

	[Fact]
	public void RecountSpeedStepsSpeedAndFormationsEvery120MetresAndStopsAtTheCap()
	{
		// Stage 3 starts at 348: two steps of 0.25 over 1.5; past 360 three, and Difficulty2 past the 4th line.
		Level(circles: 500, stage: 3);
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "frames 62");
		Assert.Equal((2f, FormatoinDifficultyType.Difficulty1), (Snake.speed, Game.FormationDifficulty));
		Until(() => At.z > 360f);
		Play.Do("frames 62");
		Assert.Equal((2.25f, FormatoinDifficultyType.Difficulty2), (Snake.speed, Game.FormationDifficulty));

		// Stage 8, the level's second round from 0: the finished round's length counts, the speed stops at 3.
		Level(stage: 8);
		Assert.Equal(0f, At.z);
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "frames 62");
		Assert.Equal((3f, FormatoinDifficultyType.Difficulty3), (Snake.speed, Game.FormationDifficulty));
	}

	[Fact]
	public void ANumberOrRingAddsCirclesDoubledForFiveSecondsAfterACarrotAndAMineTakesAThird()
	{
		Level(circles: 100);
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		// The level's bonuses lie in the left lane past the start: a ring, a carrot, a ring, a mine.
		Steer(Lanes[0]);
		Until(() => Game.currentCircles != 100);
		Assert.Equal((105f, "+5"), (Game.currentCircles, Snake.bonus_Lbl.text));
		Until(() => Game.currentCircles != 105);
		Assert.Equal((115f, "+10"), (Game.currentCircles, Snake.bonus_Lbl.text));
		Until(() => Game.currentCircles != 115);
		Assert.Equal((77f, "Mine! -38"), (Game.currentCircles, Snake.bonus_Lbl.text));
		Assert.Equal(4, Game.ResultBonuses);

		// Past the carrot's five seconds, a number adds its own value.
		Steer(Lanes[2]);
		Until(() => Ahead<BonuceNumber>() != null);
		var number = Ahead<BonuceNumber>();
		Steer(P(number).x);
		Until(() => At.z > P(number).z - 0.5f);
		float before = Game.currentCircles;
		Until(() => !number.gameObject.activeSelf);
		Assert.Equal(before + number.bonusToScore, Game.currentCircles);
	}

	[Fact]
	public void ABlockCostsACirclePerTickUnlessImpactForceOrBoostBreakItAtOnceAndAWallPushesAside()
	{
		// No impact force: the snake stops at the block in its lane, trading a circle for a point each 0.1 s.
		Level(circles: 100);
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		Func<Blocker, bool> inLane = b => Mathf.Abs(P(b).x) < 0.1f;
		Until(() => Ahead(inLane) != null);
		var block = Ahead(inLane);
		int value = block.Circles;
		Until(() => block.Circles < value);
		float z = At.z;
		Play.Do("frames 3");
		Assert.Equal((value - 2, z), (block.Circles, At.z));
		Until(() => !block.gameObject.activeSelf);
		Assert.Equal((100f - value, value, 1), (Game.currentCircles, Game.currentScore, Game.ResultBlocks));

		// An impact force of 10 breaks that block on the first touch, for nothing.
		Level(circles: 100, saved: () => PlayerPrefs.SetInt("impactForce0", 10));
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		Until(() => Game.ResultBlocks == 1);
		Assert.Equal((100f, value), (Game.currentCircles, Game.currentScore));

		// A boost block broken: boost speed for 3 s, breaking blocks whole for nothing.
		Level(circles: 200, stage: 3);
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		Until(() => Ahead<BoostBlocker>() != null);
		Steer(P(Ahead<BoostBlocker>()).x);
		Until(() => Snake.BoostMode);
		float circles = Game.currentCircles, blocks = Game.ResultBlocks;
		Assert.Equal(4f, Snake.speed);
		Play.Do("seconds 2.9");
		Assert.True(Snake.BoostMode && Game.ResultBlocks > blocks && Game.currentCircles >= circles);
		Play.Do("seconds 0.2");
		Assert.True(!Snake.BoostMode && Snake.speed < 4f);

		Level(circles: 500, stage: 1);
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		Func<Fence, bool> front = f => f.forefront.gameObject.activeSelf && P(f).z > At.z + 2f;
		Until(() => Ahead(front) != null);
		var wall = P(Ahead(front));
		// Just right of a wall's middle: its front pushes the snake right until they no longer touch.
		Steer(wall.x + 0.1f);
		Until(() => At.z > wall.z + 0.3f);
		Assert.True(At.x > wall.x + 0.19f);
	}

	[Fact]
	public void TheNextStageLineCompletesTheLevelWithResultsAndTheNextRunStartsAtTheSavedStage()
	{
		Level(circles: 30, saved: () => PlayerPrefs.SetInt("stars", 40));
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 3");
		Assert.Contains("stageText: Этап 1", Play.Screen());
		Drive(() => Menu<PopupGameOverMenu>.Instance != null);
		// The line of stage 1 at 120: its label, the finish line, the results, and the stage saved.
		Assert.True(At.z >= 120f && At.z < 121f && Game.Paused);
		Assert.Contains("stageText: Этап 2", Play.Screen());
		Assert.InRange(Object.FindObjectsOfType<Transform>().Single(t => t.name.StartsWith("LevelFinishLine")).position.z, 120f, 121f);
		Assert.Equal(Game.ResultTotalScore.ToString(), Menu<PopupGameOverMenu>.Instance.value.text);
		Assert.Equal(1, PlayerPrefs.GetInt("levelStageIndex0"));
		Assert.Equal(40 + Game.ResultTotalScore / 4, PlayerPrefs.GetInt("stars"));

		Play.Do("tap PopupGameOverMenu.OnReplayClick", "frames 5");
		Assert.NotNull(Menu<PopupTapToStart>.Instance);
		Assert.Equal((108f, FormatoinDifficultyType.Difficulty1), (At.z, Game.FormationDifficulty));
	}

	[Fact]
	public void AFallOrTooFewCirclesEndTheRunTheCountdownContinuesItOnceALoadAndTheResultsAddTheStars()
	{
		Level(circles: 10, saved: () => PlayerPrefs.SetInt("stars", 40));
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 4");
		// Flung off the road's right edge onto the game-over plane.
		Play.Do("touch Began 540 900", "touch Moved 740 900 200 0", "touch Moved 940 900 200 0", "touch Moved 1140 900 200 0",
			"touch Moved 1340 900 200 0", "touch Ended 1340 900", "seconds 1");
		Assert.True(Snake == null && Game.Paused);
		Assert.Equal("9", Menu<PopupTimerMenu>.Instance.value.text);
		float fell = Game.StartPosition.transform.position.z;

		// No ad to show: Continue pays nothing and the countdown runs on.
		Monetization.TestReady = false;
		try { Play.Do("tap PopupTimerMenu.OnContinueClick", "seconds 2"); }
		finally { Monetization.TestReady = true; }
		Assert.Equal(("7", true), (Menu<PopupTimerMenu>.Instance.value.text, Game.Paused));

		// The ad watched: a new snake mid-road where the first fell, with its circles, and the run goes on.
		Play.Do("tap PopupTimerMenu.OnContinueClick");
		Assert.True(Menu<PopupTimerMenu>.Instance == null && Menu<ForegroundPopupMenu>.Instance != null);
		Assert.Equal((0f, 10f, false), (At.x, Game.currentCircles, Game.Paused));
		Assert.Equal(fell, At.z, 0.1);

		// Out of circles at a block: no countdown this time, the results straight away, their stars saved.
		Until(() => Menu<PopupGameOverMenu>.Instance != null);
		Assert.True(Game.currentCircles < 0 && Menu<PopupTimerMenu>.Instance == null);
		var results = Menu<PopupGameOverMenu>.Instance;
		int stars = Game.ResultTotalScore / Game.StarsCoefficient;
		Assert.Equal((Game.ResultTotalScore.ToString(), stars.ToString()), (results.value.text, results.starsImageValue.text));
		Assert.Equal(40 + stars, PlayerPrefs.GetInt("stars"));

		// Replay: a new load, whose first loss counts down again.
		Play.Do("tap PopupGameOverMenu.OnReplayClick", "frames 5");
		Assert.Contains("StatusBarMenu/starsMax: " + (40 + stars), Play.Screen());
		Play.Do("tap PopupTapToStart.OnTapToStartClick");
		Until(() => Game.Paused);
		Assert.NotNull(Menu<PopupTimerMenu>.Instance);
	}

	[Fact]
	public void HomePausesAndClosingRestoresTheEarlierPauseStateAndThePopupRestartsLeavesOrExits()
	{
		Level(circles: 50, stage: 2);
		// Paused under tap to start, and still so after the pause popup.
		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap StatusBarMenu.OnHomeButtonClick");
		Assert.True(Game.Paused);
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 1", "tap StatusBarMenu.OnHomeButtonClick", "frames 30");
		Assert.True(Game.Paused && Menu<PopupGamePause>.Instance != null && Camera.main.GetComponent<CameraMyGausianBlur>().enabled);
		// Donate over the pause popup closes back to it, still paused; home resumes the run.
		Play.Do("tap StatusBarMenu.OnDonateClick", "tap PopupDonateMenu.OnPopupCloseClick");
		Assert.True(Game.Paused && Menu<PopupGamePause>.Instance != null);
		float z = At.z;
		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "frames 30");
		Assert.False(Game.Paused || Camera.main.GetComponent<CameraMyGausianBlur>().enabled || At.z <= z);

		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnRestartClick", "frames 5");
		Assert.Equal((228f, true), (At.z, Menu<PopupTapToStart>.Instance != null));
		// Training: the level again from stage 0, saved.
		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnTrainingClick", "frames 5");
		Assert.Equal((0f, 0, FormatoinDifficultyType.Level1), (At.z, PlayerPrefs.GetInt("levelStageIndex0"), Game.FormationDifficulty));
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnMainMenuClick", "frames 5");
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30", "tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnExitClick");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void BackOnThePauseOrDonatePopupResumesTheRunAsHomeDoes()
	{
		Level(circles: 50, stage: 2);
		Play.Do("tap PopupTapToStart.OnTapToStartClick", "tap StatusBarMenu.OnHomeButtonClick", "back");
		float z = At.z;
		Play.Do("tap StatusBarMenu.OnDonateClick", "back", "frames 30");
		Assert.False(Game.Paused || At.z <= z);
	}

	[Fact]
	public void TheTrainingOfferPlaysTheTrainingFormationsOnYesAndGoesBackToTapToStartOnNo()
	{
		// The first level load offers the training in tap to start's place, once.
		Level(circles: 25, saved: () => PlayerPrefs.DeleteKey("trainingShown"));
		Play.Do("tap PopupTraining.OnNoClick");
		Assert.True(Menu<PopupTraining>.Instance == null && Menu<PopupTapToStart>.Instance != null);
		Assert.Equal(FormatoinDifficultyType.Level1, Game.FormationDifficulty);

		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnRestartClick", "frames 30");
		Assert.True(Menu<PopupTraining>.Instance == null && Menu<PopupTapToStart>.Instance != null);

		Level(circles: 25, saved: () => PlayerPrefs.DeleteKey("trainingShown"));
		Play.Do("tap PopupTraining.OnYesClick");
		Assert.Equal((FormatoinDifficultyType.Training, false), (Game.FormationDifficulty, Game.Paused));
		// Its fifth formation: "collect" and a 7 to 9 in the middle; after the 25th, the game's formations.
		Until(() => Ahead<BonuceNumber>() != null);
		Assert.Contains("stageText: Собирай", Play.Screen());
		Assert.InRange(Ahead<BonuceNumber>().bonusToScore, 7, 9);
		Until(() => Game.FormationDifficulty != FormatoinDifficultyType.Training);
		Assert.Equal(FormatoinDifficultyType.Difficulty1, Game.FormationDifficulty);
	}

	[Fact]
	public void ImproveOnTapToStartOpensTheSnakeTabsInTheLevelAndClosingThemGoesBack()
	{
		Level();
		Play.Do("tap PopupTapToStart.OnImproveClick");
		var tabs = Menu<TabsSnakesMenu>.Instance;
		Assert.True(tabs.closeImage.activeSelf && !tabs.previewImage.activeSelf && Game.Paused);
		Play.Do("tap TabsSnakesMenu.OnCloseAllTabsClick");
		Assert.Null(Menu<TabsSnakesMenu>.Instance);
		Assert.True(Menu<PopupTapToStart>.Instance.gameObject.activeSelf);
	}

	[Fact]
	public void ALevelLoadedFiveTimesHoldsAsManyObjectsAsLoadedOnce()
	{
		Level();
		int once = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
		for (int i = 0; i < 4; i++)
			Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnRestartClick", "frames 30");
		Assert.Equal(once, Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
	}

	[Fact]
	public void TheHighScoreIsKeptPerLevelAndOnlyRaised()
	{
		void Lose()
		{
			Play.Do("tap StartMenu2.OnPlayCenterButtonClick", "frames 30", "tap PopupTapToStart.OnTapToStartClick");
			Until(() => Menu<PopupTimerMenu>.Instance != null);
			Play.Do("tap PopupTimerMenu.OnNoThanksClick");
		}
		Play.Launch(() => { Play.RewardTakenToday(); PlayerPrefs.SetInt("highScore0", 7); PlayerPrefs.SetInt("highScore1", 500); });
		// Level 0: a run beats 7.
		Lose();
		int run = Game.ResultTotalScore;
		Assert.True(run > 7);
		Assert.Equal(run.ToString(), Menu<PopupGameOverMenu>.Instance.highScoreValue.text);
		Assert.Equal((run, 500), (PlayerPrefs.GetInt("highScore0"), PlayerPrefs.GetInt("highScore1")));

		// Level 1 keeps its own 500 against a lower run.
		Play.Do("tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnMainMenuClick", "frames 10", "tap PopupRatingMenu.OnLaterClick",
			"swipe 500 800 500 1200", "frames 20");
		Lose();
		Assert.True(SceneManager.GetActiveScene().name == GameAssets.LevelNames[1] && Game.ResultTotalScore < 500);
		Assert.Equal("500", Menu<PopupGameOverMenu>.Instance.highScoreValue.text);
		Assert.Equal((run, 500), (PlayerPrefs.GetInt("highScore0"), PlayerPrefs.GetInt("highScore1")));
	}
}
