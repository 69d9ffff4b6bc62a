/*
 * Result popup for a finished quest. It logs the quest type to analytics when started and blurs
 * the scene while shown. Its button grants any theme that was on trial: OnClick unlocks and
 * selects the try level theme and the try snake theme when their indices are zero or more. It then
 * flags the return from the quest and loads the main scene.
 */
using UnityEngine;
using Firebase.Analytics;

public class PopupQuestCompleted : SimpleMenu<PopupQuestCompleted>
{
    protected override void Start()
    {
        base.Start();
        //Firebase Analytics--------------------------------------------------------------
        FirebaseAnalytics.LogEvent("quest_completed", "quest_type", QuestController.Instance.QuestType.ToString());
    }
    void OnEnable()
    {
        GameController.Instance.BlurIn();
    }
    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }
    public void OnClick()
    {
        // Negative try indices are skipped, so only a theme whose try index was set is granted.
        if (PlayerData.Instance.LevelTryThemeIndex >= 0)
        {
            PlayerData.Instance.UnlockLevelThemeIndex(PlayerData.Instance.LevelTryThemeIndex);
            PlayerData.Instance.SetLevelThemeIndex(PlayerData.Instance.LevelTryThemeIndex);
        }
        if (PlayerData.Instance.SnakeTryThemeIndex >= 0)
        {
            PlayerData.Instance.UnlockSnakeThemeIndex(PlayerData.Instance.SnakeTryThemeIndex);
            PlayerData.Instance.SetSnakeThemeIndex(PlayerData.Instance.SnakeTryThemeIndex);
        }
        QuestController.Instance.BackFromQuest = true;
        GameController.Instance.LoadMainScene();
    }
}
