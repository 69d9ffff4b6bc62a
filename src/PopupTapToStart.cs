/*
 * Start overlay that shows either the normal tap-to-start and improve texts, or a quest
 * description with its own tap prompt. Start picks the mode from QuestController. In quest mode it
 * sets the localisation keys and clears the status bar score. Tapping closes the overlay, applies
 * the quest setup when a quest is running and then starts the game through GameController. The
 * improve button opens the snakes tabs menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupTapToStart : SimpleMenu<PopupTapToStart>
{
    public Text tapToStart;
    public Text questText;
    public Text tapToStartInQuest;
    public Text improveText;


    LocalisedText questTextLT;
    LocalisedText tapToStartInQuestLT;
    protected override void Start()
    {
        base.Start();

        // Both quest texts need a LocalisedText component, because the keys are set on them
        // without a null check when a quest is running.
        questTextLT = questText.GetComponent<LocalisedText>();
        tapToStartInQuestLT = tapToStartInQuest.GetComponent<LocalisedText>();

        if (QuestController.Instance.IsQuest())
        {
            questTextLT.SetKey(QuestController.Instance.QuestTypeTxt);
            tapToStartInQuestLT.SetKey("$tap_to_start");

            if (Menu<StatusBarMenu>.Instance != null)
                Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
            SwitchToQuestMode();
        }
        else
        {
            SwitchToMainMode();
        }
    }
    void OnEnable()
    {
        GameController.Instance.BlurIn();
    }
    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }
    public void OnTapToStartClick()
    {
        Menu<PopupTapToStart>.Close();
        if (QuestController.Instance.IsQuest())
        {
            // Quest setup for the snake and blockers runs before GameController.OnTapToStartClick,
            // so the run starts with quest modes already applied.
            QuestController.Instance.QuestActionInSnake(false);
            QuestController.Instance.QuestActionInBlocker();
            QuestController.Instance.ApplyQuestModes();
        }
        GameController.Instance.OnTapToStartClick();
        
    }
    public void OnImproveClick()
    {
        SimpleMenu<TabsSnakesMenu>.Show();
    }
    /// <summary>
    /// The quest and main modes show complementary pairs of texts, so exactly one prompt is
    /// visible.
    /// </summary>
    void SwitchToQuestMode()
    {
        tapToStart.gameObject.SetActive(false);
        improveText.gameObject.SetActive(false);

        questText.gameObject.SetActive(true);
        tapToStartInQuest.gameObject.SetActive(true);
    }
    void SwitchToMainMode()
    {
        tapToStart.gameObject.SetActive(true);
        improveText.gameObject.SetActive(true);

        questText.gameObject.SetActive(false);
        tapToStartInQuest.gameObject.SetActive(false);
    }
}
