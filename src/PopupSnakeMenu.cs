/*
 * Popup for unlocking a snake from the snakes tab with session stars. Setting Index prices the
 * snake. OnOpenNowClick checks and deducts that price, and DoClick unlocks the snake in PlayerData
 * and in TabSnakes before closing. OnTryClick hands over to the base OnPopupClick.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupSnakeMenu : SimplePopup<PopupSnakeMenu>
{
    public Tab1Snakes TabSnakes { get; set; }
    public Image sliderImage;
    public Text notEnoughStars;
    public Text starsToUpgradeText;
    public int StarsToUpgrade = 50;
    int starsCurrentUpgrade;

    int index;
    /// <summary>
    /// The price is StarsToUpgrade times index + 1, so with the default 50 the snake at index 4
    /// costs 250. The label is updated only if starsToUpgradeText is set.
    /// </summary>
    public int Index { get { return index; } set { index = value; starsCurrentUpgrade = StarsToUpgrade * (index + 1); if (starsToUpgradeText != null) starsToUpgradeText.text = starsCurrentUpgrade.ToString(); } }
    public void OnOpenNowClick()
    {
        Debug.Log("PopupSnakeMenu snake index: "+Index);
        if (notEnoughStars != null)
        {
            int current = GameController.Instance.ResultStarsMaxSession;
            // Too few stars takes two presses: the first shows the warning, and the second hides
            // it and closes with nothing deducted.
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
                // Stars are deducted and the status bar refreshed before the unlock runs.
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
    
    public void OnTryClick()
    {
        OnPopupClick();

        Debug.Log("PopupSnakeMenu snake index: " + Index);
    }
    public void SetSlider(float normalizeValue)
    {
        sliderImage.fillAmount = normalizeValue;
    }
    void DoClick()
    {
        CommonActionPopupClick();
        // Without TabSnakes the unlock is skipped and only the menu closes.
        if (TabSnakes != null)
        {
            PlayerData.Instance.UnlockSnakeIndex(index);
            TabSnakes.UnlockCell(index);
        }
        MenuManager.Instance.CloseMenu(this);
    }
}
