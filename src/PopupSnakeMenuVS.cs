/*
 * Popup that unlocks a snake for session stars. Setting Index fixes a price made of a base amount
 * plus a per-index step. OnOpenNowClick deducts that price from GameController's session total.
 * DoClick then unlocks the snake, switches the game to it, refreshes the snake scroll previews,
 * logs the snake number and closes the popup. OnTryClick requests a rewarded ad if one is
 * available.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupSnakeMenuVS : SimplePopup<PopupSnakeMenuVS>
{
    public Image sliderImage;
    public Text notEnoughStars;
    public Text starsToUpgradeText;
    public int StarsToUpgrade = 50;
    public int StartToUnlockStart = 100;
    int starsCurrentUpgrade;

    int index;
    /// <summary>
    /// With the defaults of 100 base and 50 step, index 0 costs 150 stars and index 3 costs 300.
    /// The label is refreshed only when starsToUpgradeText is set.
    /// </summary>
    public int Index { get { return index; } set { index = value; starsCurrentUpgrade = StartToUnlockStart + StarsToUpgrade * (index + 1); if (starsToUpgradeText != null) starsToUpgradeText.text = starsCurrentUpgrade.ToString(); } }
    void OnEnable()
    {
        GameController.Instance.BlurIn(2, 1, 3, 0.842f, 1f);
    }
    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }
    public void OnOpenNowClick()
    {
        Debug.Log("PopupSnakeMenuVS level index: " + Index);
        // Without the warning label no price is checked or taken, and the popup just closes.
        if (notEnoughStars != null)
        {
            int current = GameController.Instance.ResultStarsMaxSession;
            // A short total takes two taps: the first shows the warning, and the second, while it
            // is still visible, hides it and closes.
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
                // The new total is shown in the status bar before DoClick runs.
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
        UnityAdsPlacement unityAdsPlacement = UnityAdsPlacement.Instance;
        if (unityAdsPlacement != null && unityAdsPlacement.IsAvailable())
        {
            UnityAdsPlacement.Instance.ShowRewardedAd(AdGamePlace.TryLevelOrSnake);
        }
    }
    public void SetSlider(float normalizeValue)
    {
        sliderImage.fillAmount = normalizeValue;
    }
    void DoClick()
    {
        CommonActionPopupClick();
        // The snake is unlocked before the previews are refreshed, so GetUnlockSnakes already
        // includes it. The analytics event logs index + 1, a 1-based snake number.
        PlayerData.Instance.UnlockSnakeIndex(index);
        GameController.Instance.SwitchSnake(index);
        SnakesVerticalScroll snakesVerticalScroll = SnakesVerticalScroll.Instance;
        if (snakesVerticalScroll != null)
            snakesVerticalScroll.SetUnlockPreviews(PlayerData.Instance.GetUnlockSnakes());


        //Analytics
        FirebaseAnalytics.LogEvent(
          "snake_unlock", // its name is defined, not random 
          "snake_number", index+1
        );
        Menu<PopupSnakeMenuVS>.Close();
    }
}
