/*
 * Popup for buying an impact-force upgrade with stars. Assigning Slider prices it from the
 * slider's raw step. Confirming checks the balance, deducts the price, stores the step in
 * PlayerData, logs an analytics event and closes.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class PopupImpactForceMenu : SimplePopup<PopupImpactForceMenu>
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
                // Step 1 with the default 50 costs 100.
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
        int impactForce = -1;
        if (slider != null)
        {
            impactForce = slider.GetRawValue();
            PlayerData.Instance.SetImpactForce(slider.GetRawValue());
        }
        FirebaseAnalytics.LogEvent("snake_upgrade", "impact_force", impactForce);
        MenuManager.Instance.CloseMenu(this);
    }
}
