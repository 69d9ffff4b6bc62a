/*
 * Runs the status bar that survives scene loads. Home and donate taps are routed by GameMode and
 * by which popups are open, the settings toggles store sound, control and language in PlayerData,
 * and stars and score are shown. Awake keeps the first object as Instance and destroys later
 * copies, and the empty OnDestroy keeps Instance from being cleared. IsTransitionState blocks the
 * home, donate and settings buttons while loading, while a scroll slides or while a game-over
 * animation runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusBarMenu : SimpleMenu<StatusBarMenu>
{
	public Text starsMax;
	public Image starsMaxImage;
	public Image plusImage;

	public Image soundImage;
	public Image controlImage;
	public Image langImage;
	public GameObject gdrpButton;

	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	public Sprite controlTouchSprite;
	public Sprite controlGiroSprite;
	public Sprite langRusSprite;
	public Sprite langEngSprite;

	public Text scoreValue;
	/// <summary>
	/// int.MaxValue means nothing is cached, so the next SetScoreValue writes the text.
	/// </summary>
	private int scoreValueCached = int.MaxValue;

	private AudioSource[] sources;

	protected override void Awake()
	{
		// A later copy hides the first object's settings and destroys itself; returning before
		// base.Awake keeps Instance on the first object.
		if (Instance != null)
		{
			Menu<StatusBarMenu>.Instance.HideSettings();
			Destroy(base.gameObject);
			return;
		}

		base.Awake();

		// Runs after base.Awake has set Instance to this object, so the sprites match the saved
		// settings and the settings buttons start hidden.
		Menu<StatusBarMenu>.Instance.LoadSettings();
		Menu<StatusBarMenu>.Instance.HideSettings();

		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Left empty so the base OnDestroy, which sets Instance to null, never runs.
	/// </summary>
	protected override void OnDestroy()
	{
	}

	public void OnHomeButtonClick()
	{
		if (IsTransitionState())
		{
			return;
		}

		if (GameController.Instance.GameMode)
		{
			if (TabsSnakesMenu.Instance != null)
			{
				bool canShow = GameController.Instance.CanShowPauseInGameMode();
				
				if (canShow)
                {
					Menu<TabsSnakesMenu>.Close();
                }

				return;
			}

			if (PopupRatingMenu.Instance != null)
			{
				Menu<PopupRatingMenu>.Close();
				return;
			}

			// Closing donate has no return, so the pause checks below still run after it.
			if (PopupDonateMenu.Instance != null)
			{
				Menu<PopupDonateMenu>.Close();
				GameController.Instance.RestoreInGameFromPauseOrDonate();
			}

			if (PopupGameOverMenu.Instance == null
				&& !GameController.Instance.CanShowPauseInGameMode())
			{
				return;
			}

			if (PopupGamePause.Instance == null)
			{
				// Records the pause flag as it was before the pause is forced on.
				GameWindowState state = new GameWindowState();
				state.Pause = GameController.Instance.Paused;
				GameController.Instance.GameWindowState = state;

				GameController.Instance.Paused = true;

				SimpleMenu<PopupGamePause>.Show();
			}
			else
			{
				Menu<PopupGamePause>.Close();
				GameController.Instance.RestoreInGameFromPauseOrDonate();
			}

			return;
		}

		// Outside play, with at most one menu open, home shows the main pause popup; otherwise it
		// closes the top menu through CloseTopMenu(1).
		if (MenuManager.Instance.MenuCount() <= 1)
		{
			if (PopupMainPause.Instance == null)
			{
				SimpleMenu<PopupMainPause>.Show();
			}
		}
		else
		{
			MenuManager.Instance.CloseTopMenu(1);
		}
	}
	
	public void OnDonateClick()
	{
		if (IsTransitionState())
		{
			return;
		}

		// In menus the donate popup is refused while any popup listed in IsPopups is open.
		if (!GameController.Instance.GameMode)
		{
			if (IsPopups())
			{
				return;
			}

			if (PopupDonateMenu.Instance == null)
			{
				SimpleMenu<PopupDonateMenu>.Show();
			}

			return;
		}

		// In play, donate needs either the game-over popup or permission to pause, and then saves
		// the pause state the same way as the home button.
		if (PopupGameOverMenu.Instance == null
			&& !GameController.Instance.CanShowPauseInGameMode())
		{
			return;
		}

		if (PopupDonateMenu.Instance != null)
		{
			return;
		}

		GameWindowState state = new GameWindowState();
		state.Pause = GameController.Instance.Paused;
		GameController.Instance.GameWindowState = state;

		GameController.Instance.Paused = true;

		SimpleMenu<PopupDonateMenu>.Show();
	}

	public void SetStarsMaxText(int stars)
	{
		if (starsMax == null || starsMaxImage == null)
        {
			return;
        }

		// Zero or fewer stars blanks the number but still shows the star icon and the plus sign.
		if (stars <= 0)
		{
			starsMax.text = string.Empty;
		}
		else
		{
			starsMax.text = stars.ToString();
		}

		starsMaxImage.gameObject.SetActive(true);
		ShowPlus(true);
	}

	public void HideStars()
	{
		if (starsMax == null || starsMaxImage == null)
		{
			return;
		}

		starsMax.text = string.Empty;
		starsMaxImage.gameObject.SetActive(false);
		ShowPlus(false);
	}

	private void ShowPlus(bool show)
	{
		if (plusImage != null)
		{
			plusImage.gameObject.SetActive(show);
		}
	}

	public void OnSettingsClick()
	{
		if (IsTransitionState())
		{
			return;
		}

		// The sound icon's own visibility drives the toggle, so all three settings icons open and
		// close together.
		bool active = !soundImage.gameObject.activeSelf;

		soundImage.gameObject.SetActive(active);
		controlImage.gameObject.SetActive(active);
		langImage.gameObject.SetActive(active);

		if (GameController.Instance != null)
		{
			// The GDRP button appears only outside play, and stays hidden while any listed popup
			// or the GDRP popup itself is open.
			if (!GameController.Instance.GameMode)
			{
				if (IsPopups())
				{
					gdrpButton.SetActive(false);
					return;
				}

				if (PopupGDRPMenu.Instance == null)
				{
					gdrpButton.SetActive(active);
				}
				else
				{
					gdrpButton.SetActive(false);
				}
			}
		}
	}

	public bool IsPopups()
	{
		if (PopupGainDurationMenu.Instance != null
			|| PopupImpactForceMenu.Instance != null
			|| PopupManeuverabilityMenu.Instance != null
			|| PopupBoostDurationMenu.Instance != null
			|| PopupMainPause.Instance != null
			|| PopupPaletteMenu.Instance != null
			|| PopupSnakeMenu.Instance != null
			|| PopupSnakePaletteMenu.Instance != null
			|| PopupLevelMenu.Instance != null
			|| PopupBlockerPaletteMenu.Instance != null
			|| PopupDonateMenu.Instance != null
			|| PopupDailyRewardMenu.Instance != null
			|| PopupLevelMenuVS.Instance != null
			|| PopupSnakeMenuVS.Instance != null
			|| PopupRatingMenu.Instance != null
			)
		{
			return true;
		}
		return false;
	}

	private bool IsTransitionState()
	{
		if (GameController.Instance == null)
		{
			return true;
		}

		if (PopupMainLoading.Instance != null)
		{
			return true;
		}

		if (PopupGameOverMenu.Instance != null && PopupGameOverMenu.Instance.IsAnimation())
		{
			return true;
		}

		LevelsVerticalScroll levels = LevelsVerticalScroll.Instance;
		if (levels != null && levels.IsSliding())
		{
			return true;
		}

		SnakesVerticalScroll snakes = SnakesVerticalScroll.Instance;
		if (snakes != null && snakes.IsSliding())
		{
			return true;
		}

		return false;
	}

	public void HideSettings()
	{
		soundImage.gameObject.SetActive(false);
		controlImage.gameObject.SetActive(false);
		langImage.gameObject.SetActive(false);

		gdrpButton.SetActive(false);
	}

	public void HideAll()
	{
		HideSettings();
	}

	public void OnSoundClick()
	{
		bool onSound = !PlayerData.Instance.GetSound();

		soundImage.sprite = (onSound) ? soundOnSprite : soundOffSprite;

		PlayerData.Instance.SetSound(onSound);

		// Audio sources are searched again on each toggle so ones created since the last search
		// are included; unmuting also resets volume to the saved soundVolume.
		FindAudioSources();
		if (sources != null)
		{
			foreach (AudioSource source in sources)
			{
				if (source != null)
				{
					if (onSound) {
						source.volume = PlayerData.Instance.soundVolume;
						source.mute = false;
					} else {
						source.mute = true;
					}
				}
			}
		}
	}

	public void FindAudioSources()
	{
		sources = FindObjectsOfType<AudioSource>();
	}

	public void OnControlClick()
	{
		ControlType control = PlayerData.Instance.GetControl();
		// Only Touch and Gyro swap; any other value is kept, and the icon shows the gyro sprite
		// for anything but Touch.
		switch (control)
		{
			case ControlType.Touch:
				control = ControlType.Gyro;
				break;
			case ControlType.Gyro:
				control = ControlType.Touch;
				break;
		}

		PlayerData.Instance.SetControl(control);

		controlImage.sprite = control == ControlType.Touch ? controlTouchSprite : controlGiroSprite;
	}

	public void OnLangClick()
	{
		Languages lang = PlayerData.Instance.GetLanguage();
		// Only Russian and English swap, and the icon shows the English sprite for anything but
		// Russian; UpdateLanguage is called after the new language is saved.
		switch (lang)
		{
			case Languages.Russian:
				lang = Languages.English;
				break;
			case Languages.English:
				lang = Languages.Russian;
				break;
		}

		PlayerData.Instance.SetLanguage(lang);

		langImage.sprite = lang == Languages.Russian ? langRusSprite : langEngSprite;

		LocaliseManager.Instance.UpdateLanguage();
	}

	public void OnGDRPClick()
	{
		HideSettings();

		if (PopupGDRPMenu.Instance == null)
		{
			SimpleMenu<PopupGDRPMenu>.Show();
		}
	}

	private void LoadSettings()
	{
		bool onSound = PlayerData.Instance.GetSound();
		soundImage.sprite = (onSound) ? soundOnSprite : soundOffSprite;

		ControlType control = PlayerData.Instance.GetControl();
		controlImage.sprite = control == ControlType.Touch ? controlTouchSprite : controlGiroSprite;

		Languages language = PlayerData.Instance.GetLanguage();
		langImage.sprite = language == Languages.Russian ? langRusSprite : langEngSprite;
	}

	public void SetScoreValue(int score)
	{
		// Skips the text update when the score is unchanged; two calls with 12 write the text
		// once.
		if (scoreValueCached == score)
        {
			return;
        }

		scoreValueCached = score;

		if (score != 0)
		{
			scoreValue.text = score.ToString();
		}
		else
		{
			scoreValue.text = string.Empty;
		}
	}

    public void SetScoreText(string text)
    {
		if (string.IsNullOrEmpty(text))
        {
			text = string.Empty;
        }
		// Clears the cache so the next SetScoreValue writes even if its score equals the last
		// cached one.
		scoreValueCached = int.MaxValue;
		scoreValue.text = text;
	}

	public void HideScoreValue()
	{
		scoreValueCached = int.MaxValue;
		scoreValue.text = string.Empty;
    }
}
