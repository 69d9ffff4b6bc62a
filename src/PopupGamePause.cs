/*
 * Pause popup that blurs the scene while it is enabled. It offers resume through back, restart,
 * main menu, exit, and a training restart.
 */
using UnityEngine;

public class PopupGamePause : SimpleMenu<PopupGamePause>
{
    void OnEnable()
    {
        GameController.Instance.BlurIn();
    }

    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }

    public override void OnBackPressed()
    {
        base.OnBackPressed();
        // The base back handling runs first, then play resumes.
        GameController.Instance.RestoreInGameFromPauseOrDonate();
    }

    public void OnRestartClick()
    {
        GameController.Instance.ReloadLevel(this);
    }

    public void OnMainMenuClick()
    {
        GameController.Instance.LoadMainScene();
    }

    public void OnExitClick()
    {
        GameController.Instance.ExitTheGame();
    }

    public void OnTrainingClick()
    {
        // The stage index is set to 0 before the reload, so the reload starts from stage 0.
        PlayerData.Instance.SetLevelStageIndex(0);
        GameController.Instance.ReloadLevel(this);
    }
}
