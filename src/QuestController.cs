/*
 * Defines the quest base type with its factory and most of the concrete quests, plus the singleton
 * that holds the active quest and routes game events to it. InitQuestsParameters copies quest
 * settings from LocaliseManager into static properties and builds the list of text keys.
 * SetLevelPaletteQuest then picks a quest type by level number and creates a fresh quest object.
 * Game code calls QuestActionInSnake, QuestActionInBlocker, QuestActionCountMeters and
 * DamageBlock, and each forwards to the quest only for the types that read progress at that point.
 * Each quest's Action updates the status bar; when its goal or time limit is reached, it sets
 * QuestDone, pauses the game and shows the completed or uncompleted popup.
 */
using System;
using UnityEngine;

/// <summary>
/// Subclasses override either Action() or Action(float). The float overload falls back to Action(),
/// so a quest that ignores time still runs when it is called with a frame delta.
/// </summary>
public class QuestBase
{
    /// <summary>
    /// Once this is true, every Action returns at once, so a quest instance finishes only once; a
    /// fresh instance from CreateQuest starts false.
    /// </summary>
    protected bool QuestDone { get; set; }

    public virtual void Action() { }
    public virtual void Action(float deltaTime) { Action(); }
    public virtual void DamageBlock(int blockValue) { }

    /// <summary>
    /// Maps the text keys produced by QuestTextKey back to classes, so key N yields QuestN; an
    /// unknown key falls back to Quest1.
    /// </summary>
    public static QuestBase CreateQuest(string questType)
    {
        switch (questType)
        {
            case "$quest1":
                return new Quest1();

            case "$quest2":
                return new Quest2();

            case "$quest3":
                return new Quest3();

            case "$quest4":
                return new Quest4();

            case "$quest5":
                return new Quest5();

            case "$quest6":
                return new Quest6();

            case "$quest7":
                return new Quest7();

            case "$quest8":
                return new Quest8();

            case "$quest9":
                return new Quest9();

            case "$quest10":
                return new Quest10();

            case "$quest11":
                return new Quest11();

            case "$quest12":
                return new Quest12();
        }

        return new Quest1();
    }

    /// <summary>
    /// Formats a remaining time as "MM.SS" and clamps negatives to zero, so an overrun timer shows
    /// "00.00". The seconds are rounded first: 75.4 shows "01.15", and 119.7 shows "02.00".
    /// </summary>
    protected string GetMinutesSecondsStr(float seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        seconds = Mathf.Round(seconds);

        int minutes = (int)(seconds / 60);
        return string.Format("{0}.{1}", minutes.ToString("00"), (seconds - minutes * 60).ToString("00"));
    }
}

/// <summary>
/// Counts destroyed blocks whose value equals BlocksValue exactly and completes when the count
/// reaches BlocksNumber. It has no time limit and no failure path.
/// </summary>
public class Quest2 : QuestBase
{
    /// <summary>
    /// Static settings written by InitQuestsParameters and shared by every instance, while
    /// DestroyedBlocks belongs to each instance.
    /// </summary>
    public static int BlocksNumber { get; set; }
    public static int BlocksValue { get; set; }
    private string blocksStr;

    public int DestroyedBlocks { get; set; }

    public override void Action()
    {
        if (QuestDone)
            return;

        // An open completion popup stops further updates, so the status text is not rewritten
        // behind it.
        if (Menu<PopupQuestCompleted>.Instance != null)
            return;
        
        // Without the status bar, nothing is checked, so progress is tested only while that menu
        // exists.
        if (Menu<StatusBarMenu>.Instance != null)
        {
            if (DestroyedBlocks >= BlocksNumber)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;
                    // Clears the status line so no stale count is left under the popup.
                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else
            {
                // The localized label is fetched once and reused on later calls.
                if (string.IsNullOrEmpty(blocksStr))
                {
                    blocksStr = LocaliseManager.Instance.GetTextForKey("$blockers");
                }

                // Shows the remaining blocks: with BlocksNumber 10 and 3 destroyed, the line reads
                // as the label, then 7, then '=' and BlocksValue.
                string scoreStr = string.Format("{0} {1} = {2}", blocksStr, BlocksNumber - DestroyedBlocks, BlocksValue);
                Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);
            }
        }
    }

    public override void DamageBlock(int blockValue)
    {
        if (blockValue == BlocksValue)
        {
            DestroyedBlocks += 1;
        }
    }
}

/// <summary>
/// A score goal with a time limit, driven by Action(float) so that elapsed time accumulates from
/// deltaTime. As Type3, it also turns on boost mode through ApplyQuestModes.
/// </summary>
public class Quest3 : QuestBase
{
    public static int Score { get; set; }
    public static int Seconds { get; set; }
    private float elapsedSeconds;

    public override void Action(float deltaTime)
    {
        if (QuestDone)
            return;

        if (Menu<PopupQuestCompleted>.Instance != null)
            return;

        if (Menu<PopupQuestUncompleted>.Instance != null)
            return;
        
        if (Menu<StatusBarMenu>.Instance != null)
        {
            int totalScore = GameController.Instance.ResultTotalScore;
            // Time advances only while the status bar exists and no quest popup is open.
            elapsedSeconds += deltaTime;

            string scoreStr = string.Format("{0}/{1} {2}", totalScore, Score, GetMinutesSecondsStr(Seconds - elapsedSeconds));
            Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);

            // Success is tested before the timeout, so reaching the score on the same tick as the
            // limit still completes the quest.
            if (totalScore >= Score)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;
                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else if (elapsedSeconds > Seconds)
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

/// <summary>
/// A distance goal without a time limit. ResultMeters is truncated to whole meters, so 99.9 counts
/// as 99.
/// </summary>
public class Quest4 : QuestBase
{
    public static int Meters { get; set; }

    public override void Action()
    {
        if (QuestDone)
            return;

        if (Menu<PopupQuestCompleted>.Instance != null)
            return;
        
        if (Menu<StatusBarMenu>.Instance != null)
        {
            int meters = (int)GameController.Instance.ResultMeters;
            string scoreStr = string.Format("{0}m/{1}m", meters, Meters);
            Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);

            if (meters >= Meters)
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
/// A score goal only. ChangingNumbersPeriod and BlockMaxNumber are not read here but through
/// QuestController's QuestChangingNumbersPeriod and QuestBlockMaxNumber for Type5.
/// </summary>
public class Quest5 : QuestBase
{
    public static int Score { get; set; }
    public static float ChangingNumbersPeriod { get; set; }
    public static int BlockMaxNumber { get; set; }

    public override void Action()
    {
        if (QuestDone)
            return;

        if (Menu<PopupQuestCompleted>.Instance != null)
            return;
        
        if (Menu<StatusBarMenu>.Instance != null)
        {
            int totalScore = GameController.Instance.ResultTotalScore;
            string scoreStr = string.Format("{0}/{1}", totalScore, Score);
            Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);

            if (totalScore >= Score)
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
/// A distance goal with a time limit, checked in the same order as Quest3: reaching the distance
/// wins over a timeout on the same tick.
/// </summary>
public class Quest6 : QuestBase
{
    public static int Meters { get; set; }
    public static int Seconds { get; set; }
    private float elapsedSeconds;

    public override void Action(float deltaTime)
    {
        if (QuestDone)
            return;

        if (Menu<PopupQuestCompleted>.Instance != null)
            return;
        
        if (Menu<PopupQuestUncompleted>.Instance != null)
            return;
        
        if (Menu<StatusBarMenu>.Instance != null)
        {
            int meters = (int)GameController.Instance.ResultMeters;
            elapsedSeconds += deltaTime;

            string scoreStr = string.Format("{0}m/{1}m {2}", meters, Meters, GetMinutesSecondsStr(Seconds - elapsedSeconds));
            Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);

            if (meters >= Meters)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;
                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else if (elapsedSeconds > Seconds)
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

/// <summary>
/// Rounds currentCircles, floors it at 0, and completes when the count reaches SnakeValue. It is
/// updated through QuestActionInSnake.
/// </summary>
public class Quest7 : QuestBase
{
    public static int SnakeValue { get; set; }

    public override void Action()
    {
        if (QuestDone)
            return;

        if (Menu<PopupQuestCompleted>.Instance != null)
            return;
        
        if (Menu<StatusBarMenu>.Instance != null)
        {
            int count = Mathf.RoundToInt(GameController.Instance.currentCircles);
            count = count > 0 ? count : 0;
            string scoreStr = string.Format("{0}/{1}", count, SnakeValue);
            Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);

            if (count >= SnakeValue)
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
/// A survival goal: the quest completes when time runs out while circles remain, and fails as soon
/// as the rounded count drops to 0. SnakeValue and SnakeSpeed reach the game through
/// QuestController's QuestSnakeValue and QuestSnakeSpeed.
/// </summary>
public class Quest8 : QuestBase
{
    public static int SnakeValue { get; set; }
    public static int Seconds { get; set; }
    public static float SnakeSpeed { get; set; }
    private float elapsedSeconds;

    public override void Action(float deltaTime)
    {
        if (QuestDone)
            return;

        if (Menu<PopupQuestCompleted>.Instance != null)
            return;

        if (Menu<PopupQuestUncompleted>.Instance != null)
            return;
        
        if (Menu<StatusBarMenu>.Instance != null)
        {
            int meters = (int)GameController.Instance.ResultMeters;
            elapsedSeconds += deltaTime;

            int count = Mathf.RoundToInt(GameController.Instance.currentCircles);
            count = count > 0 ? count : 0;
            string scoreStr = string.Format("{0}/{1} {2}", count, SnakeValue, GetMinutesSecondsStr(Seconds - elapsedSeconds));
            Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);

            // The timeout is tested first, so running out of time on the same tick as losing the
            // last circle counts as completed.
            if (elapsedSeconds > Seconds)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;
                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else if (count <= 0)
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

/// <summary>
/// Same score-within-time logic as Quest3. As Type9, the quest also makes IsInvincible return true.
/// </summary>
public class Quest9 : QuestBase
{
    public static int Score { get; set; }
    public static int Seconds { get; set; }
    private float elapsedSeconds;

    public override void Action(float deltaTime)
    {
        if (QuestDone)
            return;

        if (Menu<PopupQuestCompleted>.Instance != null)
            return;

        if (Menu<PopupQuestUncompleted>.Instance != null)
            return;
        
        if (Menu<StatusBarMenu>.Instance != null)
        {
            int totalScore = GameController.Instance.ResultTotalScore;
            elapsedSeconds += deltaTime;

            string scoreStr = string.Format("{0}/{1} {2}", totalScore, Score, GetMinutesSecondsStr(Seconds - elapsedSeconds));
            Menu<StatusBarMenu>.Instance.SetScoreText(scoreStr);

            if (totalScore >= Score)
            {
                QuestDone = true;

                if (Menu<PopupQuestCompleted>.Instance == null)
                {
                    GameController.Instance.Paused = true;
                    Menu<StatusBarMenu>.Instance.SetScoreText(string.Empty);
                    SimpleMenu<PopupQuestCompleted>.Show();
                }
            }
            else if (elapsedSeconds > Seconds)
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

/// <summary>
/// Holds at most one active quest. The type queries below read questType, which ClearQuest leaves
/// unchanged, because only the quest object is cleared.
/// </summary>
public class QuestController
{
    private static class Holder
    {
        /// <summary>
        /// Built once by the holder's type initializer, no later than the first read of Instance.
        /// </summary>
        public static readonly QuestController instance = new QuestController();
    }

    public static QuestController Instance
    {
        get
        {
            return Holder.instance;
        }
    }

    private QuestController() { }

    private QuestBase quest;

    private string questTypeTxt;
    public string[] Quests { get { return quests; }  }

    public string QuestTypeTxt { get { return questTypeTxt; } }

    private QuestTypes questType;
    public QuestTypes QuestType { get { return questType; } }

    private int levelNumber;

    public bool BackFromQuest { get; set; }

    /// <summary>
    /// Parallel arrays filled by InitQuestsParameters: questOrder gives the quest type for each
    /// level and quests gives its text key. Both stay null until that method runs.
    /// </summary>
    private string[] quests;
    private QuestTypes[] questOrder;

    /// <summary>
    /// Level numbers are 1-based and clamped to the list: with 12 entries, number 1 picks index 0
    /// and number 20 picks index 11. A new quest object is created on each call, so counters and
    /// elapsed time start from zero.
    /// </summary>
    public void SetLevelPaletteQuest(int number)
    {
        int index = number - 1;
        index = Mathf.Clamp(index, 0, quests.Length - 1);
        questTypeTxt = Quests[index];
        questType = questOrder[index];
        levelNumber = number;

        quest = QuestBase.CreateQuest(QuestTypeTxt);
    }

    /// <summary>
    /// Restarts the current level's quest by creating a new instance from the last level number.
    /// </summary>
    public void ReinitQuest()
    {
        SetLevelPaletteQuest(levelNumber);
    }

    public void ClearQuest()
    {
        quest = null;
    }

    public bool IsQuest()
    {
        return quest != null;
    }

    public void QuestActionInSnake()
    {
        QuestActionInSnake(true);
    }

    /// <summary>
    /// Type4 and Type8 report numbers off; like the other flags below, the answer depends on
    /// questType alone.
    /// </summary>
    public bool IsNumbersOff()
    {
        switch (questType)
        {
            case QuestTypes.Type4:
            case QuestTypes.Type8:
                return true;
        }

        return false;
    }

    public bool IsSnakeValue()
    {
        switch (questType)
        {
            case QuestTypes.Type8:
            case QuestTypes.Type11:
                return true;
        }

        return false;
    }

    public bool IsInvincible()
    {
        switch (questType)
        {
            case QuestTypes.Type9:
                return true;
        }

        return false;
    }

    public bool IsBoostMode()
    {
        switch (questType)
        {
            case QuestTypes.Type3:
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 0 for types that set no snake value; PlayerData.CountGameDuration uses it only when
    /// IsSnakeValue is true.
    /// </summary>
    public int QuestSnakeValue()
    {
        switch (questType)
        {
            case QuestTypes.Type8:
                return Quest8.SnakeValue;

            case QuestTypes.Type11:
                return Quest11.SnakeValue;
        }

        return 0;
    }

    public bool IsSnakeSpeed()
    {
        switch (questType)
        {
            case QuestTypes.Type8:
            case QuestTypes.Type11:
                return true;
        }

        return false;
    }

    public bool IsChangingNumbers()
    {
        switch (questType)
        {
            case QuestTypes.Type5:
                return true;
        }

        return false;
    }

    /// <summary>
    /// The fallbacks (0.1 here, 50 for the block maximum, and the game's start speed) apply to
    /// quest types that do not set these values.
    /// </summary>
    public float QuestChangingNumbersPeriod()
    {
        switch (questType)
        {
            case QuestTypes.Type5:
                return Quest5.ChangingNumbersPeriod;
        }

        return 0.1f;
    }

    public int QuestBlockMaxNumber()
    {
        switch (questType)
        {
            case QuestTypes.Type5:
                return Quest5.BlockMaxNumber;
        }

        return 50;
    }

    public float QuestSnakeSpeed()
    {
        switch (questType)
        {
            case QuestTypes.Type8:
                return Quest8.SnakeSpeed;

            case QuestTypes.Type11:
                return Quest11.SnakeSpeed;
        }

        return GameController.Instance.gameParameters.snakeStartSpeed;
    }

    /// <summary>
    /// Only Type7 and Type10 advance here. When fromSnake is true, nothing happens while the
    /// tap-to-start popup is open.
    /// </summary>
    public void QuestActionInSnake(bool fromSnake)
    {
        if (quest == null)
            return;

        if (fromSnake && Menu<PopupTapToStart>.Instance != null)
            return;

        switch (questType)
        {
            case QuestTypes.Type7:
            case QuestTypes.Type10:
                quest.Action();
                break;
        }
    }

    /// <summary>
    /// The block-counting types Type1 and Type2 update here, with DamageBlock feeding their
    /// counters.
    /// </summary>
    public void QuestActionInBlocker()
    {
        if (quest == null)
            return;

        switch (questType)
        {
            case QuestTypes.Type1:
            case QuestTypes.Type2:
                quest.Action();
                break;
        }
    }

    /// <summary>
    /// Timed and distance quests update here. Type4 and Type5 override only Action(), which the
    /// base Action(float) forwards to.
    /// </summary>
    public void QuestActionCountMeters(float deltaTime)
    {
        if (quest == null)
            return;

        switch (questType)
        {
            case QuestTypes.Type3:
            case QuestTypes.Type4:
            case QuestTypes.Type5:
            case QuestTypes.Type6:
            case QuestTypes.Type8:
            case QuestTypes.Type9:
            case QuestTypes.Type11:
            case QuestTypes.Type12:
                quest.Action(deltaTime);
                break;
        }
    }

    /// <summary>
    /// Forwards to any quest type, but only Quest1 and Quest2 count blocks; the others keep the
    /// empty base method.
    /// </summary>
    public void DamageBlock(int blockValue)
    {
        if (quest == null)
            return;

        quest.DamageBlock(blockValue);
    }

    /// <summary>
    /// Needs the quest type set first: Type8 and Type11 recount the game's speed, and Type3 starts
    /// boost mode.
    /// </summary>
    public void ApplyQuestModes()
    {
        if (Instance.IsSnakeSpeed())
        {
            GameController.Instance.RecountSpeed();
        }

        if (Instance.IsBoostMode())
        {
            GameController.Instance.snakeInGame.SetBoostMode();
        }
    }

    /// <summary>
    /// Must run before SetLevelPaletteQuest, which indexes quests and questOrder.
    /// </summary>
    public void InitQuestsParameters()
    {
        Quest1.BlocksNumber = LocaliseManager.Instance.questsParameters.Quest1_BlocksNumber;
        Quest1.BlocksValue = LocaliseManager.Instance.questsParameters.Quest1_BlocksValue;
        Quest2.BlocksNumber = LocaliseManager.Instance.questsParameters.Quest2_BlocksNumber;
        Quest2.BlocksValue = LocaliseManager.Instance.questsParameters.Quest2_BlocksValue;
        Quest3.Score = LocaliseManager.Instance.questsParameters.Quest3_Score;
        Quest3.Seconds = LocaliseManager.Instance.questsParameters.Quest3_Seconds;
        Quest4.Meters = LocaliseManager.Instance.questsParameters.Quest4_Meters;
        Quest5.Score = LocaliseManager.Instance.questsParameters.Quest5_Score;
        Quest5.ChangingNumbersPeriod = LocaliseManager.Instance.questsParameters.Quest5_ChangingNumbersPeriod;
        Quest5.BlockMaxNumber = LocaliseManager.Instance.questsParameters.Quest5_BlockMaxNumber;
        Quest6.Meters = LocaliseManager.Instance.questsParameters.Quest6_Meters;
        Quest6.Seconds = LocaliseManager.Instance.questsParameters.Quest6_Seconds;
        Quest7.SnakeValue = LocaliseManager.Instance.questsParameters.Quest7_SnakeValue;
        Quest8.SnakeValue = LocaliseManager.Instance.questsParameters.Quest8_SnakeValue;
        Quest8.Seconds = LocaliseManager.Instance.questsParameters.Quest8_Seconds;
        Quest8.SnakeSpeed = LocaliseManager.Instance.questsParameters.Quest8_SnakeSpeed;
        Quest9.Score = LocaliseManager.Instance.questsParameters.Quest9_Score;
        Quest9.Seconds = LocaliseManager.Instance.questsParameters.Quest9_Seconds;
        Quest10.SnakeValue = LocaliseManager.Instance.questsParameters.Quest10_SnakeValue;
        Quest11.SnakeValue = LocaliseManager.Instance.questsParameters.Quest11_SnakeValue;
        Quest11.Seconds = LocaliseManager.Instance.questsParameters.Quest11_Seconds;
        Quest11.SnakeSpeed = LocaliseManager.Instance.questsParameters.Quest11_SnakeSpeed;
        Quest12.SnakeValue = LocaliseManager.Instance.questsParameters.Quest12_SnakeValue;
        Quest12.Seconds = LocaliseManager.Instance.questsParameters.Quest12_Seconds;

        // The array from questsParameters is used as is, so its order is the mapping from level to
        // quest.
        questOrder = LocaliseManager.Instance.questsParameters.QuestOrder;
        quests = new string[questOrder.Length];

        for (int i = 0; i < quests.Length; i++)
        {
            quests[i] = QuestTextKey(questOrder[i]);
        }
    }

    /// <summary>
    /// Inverse of the switch in CreateQuest; an unknown type falls back to the first key.
    /// </summary>
    private string QuestTextKey(QuestTypes questType)
    {
        switch (questType)
        {
            case QuestTypes.Type1:
                return "$quest1";
            case QuestTypes.Type2:
                return "$quest2";
            case QuestTypes.Type3:
                return "$quest3";
            case QuestTypes.Type4:
                return "$quest4";
            case QuestTypes.Type5:
                return "$quest5";
            case QuestTypes.Type6:
                return "$quest6";
            case QuestTypes.Type7:
                return "$quest7";
            case QuestTypes.Type8:
                return "$quest8";
            case QuestTypes.Type9:
                return "$quest9";
            case QuestTypes.Type10:
                return "$quest10";
            case QuestTypes.Type11:
                return "$quest11";
            case QuestTypes.Type12:
                return "$quest12";
        }

        return "$quest1";
    }
}
