/*
 * Level-list version of VerticalScroll: it registers itself as the static instance and starts
 * active at the level saved in PlayerData. It saves each new position, refreshes the high score
 * shown on the start menu, and opens the level unlock popup with the current index.
 */
using UnityEngine;

public class LevelsVerticalScroll : VerticalScroll
{
    static LevelsVerticalScroll instance;

    public static LevelsVerticalScroll Instance
    {
        get { return LevelsVerticalScroll.instance; }
    }

    protected override void Start()
    {
        instance = this;
        Active = true;
        previewIndex = PlayerData.Instance.GetLevelIndex();
        unlockPreviews = PlayerData.Instance.GetUnlockLevels();
        // Runs last because the base positions the timeline from previewIndex.
        base.Start();
    }

    public override void UnlockLevelNowClick()
    {
        if (PopupLevelMenuVS.Instance == null)
        {
            SimpleMenu<PopupLevelMenuVS>.Show();
            PopupLevelMenuVS.Instance.Index = previewIndex;
        }
        base.UnlockLevelNowClick();
    }

    protected override void StopScroll()
    {
        PlayerData.Instance.SetLevelIndex(previewIndex);
        base.StopScroll();
        GameController.Instance.ResultHighScore = PlayerData.Instance.GetHighScore();
        if (Menu<StartMenu2>.Instance != null)
            Menu<StartMenu2>.Instance.SetHighScore(GameController.Instance.ResultHighScore);
    }
}
