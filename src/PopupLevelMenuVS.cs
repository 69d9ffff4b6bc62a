/*
 * Popup that sells the unlock of a level for stars collected in the session. Setting Index fixes
 * the price. OnOpenNowClick checks that price against GameController's session star total and
 * deducts it. DoClick then unlocks the level, switches to it, refreshes the level scroll previews,
 * logs the unlock and closes the popup. OnTryClick asks for a rewarded ad when one is available
 * and does nothing otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupLevelMenuVS : SimplePopup<PopupLevelMenuVS>
{
    public Image sliderImage;
    public Text notEnoughStars;
    public Text starsToUpgradeText;
    public int StarsToUpgrade = 100;
    public int StartToUnlockStart = 100;
    int starsCurrentUpgrade;

    int index;
    /// <summary>
    /// The price grows with the index on top of a base amount. With the defaults of 100 and 100,
    /// index 0 costs 200 stars and index 2 costs 400. The label is updated only if
    /// starsToUpgradeText is set.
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
        Debug.Log("PopupLevelMenuVS level index: "+Index);
        // Without a warning label the price check is skipped and the popup just closes, with no
        // unlock.
        if (notEnoughStars != null)
        {
            int current = GameController.Instance.ResultStarsMaxSession;
            // A short total takes two taps. The first shows the warning and keeps the popup open.
            // A second tap while the warning is still visible hides it and closes the popup. No
            // stars are deducted either way.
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
                // Stars are taken before the unlock, and the status bar is given the new total.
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
        if (unityAdsPlacement!=null && unityAdsPlacement.IsAvailable())
        {
            UnityAdsPlacement.Instance.ShowRewardedAd(AdGamePlace.TryLevelOrSnake);
        }
    }
    public void SetSlider(float normalizeValue)
    {
        sliderImage.fillAmount = normalizeValue;
    }
    /// <summary>
    /// The unlock runs before the previews are refreshed, so the list from GetUnlockLevels already
    /// holds this index. The analytics event logs the level's entry from levelNames.
    /// </summary>
    void DoClick()
    {
        CommonActionPopupClick();
        PlayerData.Instance.UnlockLevelIndex(index);
        GameController.Instance.SwitchLevel(index);
        LevelsVerticalScroll levelsVerticalScroll = LevelsVerticalScroll.Instance;
        if (levelsVerticalScroll != null)
            levelsVerticalScroll.SetUnlockPreviews(PlayerData.Instance.GetUnlockLevels());

        //Analytics
        FirebaseAnalytics.LogEvent(
          "level_unlock", // its name is defined, not random 
          FirebaseAnalytics.ParameterLevel, GameController.Instance.levelNames[index].name
        );
        Menu<PopupLevelMenuVS>.Close();
    }
}
