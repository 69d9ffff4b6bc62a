/*
 * Popup for a failed quest. It logs the quest type on start and blurs the scene while shown. On
 * click it flags the return from the quest and loads the main scene without granting any try
 * theme.
 */
using UnityEngine;
using Firebase.Analytics;

public class PopupQuestUncompleted : SimpleMenu<PopupQuestUncompleted>
{
    protected override void Start()
    {
        base.Start();

        FirebaseAnalytics.LogEvent("quest_uncompleted", "quest_type", QuestController.Instance.QuestType.ToString());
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
        QuestController.Instance.BackFromQuest = true;
        GameController.Instance.LoadMainScene();
    }
}
