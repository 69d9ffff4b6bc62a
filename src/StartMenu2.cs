/*
 * Drives the start screen. The Play and centre buttons route a play request through the levels and
 * snakes vertical scrolls, and a row of palette buttons shows and changes the theme of the
 * previewed level or snake. The onPlay flag blocks repeat play taps and is cleared when a request
 * ends early or ResetOnPlay is called. SetPaletteButtons redraws the row from PlayerData. A
 * palette tap reads the drawn sprite to decide whether the theme is unlocked, saving it if so or
 * opening PopupPaletteMenu, whose choice comes back through SwitchThemeFromPopup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Monetization;
using TMPro;
using Firebase.Analytics;


public class StartMenu2 : SimpleMenu<StartMenu2>
{
	public Text highScoreValue;
	public Text highScoreText;

	public Sprite buttonSprite;
	public Sprite buttonLockSprite;

	public Button[] paletteButtons;
	private Image[] paletteButtonsImages;

	public GameObject centerButton;

	public Image[] thickBorders;
	public Image[] thinBorders;

	/// <summary>
	/// Uniform scales for each palette button's parent: selScale for the button whose index equals
	/// the current theme index, unselScale for every other button.
	/// </summary>
	public float unselScale = 0.7f;
	public float selScale = 0.9f;
	public float disScale = 0.5f;

	/// <summary>
	/// One char per palette button, replaced from PlayerData in SetPaletteButtons; a char equal to
	/// PlayerData.OneChar marks that theme unlocked, and the string must be at least as long as
	/// paletteButtons.
	/// </summary>
	private string unlockPalette = "1111111111";
	/// <summary>
	/// Set when a play request starts so repeated taps are ignored; cleared by each early exit of
	/// OnPlayClick and by ResetOnPlay.
	/// </summary>
	private bool onPlay = false;

	public bool IsOnPlay {
		get {
			return onPlay;
		}
	}

	protected override void Start() {

		if (paletteButtons != null) {
			// Caches each button's Image in the same order, so index i in both arrays refers to
			// the same palette button.
			paletteButtonsImages = new Image[paletteButtons.Length];

			for (int i = 0; i < paletteButtonsImages.Length; i++) {
				paletteButtonsImages[i] = paletteButtons[i].GetComponent<Image>();
			}
		}
		
		base.Start();
	}

	private void OnEnable() {
		// Waits one frame because OnEnable runs before Start on the first enable; after the wait
		// Start has filled paletteButtonsImages, without which SetPaletteButtons returns early.
		StartCoroutine(SetActivePalette());
	}

	private IEnumerator SetActivePalette() {
		yield return null;
		if (StartMenu2.Instance != null) {
			StartMenu2.Instance.SetPaletteButtons(true);
		}
	}

	public void OnPlayClick()
	{
		OnPlayClick(false, null);
	}

	/// <summary>
	/// centerButton true lets OnPlayCenterButtonClick, which has already set onPlay, pass the
	/// repeat guard; verticalScroll, when given, has its preview scaled out after any lock
	/// handling.
	/// </summary>
	public void OnPlayClick(bool centerButton, VerticalScroll verticalScroll)
	{
		if (onPlay && !centerButton)
		{
			return;
		}

		onPlay = true;

		LevelsVerticalScroll level = LevelsVerticalScroll.Instance;
		if (level == null)
		{
			int idx = PlayerData.Instance.GetLevelIndex();
			// Keeps the saved index inside levelNames: with 5 names, a saved 7 becomes 4 and a
			// negative value becomes 0.
			idx = Mathf.Clamp(idx, 0, GameController.Instance.levelNames.Length - 1);

			MenuManager.Instance.CloseTopMenu();
			if (PopupMainLoading.Instance == null)
			{
				PopupMainLoading.Show();
			}

			GameController.Instance.LoadScene(GameController.Instance.levelNames[idx].name);
		}
		else
		{
			LevelsVerticalScroll levelsScroll = LevelsVerticalScroll.Instance;
			SnakesVerticalScroll snakesScroll = SnakesVerticalScroll.Instance;

			if (levelsScroll == null || snakesScroll == null)
			{
				onPlay = false;
				return;
			}

			// A slide in progress ignores the tap and clears onPlay, so Play works once it ends.
			if (levelsScroll.IsCameraSlideOn() || snakesScroll.IsCameraSlideOn())
			{
				onPlay = false;
				return;
			}

			// Levels are checked before snakes: a locked preview on the active scroll starts an
			// unlock, and a locked preview on the inactive scroll is only brought into view; each
			// path clears onPlay so the next tap can play.
			if (levelsScroll.IsPreviewLocked() && levelsScroll.Active)
			{
				levelsScroll.UnlockLevelNowClick();
				onPlay = false;

				if (verticalScroll != null)
				{
					verticalScroll.ScalePreviewOut();
				}

				return;
			}

			if (snakesScroll.IsPreviewLocked() && snakesScroll.Active)
			{
				snakesScroll.UnlockLevelNowClick();
				onPlay = false;

				if (verticalScroll != null)
				{
					verticalScroll.ScalePreviewOut();
				}

				return;
			}

			if (levelsScroll.IsPreviewLocked() && !levelsScroll.Active)
			{
				levelsScroll.ShowLevelsPreviews(true);
				onPlay = false;

				if (verticalScroll != null)
				{
					verticalScroll.ScalePreviewOut();
				}

				return;
			}

			if (snakesScroll.IsPreviewLocked() && !snakesScroll.Active)
			{
				snakesScroll.ShowSnakesPreviews(true);
				onPlay = false;

				if (verticalScroll != null)
				{
					verticalScroll.ScalePreviewOut();
				}

				return;
			}

			// Nothing locked: the chosen level loads as from the centre button.
			HidePaletteButtons();
			// The snakes scroll is sent only when levels is inactive and snakes is active; in
			// every other case, including neither active, the levels scroll is used.
			GameController.Instance.LoadPlaySceneMain(!levelsScroll.Active && snakesScroll.Active ? (VerticalScroll)snakesScroll : levelsScroll);
		}
	}

	public void OnPlayCenterButtonClick()
	{
		Debug.Log("OnPlayCenterButtonClick");

		LevelsVerticalScroll levelsScroll = LevelsVerticalScroll.Instance;
		SnakesVerticalScroll snakesScroll = SnakesVerticalScroll.Instance;

		if (levelsScroll == null || snakesScroll == null)
		{
			return;
		}

		// Slide checks come before the onPlay guard, so a tap during a slide is dropped without
		// setting the flag.
		if (levelsScroll.IsSliding() || snakesScroll.IsSliding())
		{
			return;
		}

		if (onPlay)
		{
			return;
		}

		onPlay = true;

		if (levelsScroll.IsPreviewLocked() || snakesScroll.IsPreviewLocked())
		{
			// onPlay is already true here, so the locked case goes to OnPlayClick with
			// centerButton true to get past its guard; no scroll is passed, so no preview is
			// scaled out.
			OnPlayClick(true, null);
			return;
		}

		HidePaletteButtons();
		VerticalScroll preview = levelsScroll;

		if (levelsScroll.Active)
        {
			preview = levelsScroll;
		}
		else if (snakesScroll.Active)
        {
			preview = snakesScroll;
        }

		GameController.Instance.LoadPlaySceneMain(preview);
	}

	public void HidePaletteButtons()
	{
		if (paletteButtons == null)
		{
			return;
		}

		for (int i = 0; i < paletteButtons.Length; i++)
		{
			paletteButtons[i].transform.parent.gameObject.SetActive(false);
		}
	}

	public void SetCenterButton(bool active)
	{
		centerButton.SetActive(active);
	}

	public void OnSnakesShopClick()
	{
		SimpleMenu<TabsSnakesMenu>.Show();
	}

	public void OnLevelsShopClick()
	{
		SimpleMenu<TabsLevelsMenu>.Show();
	}

	public override void OnBackPressed()
	{
		GameController.Instance.ExitTheGame();
	}

	//Daily Reward
	public void OnCalenarClick()
	{
		if (PopupDailyRewardMenu.Instance == null)
		{
			// The day is recorded before its index is read, and Instance is used right after Show,
			// so Show must leave it set.
			SimpleMenu<PopupDailyRewardMenu>.Show();

			PlayerData.Instance.SetDailyRewardDay();

			PopupDailyRewardMenu.Instance.SetDayRewardIndex(PlayerData.Instance.GetDailyRewardIndex());
		}
	}

	public void SetHighScore(int score)
	{
		string text = string.Empty;
		// A score of zero or below leaves the high score field blank.
		if (score > 0)
		{
			text = score.ToString();
		}

		highScoreValue.text = text;
	}

	public void ResetOnPlay()
	{
		onPlay = false;
	}

	public void OnShowLevelsPreviewsClick()
	{
		if (LevelsVerticalScroll.Instance != null)
		{
			LevelsVerticalScroll.Instance.ShowLevelsPreviews();
		}
	}

	public void OnShowSnakesPreviewsClick()
	{
		if (SnakesVerticalScroll.Instance != null)
		{
			SnakesVerticalScroll.Instance.ShowSnakesPreviews();
		}
	}

	public void SetPaletteButtons(bool active)
	{
		if (paletteButtons == null || paletteButtonsImages == null)
		{
			return;
		}

		if (!active)
		{
			for (int i = 0; i < paletteButtons.Length; i++)
			{
				paletteButtons[i].transform.parent.gameObject.SetActive(active);
			}

			return;
		}

		Vector3 unselScaleVector = new Vector3(unselScale, unselScale, unselScale);
		Vector3 selScaleVector = new Vector3(selScale, selScale, selScale);
		Vector3 disScaleVector = new Vector3(disScale, disScale, disScale);

		LevelsVerticalScroll levelsScroll = LevelsVerticalScroll.Instance;
		SnakesVerticalScroll snakesScroll = SnakesVerticalScroll.Instance;

		if (levelsScroll == null || snakesScroll == null)
		{
			return;
		}

		int themeIndex = 0;
		// If neither scroll is active, themeIndex stays 0 and unlockPalette keeps the value from
		// the last call.
		int previewIndex = PlayerData.IntNotSet;

		if (levelsScroll.Active)
		{
			themeIndex = PlayerData.Instance.GetLevelThemeIndex(levelsScroll.GetPreviewIndex());
			unlockPalette = PlayerData.Instance.GetUnlockLevelThemes();
			previewIndex = levelsScroll.GetPreviewIndex();
		}
		else if (snakesScroll.Active)
		{
			themeIndex = PlayerData.Instance.GetSnakeThemeIndex(snakesScroll.GetPreviewIndex());
			unlockPalette = PlayerData.Instance.GetUnlockSnakeThemes();
			previewIndex = snakesScroll.GetPreviewIndex();
		}

		for (int i = 0; i < paletteButtons.Length; i++)
		{
			// The button matching the preview index is drawn unlocked whatever unlockPalette says.
			// Example: previewIndex 2 and themeIndex 4 give button 2 the unlocked sprite at
			// unselScale, and button 4 the sprite from unlockPalette[4] at selScale.
			if (i == previewIndex)
			{
				paletteButtonsImages[i].sprite = buttonSprite;

				if (i == themeIndex)
				{
					paletteButtons[i].transform.parent.localScale = selScaleVector;
				}
				else
				{
					paletteButtons[i].transform.parent.localScale = unselScaleVector;
				}
			}
			else
			{

				if (unlockPalette[i] == PlayerData.OneChar)
				{
					paletteButtonsImages[i].sprite = buttonSprite;
				}
				else
				{
					paletteButtonsImages[i].sprite = buttonLockSprite;
				}

				if (i == themeIndex)
				{
					paletteButtons[i].transform.parent.localScale = selScaleVector;
				}
				else
				{
					paletteButtons[i].transform.parent.localScale = unselScaleVector;
				}
			}
			paletteButtons[i].transform.parent.gameObject.SetActive(active);
		}
	}

	private void OnPaletteClick (int index)
	{
		Debug.Log("OnPaletteClick : " + index);

		LevelsVerticalScroll level = LevelsVerticalScroll.Instance;
		// If both scrolls report Active, the levels branch wins because it returns first.
		if (level != null && level.Active)
		{
			level.ResetTouchStartPosition();
			// The sprite drawn by SetPaletteButtons is the lock test, so the two must stay in
			// step; a locked theme is only previewed, not saved, and the popup offers to unlock
			// it.
			if (paletteButtonsImages[index].sprite == buttonSprite)
			{
				PlayerData.Instance.SetLevelThemeIndex(index);
				
				level.ChangePreviewTheme(index, level.GetPreviewIndex());
				// Only the levels branch also changes the sky and fog colours.
				GameController.Instance.SetSkyFogColors(index);
				SetPaletteButtons(true);
			}
			else
			{
				level.ChangePreviewTheme(index, level.GetPreviewIndex());
				GameController.Instance.SetSkyFogColors(index);

				ShowPopup(index);
			}
			return;
		}

		SnakesVerticalScroll snake = SnakesVerticalScroll.Instance;
		if (snake != null && snake.Active)
		{
			snake.ResetTouchStartPosition();
			if (paletteButtonsImages[index].sprite == buttonSprite)
			{
				PlayerData.Instance.SetSnakeThemeIndex(index);
				snake.ChangePreviewTheme(index, snake.GetPreviewIndex());
				SetPaletteButtons(true);
			}
			else
			{
				snake.ChangePreviewTheme(index, snake.GetPreviewIndex());

				ShowPopup(index);
			}
			return;
		}
	}

	/// <summary>
	/// Unlocks and selects the theme, then redraws the row so the button shows as unlocked; the
	/// logged number is one-based, so index 0 is logged as 1.
	/// </summary>
	public void SwitchThemeFromPopup(int index)
	{
		LevelsVerticalScroll level = LevelsVerticalScroll.Instance;
		if (level != null && level.Active)
		{
			level.ResetTouchStartPosition();
			PlayerData.Instance.UnlockLevelThemeIndex(index);
			PlayerData.Instance.SetLevelThemeIndex(index);
			level.ChangePreviewTheme(index, level.GetPreviewIndex());
			GameController.Instance.SetSkyFogColors(index);
			SetPaletteButtons(true);
			FirebaseAnalytics.LogEvent("level_theme_unlock", "theme_number", index + 1);
			return;
		}

		SnakesVerticalScroll snake = SnakesVerticalScroll.Instance;
		if (snake != null && snake.Active)
		{
			PlayerData.Instance.UnlockSnakeThemeIndex(index);
			PlayerData.Instance.SetSnakeThemeIndex(index);
			snake.ChangePreviewTheme(index, snake.GetPreviewIndex());
			SetPaletteButtons(true);
			FirebaseAnalytics.LogEvent("snake_theme_unlock", "theme_number", index + 1);
			return;
		}
	}

	public void OnPalette1Click()
	{
		OnPaletteClick(0);
	}

	public void OnPalette2Click()
	{
		OnPaletteClick(1);
	}

	public void OnPalette3Click()
	{
		OnPaletteClick(2);
	}

	public void OnPalette4Click()
	{
		OnPaletteClick(3);
	}

	public void OnPalette5Click()
	{
		OnPaletteClick(4);
	}

	public void OnPalette6Click()
	{
		OnPaletteClick(5);
	}

	public void OnPalette7Click()
	{
		OnPaletteClick(6);
	}

	public void OnPalette8Click()
	{
		OnPaletteClick(7);
	}

	public void OnPalette9Click()
	{
		OnPaletteClick(8);
	}

	public void OnPalette10Click()
	{
		OnPaletteClick(9);
	}

	private void ShowPopup(int index)
	{
		if (PopupPaletteMenu.Instance != null)
		{
			SetPopupData(index);
			return;
		}

		SimpleMenu<PopupPaletteMenu>.Show();
		SetPopupData(index);
	}

	private void SetPopupData(int index)
	{
		PopupPaletteMenu.Instance.Index = index;
	}
}
