/*
 * Prompt that offers a training run. Yes sets the formation difficulty to Training, resets the
 * formation index, rebuilds the track's formations and starts the game. No turns a Training
 * setting back to Difficulty1 with the same reset and rebuild, then returns to the tap-to-start
 * popup.
 */
using UnityEngine;

public class PopupTraining : SimpleMenu<PopupTraining>
{
    void OnEnable()
    {
        GameController.Instance.BlurIn();
    }
    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }
    public void OnYesClick()
    {
        OnBackPressed();
        GameController.Instance.FormationDifficulty = FormatoinDifficultyType.Training;
        Formation5x5.ResetIndex();
        TrackBase.Instance.ReinitializeFormations();
        GameController.Instance.OnTapToStartClick();
    }
    public void OnNoClick()
    {
        if (GameController.Instance.FormationDifficulty == FormatoinDifficultyType.Training)
        {
            GameController.Instance.FormationDifficulty = FormatoinDifficultyType.Difficulty1;
            // The reset and rebuild happen only when the difficulty actually changes, so a
            // non-training setting is left as it was.
            Formation5x5.ResetIndex();
            TrackBase.Instance.ReinitializeFormations();
        }
        OnBackPressed();
        PopupTapToStart.Show();
    }
}
