/*
 * Popup for buying a blocker theme with stars. Index sets both the price and the theme that will
 * be unlocked. A purchase deducts the stars, refreshes the status bar, records the unlock in
 * PlayerData and the tab, and then closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBlockerPaletteMenu : SimplePopup<PopupBlockerPaletteMenu>
{
    public int StarsToUpgrade = 50;
    public Image sliderImage;
    public Text notEnoughStars;
    public Text starsToUpgradeText;

    /// <summary>
    /// This stays 0 until Index is set, so a purchase made before then costs nothing.
    /// </summary>
    int starsCurrentUpgrade;

    public Tab3Levels TabBlockerThemes { get; set; }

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
            // The price grows with position: with the default 50, index 2 costs 150.
            starsCurrentUpgrade = StarsToUpgrade * (index + 1);
            if (starsToUpgradeText != null)
            {
                starsToUpgradeText.text = starsCurrentUpgrade.ToString();
            }
        }
    }

    public void OnOpenNowClick()
    {
        Debug.Log("PopupBlockerPaletteMenu palette index: " + Index);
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
        Debug.Log("PopupBlockerPaletteMenu palette index: " + Index);
    }

    public void SetSlider(float normalizeValue)
    {
        sliderImage.fillAmount = normalizeValue;
    }

    void DoClick()
    {
        CommonActionPopupClick();
        // add to tab
        if (TabBlockerThemes != null)
        {
            PlayerData.Instance.UnlockBlockerThemeIndex(index);
            TabBlockerThemes.UnlockCell(index);
        }
        MenuManager.Instance.CloseMenu(this);
    }
}
