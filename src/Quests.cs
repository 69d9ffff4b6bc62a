/*
 * Adds four more quest types on the shared base. One counts destroyed blocks at or above a value;
 * the other three track the snake's circle count, one without a time limit and two against one.
 * QuestController creates each quest, feeds it block damage and calls Action or Action(float).
 * Each quest ends by setting QuestDone, pausing the game and showing the completed or uncompleted
 * popup.
 */
using UnityEngine;

/// <summary>
/// Unlike Quest2, any block whose value is at least BlocksValue counts, which the status line marks
/// with '&gt;'.
/// </summary>
public class Quest1 : QuestBase
{
    /// <summary>
    /// Количество блоков нужного цвета, которые нужно разрушить.
    /// </summary>
    /// <value>The blocks number.</value>
    public static int BlocksNumber { get; set; }

    /// <summary>
    /// Нужный цвет, который должен быть у блоков.
    /// </summary>
    /// <value>The blocks value.</value>
    public static int BlocksValue { get; set; }

    /// <summary>
    /// Количество разрушенных блоков.
    /// </summary>
    /// <value>The destroyed blocks.</value>
    public int DestroyedBlocks { get; set; }

    private string blocksStr;

    public override void Action()
    {
        if (QuestDone)
        {
            return;
        }

        if (Menu<PopupQuestCompleted>.Instance != null)
        {
            return;
        }

        if (Menu<StatusBarMenu>.Instance != null)
        {
            // Completion is checked before the status text is built, so the final count of zero is
            // never shown and the bar is cleared instead.
            if (DestroyedBlocks >= BlocksNumber)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;

                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else
            {
                if (string.IsNullOrEmpty(blocksStr))
                {
                    blocksStr = LocaliseManager.Instance.GetTextForKey("$blockers");
                }
                // With BlocksNumber 10 and 4 destroyed, the line shows the label, 6, '>' and
                // BlocksValue.
                string statusStr = string.Format(
                    "{0} {1} > {2}", blocksStr,
                    (BlocksNumber - DestroyedBlocks).ToString(), BlocksValue.ToString());
                Menu<StatusBarMenu>.Instance.SetScoreText(statusStr);
            }
        }
    }

    public override void DamageBlock(int blockValue)
    {
        if (blockValue >= BlocksValue)
        {
            // Any positive damage call at or above BlocksValue counts once, even after the goal
            // has been passed.
            DestroyedBlocks++;
        }
    }
}

/// <summary>
/// Same rule as Quest7: the quest completes when the rounded, non-negative circle count reaches
/// SnakeValue. It has no timer and is updated through QuestActionInSnake.
/// </summary>
public class Quest10 : QuestBase
{
    /// <summary>
    /// Количество кружков, которое нужно собрать.
    /// </summary>
    /// <value>The snake value.</value>
    public static int SnakeValue { get; set; }

    public override void Action()
    {
        if (QuestDone)
        {
            return;
        }

        if (Menu<PopupQuestCompleted>.Instance != null)
        {
            return;
        }

        if (Menu<StatusBarMenu>.Instance != null)
        {
            var caughtCircles = Mathf.RoundToInt(GameController.Instance.currentCircles);
            caughtCircles = caughtCircles > 0 ? caughtCircles : 0;

            string statusStr = string.Format("{0}/{1}", caughtCircles, SnakeValue);
            Menu<StatusBarMenu>.Instance.SetScoreText(statusStr);

            if (caughtCircles >= SnakeValue)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;

                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
        }
    }
}

/// <summary>
/// A reverse goal: the quest completes when the circle count falls to 0 and fails if time runs out
/// first. IsSnakeValue and IsSnakeSpeed are true for Type11, so SnakeValue and SnakeSpeed set the
/// starting count and speed.
/// </summary>
public class Quest11 : QuestBase
{
    /// <summary>
    /// Количество кружков, которое нужно потерять.
    /// </summary>
    /// <value>The snake value.</value>
    public static int SnakeValue { get; set; }

    private float elapsedSeconds;

    /// <summary>
    /// Время за которое нужно потерять кружки.
    /// </summary>
    /// <value>The seconds.</value>
    public static int Seconds { get; set; }

    /// <summary>
    /// Скорость змеи, которая с которой нужно потерять кружки.
    /// </summary>
    /// <value>The snake speed.</value>
    public static float SnakeSpeed { get; set; }

    private string loseStr;

    public override void Action(float deltaTime)
    {
        if (QuestDone)
        {
            return;
        }
        if (Menu<PopupQuestCompleted>.Instance != null)
        {
            return;
        }
        if (Menu<PopupQuestUncompleted>.Instance != null)
        {
            return;
        }
        if (Menu<StatusBarMenu>.Instance != null)
        {
            // The localized label is fetched once and reused on later calls.
            if (string.IsNullOrEmpty(loseStr))
            {
                loseStr = LocaliseManager.Instance.GetTextForKey("$lose");
            }

            var metersCurrentLevelResult = GameController.Instance.ResultMeters;
            elapsedSeconds += deltaTime;
            var caughtCircles = Mathf.RoundToInt(GameController.Instance.currentCircles);
            caughtCircles = caughtCircles > 0 ? caughtCircles : 0;

            string statusStr = string.Format("{0} : {1} {2}", loseStr, caughtCircles.ToString(),
                GetMinutesSecondsStr(Seconds - elapsedSeconds));
            Menu<StatusBarMenu>.Instance.SetScoreText(statusStr);

            // Checked before the timeout, so reaching 0 on the last tick still counts as success.
            if (caughtCircles <= 0)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;

                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else
            {
                // The comparison is strict: with Seconds at 30, elapsed time must pass 30.0 before
                // the quest fails.
                if (elapsedSeconds > Seconds)
                {
                    QuestDone = true;

                    if (Menu<PopupQuestUncompleted>.Instance == null)
                    {
                        GameController.Instance.Paused = true;

                        SimpleMenu<PopupQuestUncompleted>.Show();
                    }
                }
            }
        }
    }
}


/// <summary>
/// Collect SnakeValue circles before Seconds have elapsed; reaching the goal is tested before the
/// timeout.
/// </summary>
public class Quest12 : QuestBase
{
    /// <summary>
    /// Количество кружков, которое нужно собрать.
    /// </summary>
    /// <value>The snake value.</value>
    public static int SnakeValue { get; set; }

    private float elapsedSeconds;

    /// <summary>
    /// Время за которое нужно собрать кружки.
    /// </summary>
    /// <value>The seconds.</value>
    public static int Seconds { get; set; }

    public override void Action(float deltaTime)
    {
        if (QuestDone)
        {
            return;
        }
        if (Menu<PopupQuestCompleted>.Instance != null)
        {
            return;
        }
        if (Menu<PopupQuestUncompleted>.Instance != null)
        {
            return;
        }
        if (Menu<StatusBarMenu>.Instance != null)
        {
            var caughtCircles = Mathf.RoundToInt(GameController.Instance.currentCircles);
            caughtCircles = caughtCircles > 0 ? caughtCircles : 0;
            // Elapsed time grows only while the status bar exists and no quest popup is shown.
            elapsedSeconds += deltaTime;

            string statusStr = string.Format("{0}/{1} {2}", caughtCircles.ToString(), SnakeValue,
                GetMinutesSecondsStr(Seconds - elapsedSeconds));
            Menu<StatusBarMenu>.Instance.SetScoreText(statusStr);

            // Reaching the goal on the same tick that time runs out still completes the quest.
            if (caughtCircles >= SnakeValue)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;

                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else
            {
                if (elapsedSeconds > Seconds)
                {
                    QuestDone = true;

                    if (Menu<PopupQuestUncompleted>.Instance == null)
                    {
                        GameController.Instance.Paused = true;

                        SimpleMenu<PopupQuestUncompleted>.Show();
                    }
                }
            }
        }
    }
}
