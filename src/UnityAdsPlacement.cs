using UnityEngine;
using UnityEngine.Monetization;

/// <summary>
/// Rewarded video ads through Unity's Monetization SDK. Lives on the GameController object across
/// scenes; a copy from a reloaded scene destroys itself. The reward goes to the popup of the place
/// the ad was shown for, and only when the video was watched to the end.
/// </summary>
public class UnityAdsPlacement : MonoBehaviour
{
    public string gameId = "";
    public string placementId = "rewardedVideo";
    public bool testMode = false;

    static UnityAdsPlacement instance;
    public static UnityAdsPlacement Instance { get { return instance; } }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (instance != this)
            return;

        Monetization.Initialize(gameId, testMode);
    }

    public bool IsAvailable()
    {
        return Monetization.IsReady(placementId);
    }

    public void ShowRewardedAd(AdGamePlace place)
    {
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;
        if (ad == null)
        {
            Debug.LogWarning("Rewarded video is not available: " + placementId);
            return;
        }

        ad.Show(result => OnAdFinished(result, place));
    }

    void OnAdFinished(ShowResult result, AdGamePlace place)
    {
        if (result != ShowResult.Finished)
        {
            Debug.Log("Rewarded video " + result + ", no reward for " + place);
            return;
        }

        switch (place)
        {
            case AdGamePlace.DoubleStars:
                if (PopupGameOverMenu.Instance != null)
                    PopupGameOverMenu.Instance.X2Click();
                break;
            case AdGamePlace.DailyReward:
                if (PopupDailyRewardMenu.Instance != null)
                    PopupDailyRewardMenu.Instance.X2Click();
                break;
            case AdGamePlace.ContinueGame:
                if (PopupTimerMenu.Instance != null)
                    PopupTimerMenu.Instance.ContinueClick();
                break;
            case AdGamePlace.TryPalette:
                if (PopupPaletteMenu.Instance != null)
                    PopupPaletteMenu.Instance.TryPalette();
                break;
            case AdGamePlace.TryLevelOrSnake:
                TryLevelOrSnake();
                break;
        }
    }

    /// <summary>
    /// One run with the previewed level and snake, locked or not, as PopupPaletteMenu.TryPalette
    /// starts one but without a theme or a quest. Nothing is unlocked or saved.
    /// </summary>
    void TryLevelOrSnake()
    {
        GameController.Instance.TryLevelMode = true;
        int indexLevel = Mathf.Clamp(LevelsVerticalScroll.Instance.GetPreviewIndex(), 0, GameController.Instance.levelNames.Length - 1);
        PlayerData.Instance.LevelTryIndex = indexLevel;
        PlayerData.Instance.SnakeTryIndex = SnakesVerticalScroll.Instance.GetPreviewIndex();

        if (PopupLevelMenuVS.Instance != null)
            PopupLevelMenuVS.Instance.OnPopupCloseClick();
        if (PopupSnakeMenuVS.Instance != null)
            PopupSnakeMenuVS.Instance.OnPopupCloseClick();
        if (Menu<PopupMainLoading>.Instance == null)
            PopupMainLoading.Show();
        GameController.Instance.LoadScene(GameController.Instance.levelNames[indexLevel].name);
    }
}
