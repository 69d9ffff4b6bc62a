/*
 * Popup for buying a gain-duration upgrade with stars. Assigning Slider prices it from the
 * slider's raw step. Confirming checks and deducts stars, stores the step in PlayerData, and
 * during play refreshes the live circle count on the snake. It then logs an analytics event and
 * closes.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class PopupGainDurationMenu : SimplePopup<PopupGainDurationMenu>
{
    public int StarsToUpgrade = 50;
    public Text notEnoughStars;
    public Text starsToUpgradeText;

    int starsCurrentUpgrade;

    public override SliderSquareButtons Slider
    {
        set
        {
            base.Slider = value;
            // Without a slider the price keeps its previous value, which starts at 0.
            if (slider != null)
            {
                // Step 2 with the default 50 costs 150.
                starsCurrentUpgrade = StarsToUpgrade * (slider.GetRawValue() + 1);
            }
            if (starsToUpgradeText != null)
            {
                starsToUpgradeText.text = starsCurrentUpgrade.ToString();
            }
        }
    }

    public override void OnPopupClick()
    {
        if (notEnoughStars != null)
        {
            int current = GameController.Instance.ResultStarsMaxSession;
            // The first short click shows the warning. A second click while it is visible hides it
            // and closes the popup.
            if (current < starsCurrentUpgrade)
            {
                if (notEnoughStars.gameObject.activeSelf)
                {
                    notEnoughStars.gameObject.SetActive(false);
                    OnPopupCloseClick();
                }
                else
                {
                    notEnoughStars.gameObject.SetActive(true);
                }
            }
            else
            {
                GameController.Instance.ResultStarsMaxSession = current - starsCurrentUpgrade;
                Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
                DoClick();
            }
        }
        else
        {
            OnPopupCloseClick();
        }
    }

    void DoClick()
    {
        CommonActionPopupClick();
        // -1 is logged when no slider is attached.
        int duration = -1;
        if (slider != null)
        {
            duration = slider.GetRawValue();
            PlayerData.Instance.SetDuration(slider.GetRawValue());
            
            GameController gc = GameController.Instance;
            // During a running game the new duration is applied at once. currentCircles is
            // recomputed from PlayerData and the head counter is redrawn. Outside play, only the
            // saved value changes.
            if (gc != null && gc.GameMode)
            {
                Snake snake = gc.snakeInGame;
                if (snake != null)
                {
                    gc.currentCircles = PlayerData.Instance.CountGameDuration();
                    snake.UpdateCounterInHead();
                }
            }
        }
        FirebaseAnalytics.LogEvent("snake_upgrade", "gain_duration", duration);
        MenuManager.Instance.CloseMenu(this);
    }
}
