/*
 * Popup for unlocking a level with stars. Index sets both the price and which level is unlocked. A
 * purchase deducts the stars, refreshes the status bar, records the unlock in PlayerData and the
 * tab, and then closes. A short balance shows a warning first and closes on the next click.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupLevelMenu : SimplePopup<PopupLevelMenu>
{
    public int StarsToUpgrade = 100;
    public int StartToUnlockStart = 200;
    public Image sliderImage;
    public Text notEnoughStars;
    public Text starsToUpgradeText;

    /// <summary>
    /// This stays 0 until Index is set, so a purchase made before then costs nothing.
    /// </summary>
    int starsCurrentUpgrade;

    public Tab1Levels TabLevels { get; set; }

    int index;
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
            // The price is a base plus a step: with the defaults, index 0 costs 200 + 100 = 300
            // and index 2 costs 500.
            starsCurrentUpgrade = StartToUnlockStart + StarsToUpgrade * (index + 1);
            if (starsToUpgradeText != null)
            {
                starsToUpgradeText.text = starsCurrentUpgrade.ToString();
            }
        }
    }

    public void OnOpenNowClick()
    {
        Debug.Log("PopupLevelMenu level index: " + Index);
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

    public void OnTryClick()
    {
        OnPopupClick();
        Debug.Log("PopupLevelMenu level index: " + Index);
    }

    public void SetSlider(float normalizeValue)
    {
        sliderImage.fillAmount = normalizeValue;
    }

    void DoClick()
    {
        CommonActionPopupClick();
        // add to tab
        if (TabLevels != null)
        {
            PlayerData.Instance.UnlockLevelIndex(index);
            TabLevels.UnlockCell(index);
        }
        MenuManager.Instance.CloseMenu(this);
    }
}
