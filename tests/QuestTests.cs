using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class QuestTests
{
	static string Status => Menu<StatusBarMenu>.Instance.scoreValue.text;
	static string Blocks(int left, string rule, int value) => $"{LocaliseManager.Instance.GetTextForKey("$blockers")} {left} {rule} {value}";

	/// <summary>
	/// All level themes locked, the third level chosen, the given start circles (duration upgrade) and saved stage (8: the level
	/// was finished once, so its road runs faster with the later formations); tries theme `cell` of the
	/// levels tab through the ad and starts the run.
	/// </summary>
	static void TryTheme(int cell, int circles = 0, int stage = 0)
	{
		Play.Launch(() =>
		{
			Play.RewardTakenToday();
			PlayerPrefs.SetString("unlockThemes", "000000000000");
			PlayerPrefs.SetInt("duration0", circles / 5);
			// The third level: its own theme (cell 3) is open whatever the unlock string says.
			PlayerPrefs.SetInt("levelIndex", 2);
			PlayerPrefs.SetInt("levelStageIndex2", stage);
		});
		Play.Do("tap StartMenu2.OnLevelsShopClick", "tap TabPages.Show 2", $"tap Tab2Levels.Cell{cell}Click", "tap PopupPaletteMenu.OnTryClick", "frames 5",
			"tap PopupTapToStart.OnTapToStartClick");
	}

	/// <summary>
	/// Steers like a player, three times a second, to the lane of the next row that costs least (a block
	/// costs block(value), a number gains its value), until the quest ends. Returns the numbers met.
	/// </summary>
	internal static int Drive(double seconds, Func<int, float> block)
	{
		int numbers = 0;
		for (int i = 0; i < seconds * 3 && Menu<PopupQuestCompleted>.Instance == null && Menu<PopupQuestUncompleted>.Instance == null; i++)
		{
			var snake = GameController.Instance.snakeInGame.transform.position;
			var ahead = Object.FindObjectsOfType<Blocker>().Select(b => (p: b.transform.position, cost: block(b.Circles)))
				.Concat(Object.FindObjectsOfType<BonuceNumber>().Select(n => (p: n.transform.position, cost: -10f - n.bonusToScore)))
				.Where(e => e.p.z > snake.z + 0.3f && e.p.z < snake.z + 5f).ToList();
			numbers += Object.FindObjectsOfType<BonuceNumber>().Length;
			float x = snake.x;
			if (ahead.Count > 0)
			{
				var row = ahead.Where(e => e.p.z < ahead.Min(a => a.p.z) + 2f).ToList();
				x = new[] { -0.8f, -0.4f, 0f, 0.4f, 0.8f }
					.OrderBy(l => row.Where(e => Mathf.Abs(e.p.x - l) < 0.2f).Sum(e => e.cost) * 100 + Mathf.Abs(l - snake.x)).First();
			}
			float px = (x - snake.x) * 150f / (PlayerData.Instance.ControlSensitivity * 2 + 0.3f);
			Play.Do(Mathf.Abs(px) < 20 ? "frames 10" : FormattableString.Invariant($"swipe {540 - px} 900 {540 + px} 900"), "frames 2");
		}
		return numbers;
	}

	[Fact]
	public void ASurvivalQuestWonOnTimeoutUnlocksAndSelectsTheTriedThemeOnTheMainMenu()
	{
		Play.Launch(Play.RewardTakenToday);
		// Palette 8 is locked: its popup's "try" plays the ad, then quest type 8 (keep 100 circles for 40 s).
		Play.Do("tap StartMenu2.OnPalette8Click", "tap PopupPaletteMenu.OnTryClick", "frames 5");
		Assert.Equal(LocaliseManager.Instance.GetTextForKey("$quest8"), Menu<PopupTapToStart>.Instance.questText.text);

		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 1");
		Assert.Equal("100/100 00.39", Status);
		Play.Do("seconds 40");
		Assert.NotNull(Menu<PopupQuestCompleted>.Instance);

		Play.Do("tap PopupQuestCompleted.OnClick", "frames 5");
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		Assert.False(QuestController.Instance.IsQuest());
		Assert.Equal("111000010000", PlayerData.Instance.GetUnlockLevelThemes());
		Assert.Equal(7, PlayerData.Instance.GetLevelThemeIndex());
		Assert.Equal(PlayerData.Instance.GetSkyColor(7), Camera.main.backgroundColor);
	}

	[Fact]
	public void ATimedQuestIsWonWhenItsGoalIsReachedBeforeTheTime()
	{
		// Type 12: 30 circles within 20 s.
		TryTheme(12, circles: 25, stage: 8);
		Assert.Equal("25/30 00.20", Status);
		float start = Time.time;
		Drive(20, v => 10 + v);
		Assert.NotNull(Menu<PopupQuestCompleted>.Instance);
		Assert.True(GameController.Instance.currentCircles >= 30 && Time.time - start < 20);
	}

	[Fact]
	public void BlockQuestsCountBlocksOfAtLeastTheValueOrOfExactlyTheValue()
	{
		// Type 1 counts blocks of 10 or more; the driver breaks the smallest blocks, and one of 10.
		TryTheme(1, circles: 25);
		Drive(17, v => v >= 10 ? -100 : v - 20);
		Assert.Equal(Blocks(4, ">", 10), Status);
		Assert.True(GameController.Instance.ResultBlocks > 1);

		// Type 2 counts blocks of exactly 1.
		TryTheme(2, circles: 25);
		Drive(12, v => v == 1 ? -100 : v - 20);
		Assert.Equal(Blocks(4, "=", 1), Status);
		Assert.True(GameController.Instance.ResultBlocks > 1);
	}

	[Fact]
	public void WithNumbersOffNoNumberIsOnTheRoadUntilTheMetersAreRun()
	{
		// Type 4: 50 m, and the formations place no numbers.
		TryTheme(4, circles: 25);
		Assert.Equal(0, Drive(70, v => 10 + v));
		Assert.NotNull(Menu<PopupQuestCompleted>.Instance);
		Assert.True(GameController.Instance.ResultMeters >= 50);
	}

	[Fact]
	public void AChangingNumbersQuestStepsTheBlockNumbersUntilTheScoreIsMade()
	{
		// Type 5: a score of 50 while every block's number steps by one each 0.1 s (up to 50, then 1).
		TryTheme(5, circles: 25, stage: 8);
		Play.Do("seconds 3");
		var block = Object.FindObjectsOfType<Blocker>().First(b => !b.OnDamage);
		int before = block.Circles;
		Play.Do("frames 4");
		Assert.Equal(before % 50 + 1, block.Circles);

		Drive(30, v => 10 + v);
		Assert.NotNull(Menu<PopupQuestCompleted>.Instance);
		Assert.True(GameController.Instance.ResultTotalScore >= 50);
	}

	[Fact]
	public void ALostQuestGoesBackToTheMainMenuWithTheThemeStillLocked()
	{
		// Type 6: 20 m within 20 s; a snake without circles that does not steer dies on the first block in its way.
		TryTheme(6);
		Play.Do("seconds 25");
		Assert.NotNull(Menu<PopupQuestUncompleted>.Instance);
		Play.Do("tap PopupQuestUncompleted.OnClick", "frames 5");
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		Assert.False(QuestController.Instance.IsQuest());
		Assert.Equal("000000000000", PlayerData.Instance.GetUnlockLevelThemes());
	}

	[Fact]
	public void ALockedLevelAndSnakeTriedThroughAnAdArePlayedAndStayLockedAndUnchosen()
	{
		// The fifth snake, locked, is the one on the snakes list.
		Play.Launch(() => { Play.RewardTakenToday(); PlayerPrefs.SetInt("snakeIndex", 4); });
		// Up to the fourth level, locked; the centre button opens its unlock popup.
		Play.Do("swipe 540 600 540 1300", "frames 30", "swipe 540 600 540 1300", "frames 30", "swipe 540 600 540 1300", "frames 30",
			"tap StartMenu2.OnPlayCenterButtonClick", "frames 30");
		int chosen = PlayerData.Instance.GetLevelIndex();
		Play.Do("tap PopupLevelMenuVS.OnTryClick", "frames 5");
		Assert.Equal(GameAssets.LevelNames[3], SceneManager.GetActiveScene().name);
		Assert.StartsWith("Snake5", GameController.Instance.snakeInGame.name);

		Play.Do("tap PopupTapToStart.OnTapToStartClick", "seconds 3", "tap StatusBarMenu.OnHomeButtonClick", "tap PopupGamePause.OnMainMenuClick", "frames 5");
		Assert.Equal("Start", SceneManager.GetActiveScene().name);
		Assert.False(GameController.Instance.TryLevelMode);
		Assert.Equal(chosen, PlayerData.Instance.GetLevelIndex());
		Assert.Equal("1110000", PlayerData.Instance.GetUnlockLevels());
		Assert.Equal('0', PlayerData.Instance.GetUnlockSnakes()[4]);
		Assert.Equal(4, PlayerData.Instance.GetSnakeIndex());
	}
}
