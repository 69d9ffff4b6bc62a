/*
 * Popup for buying or trying a colour theme. Setting Index prices the theme and sets the title to
 * the matching quest text. OnOpenNowClick pays from session stars, and DoClick then unlocks the
 * theme in the level themes tab or hands it to StartMenu2. OnTryClick asks for a rewarded ad.
 * TryPalette starts a trial run: it stores the theme as a try theme for whichever scroll is
 * active, sets the palette quest, enters try mode and loads the previewed level behind a loading
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupPaletteMenu : SimplePopup<PopupPaletteMenu>
{
    public Tab2Levels TabLevelThemes { get; set; }
    public Image sliderImage;
    public Text notEnoughStars;
    public Text starsToUpgradeText;

    LocalisedText questTextLT;

    public int StarsToUpgrade = 50;
    int starsCurrentUpgrade;

    int index;
    public int Index
    {
        get { return index; }
        set
        {
            index = value;
            // There is no base amount here. With the default 50, index 0 costs 50 stars and index
            // 3 costs 200.
            starsCurrentUpgrade = StarsToUpgrade * (index + 1);
            if (starsToUpgradeText != null)
                starsToUpgradeText.text = starsCurrentUpgrade.ToString();

            if (title != null)
            {
                // The title shows the quest text for this index at once.
                title.text = LocaliseManager.Instance.GetTextForQuest(index);
                //For changing the same language
                if (questTextLT == null)
                    questTextLT = title.GetComponent<LocalisedText>();
                // The component lookup happens once and is then reused. SetKey reads Quests at the
                // same index, so Quests needs an entry for every palette index that is set.
                if (questTextLT != null)
                    questTextLT.SetKey(QuestController.Instance.Quests[index]);
            }
        }
    }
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
        Debug.Log("PopupPaletteMenu palette index: " + Index);
        if (notEnoughStars != null)
        {
            int current = GameController.Instance.ResultStarsMaxSession;
            // A short total takes two presses: the first shows the warning, and the second hides
            // it and closes without paying.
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
    public void OnTryClick()
    {
        UnityAdsPlacement unityAdsPlacement = UnityAdsPlacement.Instance;
        if (unityAdsPlacement != null && unityAdsPlacement.IsAvailable())
        {
            UnityAdsPlacement.Instance.ShowRewardedAd(AdGamePlace.TryPalette);
        }
    }
    public void TryPalette()
    {
        LevelsVerticalScroll levelsVerticalScroll = LevelsVerticalScroll.Instance;
        // Only an active scroll takes the index. The try theme is stored for levels, snakes, both
        // or neither, depending on which lists are showing.
        if (levelsVerticalScroll != null && levelsVerticalScroll.Active)
            PlayerData.Instance.LevelTryThemeIndex = Index;
        // After the try indices are stored, the quest receives the 1-based theme number, and
        // TryLevelMode marks the coming run as a trial.
        SnakesVerticalScroll snakesVerticalScroll = SnakesVerticalScroll.Instance;
        if (snakesVerticalScroll != null && snakesVerticalScroll.Active)
            PlayerData.Instance.SnakeTryThemeIndex = Index;
        //Quest
        QuestController.Instance.SetLevelPaletteQuest(Index + 1);

        GameController.Instance.TryLevelMode = true;
        // Unlike the checks above, these lines use both scroll instances without a null check, so
        // both must exist when TryPalette runs.
        PlayerData.Instance.LevelTryIndex = LevelsVerticalScroll.Instance.GetPreviewIndex();
        PlayerData.Instance.SnakeTryIndex = SnakesVerticalScroll.Instance.GetPreviewIndex();
        int indexLevel = PlayerData.Instance.LevelTryIndex;
        // The preview index is clamped into levelNames. With 5 levels, a preview index of 7
        // becomes 4 and -1 becomes 0. The clamped value is written back before the scene is
        // loaded.
        indexLevel = Mathf.Clamp(indexLevel, 0, GameController.Instance.levelNames.Length - 1);
        PlayerData.Instance.LevelTryIndex = indexLevel;

        OnPopupCloseClick();
        // The loading popup is shown only if it is not already open, and then the clamped level's
        // scene starts loading.
        if (Menu<PopupMainLoading>.Instance == null)
            PopupMainLoading.Show();
        GameController.Instance.LoadScene(GameController.Instance.levelNames[indexLevel].name);
    }
    public void SetSlider(float normalizeValue)
    {
        sliderImage.fillAmount = normalizeValue;
    }
    /// <summary>
    /// With a level themes tab, the theme is unlocked in PlayerData and its cell is updated.
    /// Without one, StartMenu2 switches to the theme if that menu is open. The stars have already
    /// been taken in either case.
    /// </summary>
    void DoClick()
    {
        CommonActionPopupClick();
        if (TabLevelThemes != null)
        {
            PlayerData.Instance.UnlockLevelThemeIndex(index);
            TabLevelThemes.UnlockCell(index);
        }
        else
        {
            if (Menu<StartMenu2>.Instance != null)
                Menu<StartMenu2>.Instance.SwitchThemeFromPopup(index);
        }
        MenuManager.Instance.CloseMenu(this);
    }
}
