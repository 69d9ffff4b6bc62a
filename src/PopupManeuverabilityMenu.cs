/*
 * Popup that sells a maneuverability upgrade for session stars. Assigning Slider stores it through
 * the base setter and prices the upgrade from the slider's current raw value. OnPopupClick
 * compares that price with GameController's session total, deducts it and calls DoClick. DoClick
 * saves the slider value in PlayerData, logs it and closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupManeuverabilityMenu : SimplePopup<PopupManeuverabilityMenu>
{
    public Text notEnoughStars;
    public Text starsToUpgradeText;
    public int StarsToUpgrade = 50;
    int starsCurrentUpgrade;

    override public SliderSquareButtons Slider
    {
        set
        {
            base.Slider = value;
            if (slider != null)
            {
                // The price is StarsToUpgrade times one more than the raw slider value. With the
                // default 50 and a raw value of 2, the upgrade costs 150. When the new slider is
                // null, the previous price is kept.
                starsCurrentUpgrade = StarsToUpgrade * (slider.GetRawValue()+1);               
            }
            if (starsToUpgradeText != null) starsToUpgradeText.text = starsCurrentUpgrade.ToString();
        }
    }
    public override void OnPopupClick()
    {
        if (notEnoughStars != null)
        {
            int current = GameController.Instance.ResultStarsMaxSession;
            // Too few stars takes two presses: the first reveals the warning, and the second hides
            // it and closes without buying.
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
                return;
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
            //Skip price showing
            OnPopupCloseClick();
        }
    }
    void DoClick()
    {
        CommonActionPopupClick();
        // Stays -1 in the analytics event when no slider is set, and in that case nothing is saved
        // to PlayerData.
        int maneuverability = -1;
        if (slider != null)
        {
            maneuverability = slider.GetRawValue();

            PlayerData.Instance.SetManeuverability(slider.GetRawValue());
        }

        //Analitics
        FirebaseAnalytics.LogEvent(
          "snake_upgrade", // its name is defined, not random 
          "maneuverability", maneuverability
        );

        MenuManager.Instance.CloseMenu(this);
    }
}
