/*
 * Daily reward popup. Start picks the reward shown: the first locked level theme, otherwise the
 * first locked snake theme, otherwise a gem worth the largest star reward. It also shows either
 * the claim buttons or the come-back-tomorrow buttons, depending on whether today is already
 * claimed. SetDayRewardIndex highlights the day and selects a star amount. Any day index past
 * rewardStars grants the chosen theme through OpenTheme. OK grants once, and X2Click grants three
 * times the stars.
 */
using Facebook.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupDailyRewardMenu : SimplePopup<PopupDailyRewardMenu>
{
    public Image[] thickBorders;
    public Image[] thinBorders;
    public GameObject OkButton;
    public GameObject AdsButton;
    public GameObject OkTomorrowButton;
    public GameObject AdsTomorrowButton;

    public Image themeImage;
    public Sprite[] themes;
    public Sprite gem;

    public CanvasScaler canvasScaler;
    public GameObject hLine;

    /// <summary>
    /// This is 0 until SetDayRewardIndex is called, so day one's 25 stars are the default.
    /// </summary>
    int dayRewardIndex;

    /// <summary>
    /// Stars granted for days 0 to 4. Later indices grant the theme instead.
    /// </summary>
    int[] rewardStars = new int[] { 25, 50, 100, 200, 500 };
    /// <summary>
    /// IntNotSet marks that no theme was chosen. At most one of these two indices is set by Start.
    /// </summary>
    int unlockLevelsThemeIndex = PlayerData.IntNotSet;
    int unlockSnakesThemeIndex = PlayerData.IntNotSet;
    bool unlockGem = false;

    protected override void Start()
    {
        base.Start();
        if (PlayerData.Instance.IsDailyRewardTodayGetDone())
        {
            OkButton.SetActive(false);
            AdsButton.SetActive(false);
            OkTomorrowButton.SetActive(true);
            AdsTomorrowButton.SetActive(true);
        }
        else
        {
            OkButton.SetActive(true);
            AdsButton.SetActive(true);
            OkTomorrowButton.SetActive(false);
            AdsTomorrowButton.SetActive(false);
        }

        bool found = false;
        if (themeImage != null)
        {
            // The search runs only when there is a sprite for every theme in use. It also stops
            // early at the end of the unlock string.
            if (themes != null && themes.Length >= PlayerData.ThemesInUse)
            {
                string levelThemes = PlayerData.Instance.GetUnlockLevelThemes();
                for (int i = 0; i < PlayerData.ThemesInUse; i++)
                {
                    if (i >= levelThemes.Length)
                    {
                        break;
                    }
                    // The first position holding PlayerData.ZeroChar is the theme offered.
                    if (levelThemes[i].Equals(PlayerData.ZeroChar))
                    {
                        found = true;
                        themeImage.sprite = themes[i];
                        unlockLevelsThemeIndex = i;
                        break;
                    }
                }
                if (!found)
                {
                    string snakeThemes = PlayerData.Instance.GetUnlockSnakeThemes();
                    for (int i = 0; i < PlayerData.ThemesInUse; i++)
                    {
                        if (i >= snakeThemes.Length)
                        {
                            break;
                        }
                        if (snakeThemes[i].Equals(PlayerData.ZeroChar))
                        {
                            found = true;
                            themeImage.sprite = themes[i];
                            unlockSnakesThemeIndex = i;
                            break;
                        }
                    }
                }
            }
        }
        // With nothing locked, or no theme image, the reward falls back to the gem.
        if(!found)
        {
            if (themeImage != null)
                themeImage.sprite = gem;
            unlockGem = true;
        }

        if (canvasScaler != null && GameController.Instance != null)
        {
            float wh = GameController.Instance.GetMatchWidthOrHeight();
            // A ratio of 0.1 or less leaves the scaler unchanged and keeps the line visible.
            if (wh > 0.1f)
            {
                canvasScaler.matchWidthOrHeight = wh;
                if (hLine != null)
                {
                    hLine.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Blur is applied while the popup is enabled and removed when it is disabled.
    /// </summary>
    void OnEnable()
    {
        GameController.Instance.BlurIn(2, 1, 3, 0.842f, 1f);
    }

    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }

    public void OnOkClick()
    {
        // Once today is claimed, OK only closes the popup.
        if (PlayerData.Instance.IsDailyRewardTodayGetDone())
        {
            OnPopupCloseClick();
            return;
        }
        PlayerData.Instance.SetDailyRewardGetDay();

        // With more than five borders, SetDayRewardIndex can give index 5, which grants the theme
        // here.
        if (dayRewardIndex >= 0 && dayRewardIndex < rewardStars.Length)
        {
            GameController.Instance.ResultStarsMaxSession += rewardStars[dayRewardIndex];
            Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
        }
        else
        {
            OpenTheme();
        }
        OnPopupCloseClick();
    }

    public void OnX2Click()
    {
        // The day is marked claimed just before the ad plays; if no ad is available the popup stays
        // open and the day's reward can still be taken.
        if (PlayerData.Instance.IsDailyRewardTodayGetDone())
        {
            OnPopupCloseClick();
            return;
        }
        var instance = UnityAdsPlacement.Instance;
        if (instance != null)
        {
            if (instance.IsAvailable())
            {
                PlayerData.Instance.SetDailyRewardGetDay();
                UnityAdsPlacement.Instance.ShowRewardedAd(AdGamePlace.DailyReward);
                return;
            }
        }
    }

    public void X2Click()
    {
        if (dayRewardIndex >= 0 && dayRewardIndex < rewardStars.Length)
        {
            // Day 2 (index 2) gives 100 * 3 = 300 stars.
            GameController.Instance.ResultStarsMaxSession += rewardStars[dayRewardIndex] * 3;
            Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
        }
        else
        {
            OpenTheme();
        }
        OnPopupCloseClick();
    }

    public void SetDayRewardIndex(int index)
    {
        // The index is clamped to the border count. With no borders it becomes -1, which leads to
        // OpenTheme. thinBorders must have at least as many entries as thickBorders.
        if (index < 0)
        {
            index = 0;
        }
        if (index >= thickBorders.Length)
        {
            index = thickBorders.Length - 1;
        }
        dayRewardIndex = index;
        for (int i = 0; i < thickBorders.Length; i++)
        {
            if (i == index)
            {
                thickBorders[i].gameObject.SetActive(true);
                thinBorders[i].gameObject.SetActive(false);
            }
            else
            {
                thickBorders[i].gameObject.SetActive(false);
                thinBorders[i].gameObject.SetActive(true);
            }
        }
    }

    void OpenTheme()
    {
        // A level theme takes priority, then a snake theme. Only the gem case adds stars, using
        // the last entry, 500.
        if (unlockLevelsThemeIndex != PlayerData.IntNotSet)
        {
            PlayerData.Instance.UnlockLevelThemeIndex(unlockLevelsThemeIndex);
        }
        else if (unlockSnakesThemeIndex != PlayerData.IntNotSet)
        {
            PlayerData.Instance.UnlockSnakeThemeIndex(unlockSnakesThemeIndex);
        }
        else if (unlockGem)
        {
            GameController.Instance.ResultStarsMaxSession += rewardStars[rewardStars.Length - 1];
            Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
        }
    }
}
