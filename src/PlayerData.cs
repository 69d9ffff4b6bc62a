/*
 * Persists player progress, settings and upgrade levels in PlayerPrefs and keeps in-memory copies
 * of the values read most often. A single shared instance reads the snake, level, sound, control,
 * blocker theme and language values when it is constructed, and it advances the daily reward index
 * once at least a day has passed since the index last changed. Several keys end with the cached
 * snake or level index, so SetSnakeIndex or SetLevelIndex must run before the per-snake or
 * per-level getters and the CountGame methods. Unlock states are strings with one '0' or '1'
 * character per index. Stage data for the current level is derived from GameController's stage
 * start coordinates.
 */
using UnityEngine;
using System;
using System.Text;
using System.Globalization;

/// <summary>
/// Only reachable through Instance, since the constructor is private.
/// </summary>
public class PlayerData
{
    /// <summary>
    /// player name
    /// </summary>
    private const string playerNameKey = "playerName";

    /// <summary>
    /// stats
    /// </summary>
    private const string totalScoreKey = "totalScore";
    /// <summary>
    /// SetHighScore and GetHighScore append levelIndexCached to this key, so each level keeps its
    /// own high score.
    /// </summary>
    private const string highScoreKey = "highScore";
    private const string metersKey = "meters";
    private const string blocksKey = "blocks";
    private const string bonusesKey = "bonuses";
    private const string starsMaxKey = "stars";

    /// <summary>
    /// upgradable values
    /// </summary>
    private const string durationKey = "duration";
    /// <summary>
    /// Per-snake key holding an upgrade level, which CountGameManeuverability turns into
    /// controlSensitivity.
    /// </summary>
    private const string maneuverabilityKey = "maneuverability";
    private const float startManeuverability = 0.2f;
    /// <summary>
    /// Holds the last value computed by CountGameManeuverability and stays 0 until that method
    /// first runs.
    /// </summary>
    private float controlSensitivity;
    private const string impactForceKey = "impactForce";
    private const int startImpactForce = 0;
    /// <summary>
    /// Copy of the current snake's stored impact force, refreshed only by CountGameImpactForce or
    /// SetImpactForce.
    /// </summary>
    private int impactForce;
    private const string boostKey = "boost";
    private const float startBoostTime = 3.0f;
    /// <summary>
    /// Starts at startBoostTime and is replaced by CountGameBoostTime once the current snake's
    /// boost level is applied.
    /// </summary>
    private float boostTime = 3.0f;

    /// <summary>
    /// sound
    /// </summary>
    private const string soundKey = "sound";
    /// <summary>
    /// Mirrors the stored sound flag; the constructor overwrites the initial true with the stored
    /// value.
    /// </summary>
    private bool soundCached = true;
    /// <summary>
    /// Kept only in memory: SetHasGyro changes it, but nothing here writes it to PlayerPrefs, so it
    /// starts true on every run.
    /// </summary>
    private bool hasGyro = true;
    public float soundVolume = 0.8f;

    /// <summary>
    /// control
    /// </summary>
    private const string controlKey = "control";

    /// <summary>
    /// language
    /// </summary>
    private const string langKey = "language";
    /// <summary>
    /// Copies of the stored selections, read once by the constructor and updated by their setters,
    /// so per-snake and per-level keys can be built without reading PlayerPrefs.
    /// </summary>
    private int snakeIndexCached;
    private int levelIndexCached;
    private int blockerThemeIndexCached;

    #region daily reward

    /// <summary>
    /// Day the daily reward was last shown, stored as text in DateFormat.
    /// </summary>
    private const string dailyRewardDayKey = "dailyRewardDay";
    /// <summary>
    /// Day the reward index last advanced; the constructor compares it with today to rotate the
    /// index.
    /// </summary>
    private const string dailyRewardChangeDayKey = "rewardChangeDay";
    /// <summary>
    /// Day the reward was last collected, compared with today by IsDailyRewardTodayGetDone.
    /// </summary>
    private const string dailyRewardGetDayKey = "rewardGetDay";
    private const string dailyRewardIndexKey = "rewardIndex";
    /// <summary>
    /// Reward indices run from 0 to DailyRewardCount - 1 and then wrap back to 0.
    /// </summary>
    public const int DailyRewardCount = 6;
    /// <summary>
    /// Minimum number of whole days between two advances of the reward index.
    /// </summary>
    public const int DailyRewardChangePeriod = 1;
    /// <summary>
    /// The '/' stands for the current culture's date separator in both ToString and ParseExact, so
    /// stored day strings follow the culture the game runs under.
    /// </summary>
    public const string DateFormat = "dd/MM/yyyy";
    private ControlType controlTypeCached;
    private Languages langCached;
    private string dailyRewardDayCached;
    private string dailyRewardGetDayCached;

    #endregion // daily reward

    #region sky, fog, color colors

    /// <summary>
    /// Null until InitSkyFogColors runs; after that, each array has ThemesCount entries indexed by
    /// theme.
    /// </summary>
    private Color[] skyColors;
    private Color[] fogColors;
    private Color[] mainLightColors;

    #endregion // sky, fog, color colors

    #region level, stage, snake exp

    /// <summary>
    /// Length of levelsOwnTheme and the length the unlocked-levels string is padded to.
    /// </summary>
    private const int levelsCount = 7;
    /// <summary>
    /// One theme per level for the session, where IntNotSet means no theme has been chosen yet;
    /// filled only through SetLevelOwnTheme.
    /// </summary>
    private int[] levelsOwnTheme;

    private const string levelThemeIndexKey = "levelThemeIndex";
    private const string levelStageIndexKey = "levelStageIndex";
    private const string levelIndexKey = "levelIndex";

    #region blocker range theme

    private const string blockerThemeIndexKey = "blockerThemeIndex";

    /// <summary>
    /// Содержит индексы разблоктрованных сложностей.
    /// 1000 - только первая сложность открыта.
    /// </summary>
    private const string unlockBlockerThemesKey = "unlockBlockerThemes";

    #endregion // blocker range theme

    #region snake theme

    private const string snakeThemeIndexKey = "snakeThemeIndex";
    private const string snakeIndexKey = "snakeIndex";
    private const string unlockLevelsKey = "unlockLevels";

    #endregion // snake theme

    #region theme

    /// <summary>
    /// Количество тем
    /// </summary>
    private const string unlockThemesKey = "unlockThemes";
    /// <summary>
    /// Required length of the level theme unlock string, and the number of sky, fog and light
    /// colors sampled.
    /// </summary>
    public const int ThemesCount = 12;
    public const int ThemesInUse = 10;

    #endregion // theme

    #region snake

    private const string unlockSnakesKey = "unlockSnakes";

    /// <summary>
    /// Содержит индексы разблоктрованных тем для змей.
    /// 1000 - только первая тема открыта.
    /// </summary>
    private const string unlockSnakeThemesKey = "unlockSnakeThemes";

    /// <summary>
    /// Required length of the snake theme unlock string; a shorter stored string is replaced by the
    /// default.
    /// </summary>
    public const int SnakeThemesCount = 12;

    #endregion // snake

    /// <summary>
    /// trainring shown
    /// </summary>
    private const string trainingShownKey = "trainingShown";

    /// <summary>
    /// gdrp
    /// </summary>
    private const string gdrpKey = "gdrp";

    /// <summary>
    /// Rating
    /// </summary>
    private const string canShowRatingKey = "canShowRating";

    #endregion // level, stage, snake exp

    #region chars

    /// <summary>
    /// Marks an unlocked index in every unlock string; ZeroChar marks a locked one and pads short
    /// strings.
    /// </summary>
    public const char OneChar = '1';
    public const char ZeroChar = '0';

    #endregion // chars

    /// <summary>
    /// Sentinel for unset indices, and the default passed to PlayerPrefs for keys that may be
    /// missing, so callers can tell a value that was never stored from a stored 0.
    /// </summary>
    public const int IntNotSet = -1;

    /// <summary>
    /// Per-stage flags sized by InitLevelStagesData; while they are null, the Is...Walked methods
    /// report every stage as walked and the setters do nothing.
    /// </summary>
    private bool[] stageTrackWalked;
    private bool[] stageSnakeWalked;

    public static PlayerData Instance
    {
        get
        {
            return Holder.instance;
        }
    }

    /// <summary>
    /// The holder's static readonly field is built once by its type initializer, no later than the
    /// first read of Instance, so every caller shares one PlayerData.
    /// </summary>
    private static class Holder
    {
        public static readonly PlayerData instance = new PlayerData();
    }

    /// <summary>
    /// Loads the cached selections from PlayerPrefs, marks every try index and level theme as
    /// unset, then rotates the daily reward if it is due.
    /// </summary>
    private PlayerData()
    {
        snakeIndexCached = GetSnakeIndex();
        levelIndexCached = GetLevelIndex();
        soundCached = GetSound();
        controlTypeCached = GetControl();
        blockerThemeIndexCached = GetBlockerThemeIndex();
        // The try indices live only in memory, so they start unset each session.
        LevelTryThemeIndex = IntNotSet;
        SnakeTryThemeIndex = IntNotSet;
        LevelTryIndex = IntNotSet;
        SnakeTryIndex = IntNotSet;
        langCached = GetLanguage();
        levelsOwnTheme = new int[levelsCount];
        for (int i = 0; i < levelsOwnTheme.Length; i++)
        {
            levelsOwnTheme[i] = IntNotSet;
        }
        dailyRewardDayCached = GetDailyRewardDay();
        string dailyRewardChangeDayStr = GetDailyRewardChangeDay();
        dailyRewardGetDayCached = GetDailyRewardGetDay();
        // First run: with no change day stored, the index starts at 0 and today becomes the change
        // day.
        if (String.IsNullOrEmpty(dailyRewardChangeDayStr))
        {
            SetDailyRewardIndex(0);
            SetDailyRewardChangeDay();
        }
        else
        {
            DateTime dailyRewardChangeDay;
            // A stored string that does not parse leaves both the index and the change day
            // untouched.
            if (DateTime.TryParseExact(dailyRewardChangeDayStr, DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out dailyRewardChangeDay))
            {
                // The parsed day falls at midnight, so TimeSpan.Days counts whole days since then:
                // a change day stored as yesterday gives Days of 1 at any time today.
                var timeSpan = DateTime.Now - dailyRewardChangeDay;
                if (timeSpan.Days >= DailyRewardChangePeriod)
                {
                    int dailyRewardIndex = GetDailyRewardIndex();
                    dailyRewardIndex++;
                    // Wraps after the last reward: index 5 becomes 6, which equals
                    // DailyRewardCount, so it resets to 0.
                    if (dailyRewardIndex >= DailyRewardCount)
                    {
                        dailyRewardIndex = 0;
                    }
                    SetDailyRewardIndex(dailyRewardIndex);
                    // Storing today as the new change day limits the index to one step per run,
                    // however many days have passed.
                    SetDailyRewardChangeDay();
                }
            }
        }
    }

    /// <summary>
    /// player name
    /// </summary>
    public void SetPlayerName(string name)
    {
        PlayerPrefs.SetString(playerNameKey, name);
    }

    public string GetPlayerName()
    {
        string name = PlayerPrefs.GetString(playerNameKey);
        if (String.IsNullOrEmpty(name))
        {
            return String.Empty;
        }
        return name;
    }

    #region upgradable values

    /// <summary>
    /// Returns the value cached by CountGameImpactForce, which can lag behind the stored value
    /// until that method runs again.
    /// </summary>
    public int ImpactForce
    {
        get
        {
            return impactForce;
        }
    }

    public void CountGameImpactForce()
    {
        impactForce = GetImpactForce();
    }

    /// <summary>
    /// Writes the current snake's impact force and refreshes the cached copy in the same call.
    /// </summary>
    public void SetImpactForce(int force)
    {
        PlayerPrefs.SetInt(impactForceKey + snakeIndexCached.ToString(), force);
        CountGameImpactForce();
    }

    public int GetImpactForce()
    {
        // A missing key reads as 0, which matches startImpactForce.
        return PlayerPrefs.GetInt(impactForceKey + snakeIndexCached.ToString());
    }

    public float ControlSensitivity
    {
        get
        {
            return controlSensitivity;
        }
    }

    /// <summary>
    /// Each stored level adds 0.1 to startManeuverability: level 3 gives 0.2 + 0.3 = 0.5. Dividing
    /// by 10.0f keeps the division in floating point.
    /// </summary>
    public void CountGameManeuverability()
    {
        controlSensitivity = startManeuverability + (GetManeuverability() / 10.0f);
    }

    public void SetManeuverability(int maneuverability)
    {
        PlayerPrefs.SetInt(maneuverabilityKey + snakeIndexCached.ToString(), maneuverability);
        CountGameManeuverability();
    }

    public int GetManeuverability()
    {
        return PlayerPrefs.GetInt(maneuverabilityKey + snakeIndexCached.ToString());
    }


    /// <summary>
    /// Per-snake duration level, which CountGameDuration scales for play.
    /// </summary>
    public void SetDuration(int duration)
    {
        PlayerPrefs.SetInt(durationKey + snakeIndexCached.ToString(), duration);
    }

    public int GetDuration()
    {
        return PlayerPrefs.GetInt(durationKey + snakeIndexCached.ToString());
    }

    /// <summary>
    /// During a quest that sets a snake value, the quest's value replaces the stored level.
    /// Otherwise each level is worth 5, so level 4 gives 20.
    /// </summary>
    public int CountGameDuration()
    {
        if (QuestController.Instance.IsQuest() && QuestController.Instance.IsSnakeValue())
        {
            return QuestController.Instance.QuestSnakeValue();
        }
        return GetDuration() * 5;
    }

    public float BoostTime
    {
        get
        {
            return boostTime;
        }
    }

    /// <summary>
    /// Each boost level adds 0.4 seconds to startBoostTime: level 5 gives 3.0 + 2.0 = 5.0.
    /// </summary>
    public void CountGameBoostTime()
    {
        boostTime = startBoostTime + GetBoost() * 0.4f;
    }

    public void SetBoost(int boost)
    {
        PlayerPrefs.SetInt(boostKey + snakeIndexCached.ToString(), boost);
        CountGameBoostTime();
    }

    public int GetBoost()
    {
        return PlayerPrefs.GetInt(boostKey + snakeIndexCached.ToString());
    }

    #endregion

    #region get/set

    #region total

    public void SetTotalScore(int score)
    {
        PlayerPrefs.SetInt(totalScoreKey, score);
    }

    public int GetTotalScore()
    {
        return PlayerPrefs.GetInt(totalScoreKey);
    }

    #endregion // total

    #region stats

    public void SetHighScore(int score)
    {
        // The key is built from levelIndexCached, so SetLevelIndex must run first for the score to
        // be stored under the right level.
        PlayerPrefs.SetInt(highScoreKey + levelIndexCached.ToString(), score);
    }

    public int GetHighScore()
    {
        return PlayerPrefs.GetInt(highScoreKey + levelIndexCached.ToString());
    }

    /// <summary>
    /// Meters, blocks, bonuses and stars use single keys shared by every snake and level.
    /// </summary>
    public void SetMeters(int meters)
    {
        PlayerPrefs.SetInt(metersKey, meters);
    }

    public int GetMeters()
    {
        return PlayerPrefs.GetInt(metersKey);
    }

    public void SetBlocks(int blocks)
    {
        PlayerPrefs.SetInt(blocksKey, blocks);
    }

    public int GetBlocks()
    {
        return PlayerPrefs.GetInt(blocksKey);
    }

    public void SetBonuses(int bonuses)
    {
        PlayerPrefs.SetInt(bonusesKey, bonuses);
    }

    public int GetBonuses()
    {
        return PlayerPrefs.GetInt(bonusesKey);
    }

    public void SetStarsMax(int stars)
    {
        PlayerPrefs.SetInt(starsMaxKey, stars);
    }

    public int GetStarsMax()
    {
        return PlayerPrefs.GetInt(starsMaxKey);
    }

    #endregion // stats

    #region sound

    /// <summary>
    /// The flag is stored inverted: 0 means sound on and 1 means off, so a missing key, which reads
    /// as 0, starts with sound on.
    /// </summary>
    public void SetSound(Boolean sound)
    {
        soundCached = sound;
        int intSound = sound ? 0 : 1;
        PlayerPrefs.SetInt(soundKey, intSound);
    }

    /// <summary>
    /// Also refreshes soundCached from storage as a side effect.
    /// </summary>
    public Boolean GetSound()
    {
        soundCached = PlayerPrefs.GetInt(soundKey) == 0;
        return soundCached;
    }

    public bool GetSoundCached()
    {
        return soundCached;
    }

    #endregion // sound

    #region control

    public void SetControl(ControlType control)
    {
        controlTypeCached = control;
        PlayerPrefs.SetInt(controlKey, (int)control);
    }

    public ControlType GetControl()
    {
        // The stored int is cast straight to ControlType, so a missing key yields the enum value
        // 0.
        controlTypeCached = (ControlType)PlayerPrefs.GetInt(controlKey);
        return controlTypeCached;
    }

    public ControlType GetControlCached()
    {
        return controlTypeCached;
    }

    public void SetHasGyro(bool gyro)
    {
        hasGyro = gyro;
    }

    public bool HasGyro()
    {
        return hasGyro;
    }

    #endregion // control

    #region language

    public void SetLanguage(Languages lang)
    {
        langCached = lang;
        PlayerPrefs.SetInt(langKey, (int)lang);
    }

    public Languages GetLanguage()
    {
        // As with the control type, a missing key yields the Languages value 0.
        langCached = (Languages)PlayerPrefs.GetInt(langKey);
        return langCached;
    }

    public Languages GetLanguageCached()
    {
        return langCached;
    }

    #endregion // langauge

    #region daily reward

    /// <summary>
    /// Marks today as shown; IsDailyRewardTodayShown compares against this cached string.
    /// </summary>
    public void SetDailyRewardDay()
    {
        dailyRewardDayCached = DateTime.Now.ToString(DateFormat);
        PlayerPrefs.SetString(dailyRewardDayKey, dailyRewardDayCached);
    }

    /// <summary>
    /// Reloads the cached string from storage and keeps it empty, never null, when nothing is
    /// stored.
    /// </summary>
    public string GetDailyRewardDay()
    {
        dailyRewardDayCached = PlayerPrefs.GetString(dailyRewardDayKey);
        if (String.IsNullOrEmpty(dailyRewardDayCached))
        {
            dailyRewardDayCached = String.Empty;
        }
        return dailyRewardDayCached;
    }

    public string GetDailyRewardDayCached()
    {
        return dailyRewardDayCached;
    }

    /// <summary>
    /// Compares today's formatted date with the cached day without reading PlayerPrefs, so the
    /// result turns true only after SetDailyRewardDay runs or today's value is loaded.
    /// </summary>
    public bool IsDailyRewardTodayShown()
    {
        string today = System.DateTime.Now.ToString(DateFormat);
        return today.Equals(dailyRewardDayCached);
    }

    public void SetDailyRewardIndex(int index)
    {
        PlayerPrefs.SetInt(dailyRewardIndexKey, index);
    }

    public int GetDailyRewardIndex()
    {
        return PlayerPrefs.GetInt(dailyRewardIndexKey);
    }

    /// <summary>
    /// Called by the constructor whenever the index is first set or advances.
    /// </summary>
    public void SetDailyRewardChangeDay()
    {
        string dailyRewardChangeDayStr = DateTime.Now.ToString(DateFormat);
        PlayerPrefs.SetString(dailyRewardChangeDayKey, dailyRewardChangeDayStr);
    }

    public string GetDailyRewardChangeDay()
    {
        return PlayerPrefs.GetString(dailyRewardChangeDayKey);
    }

    public void SetDailyRewardGetDay()
    {
        dailyRewardGetDayCached = DateTime.Now.ToString(DateFormat);
        PlayerPrefs.SetString(dailyRewardGetDayKey, dailyRewardGetDayCached);
    }

    /// <summary>
    /// Reads storage only while the cached value is null, empty or whitespace; after that it
    /// returns the cached string.
    /// </summary>
    public string GetDailyRewardGetDay()
    {
        if (String.IsNullOrWhiteSpace(dailyRewardGetDayCached))
        {
            dailyRewardGetDayCached = PlayerPrefs.GetString(dailyRewardGetDayKey);
        }
        return dailyRewardGetDayCached;
    }

    /// <summary>
    /// Works like IsDailyRewardTodayShown, but for the collection day, using the cached value set
    /// by the constructor or by SetDailyRewardGetDay.
    /// </summary>
    public bool IsDailyRewardTodayGetDone()
    {
        string today = System.DateTime.Now.ToString(DateFormat);
        return today.Equals(dailyRewardGetDayCached);
    }

    #endregion // daily reward

    #region Level indexes

    /// <summary>
    /// Updating the cache keeps the per-level keys for high score, theme and stage pointed at the
    /// new level.
    /// </summary>
    public void SetLevelIndex(int index)
    {
        levelIndexCached = index;
        PlayerPrefs.SetInt(levelIndexKey, index);
    }

    public int GetLevelIndex()
    {
        levelIndexCached = PlayerPrefs.GetInt(levelIndexKey);
        return levelIndexCached;
    }

    public int GetLevelIndexCached()
    {
        return levelIndexCached;
    }

    /// <summary>
    /// Установка текущего индекса темы для уровня, который сейчас проигрывается
    /// </summary>
    /// <param name="index"></param>
    public void SetLevelThemeIndex(int index)
    {
        PlayerPrefs.SetInt(levelThemeIndexKey + levelIndexCached.ToString(), index);
    }

    /// <summary>
    /// Установка индекса темы для уровня
    /// </summary>
    /// <param name="levelIndex"></param>
    /// <param name="themeIndex"></param>
    public void SetLevelThemeIndex(int levelIndex, int themeIndex)
    {
        PlayerPrefs.SetInt(levelThemeIndexKey + levelIndex.ToString(), themeIndex);
    }

    /// <summary>
    /// Получение текущего индекса темы для уровня, который сейчас проигрывается
    /// </summary>
    /// <returns></returns>
    public int GetLevelThemeIndex()
    {
        // A missing key reads as 0 here, while the overload that takes a level index returns
        // IntNotSet.
        return PlayerPrefs.GetInt(levelThemeIndexKey + levelIndexCached.ToString());
    }

    /// <summary>
    /// Получение индекса темы для уровня
    /// </summary>
    /// <returns></returns>
    public int GetLevelThemeIndex(int levelIndex)
    {
        return PlayerPrefs.GetInt(levelThemeIndexKey + levelIndex.ToString(), IntNotSet);
    }

    /// <summary>
    /// Установка текущего индекса этапа для уровня, который сейчас проигрывается
    /// </summary>
    public void SetLevelStageIndex(int index)
    {
        PlayerPrefs.SetInt(levelStageIndexKey + levelIndexCached.ToString(), index);
    }

    /// <summary>
    /// Установка индекса этапа для уровня
    /// </summary>
    public void SetLevelStageIndex(int levelIndex, int stageIndex)
    {
        // Concatenating the int directly builds the same key text as the ToString form used by the
        // other overloads.
        PlayerPrefs.SetInt(levelStageIndexKey + levelIndex, stageIndex);
    }

    /// <summary>
    /// Получение индекса этапа для того уровня, который сейчас проигрывается.
    /// </summary>
    /// <returns>The level stage index.</returns>
    public int GetLevelStageIndex()
    {
        // A missing stage reads as 0 here; the indexed overload returns IntNotSet instead.
        return PlayerPrefs.GetInt(levelStageIndexKey + levelIndexCached.ToString());
    }

    /// <summary>
    /// Получение индекса этапа для уровня.
    /// </summary>
    /// <returns>The level stage index.</returns>
    public int GetLevelStageIndex(int levelIndex)
    {
        return PlayerPrefs.GetInt(levelStageIndexKey + levelIndex, IntNotSet);
    }

    /// <summary>
    /// Новая тема уровня, которая пробуется на текущем уровне
    /// </summary>
    /// <value>The level try theme index.</value>
    public int LevelTryThemeIndex { get; set; }

    /// <summary>
    /// Новая тема змеи, которая пробуется на текущем уровне
    /// </summary>
    /// <value>The snake try theme index.</value>
    public int SnakeTryThemeIndex { get; set; }

    /// <summary>
    /// Новый уровень, который пробуется
    /// </summary>
    /// <value>The level try index.</value>
    public int LevelTryIndex { get; set; }

    /// <summary>
    /// Новая змея, которая пробуется
    /// </summary>
    /// <value>The snake try index.</value>
    public int SnakeTryIndex { get; set; }

    #endregion // level indexes

    #region Blocker range themes

    /// <summary>
    /// Updates both the cache and storage, whereas SetBlockerThemeIndexCached changes only the
    /// cache and leaves the saved index as it was.
    /// </summary>
    public void SetBlockerThemeIndex(int index)
    {
        blockerThemeIndexCached = index;
        PlayerPrefs.SetInt(blockerThemeIndexKey, index);
    }

    public int GetBlockerThemeIndex()
    {
        blockerThemeIndexCached = PlayerPrefs.GetInt(blockerThemeIndexKey);
        return blockerThemeIndexCached;
    }

    public void SetBlockerThemeIndexCached(int index)
    {
        blockerThemeIndexCached = index;
    }

    public int GetBlockerThemeIndexCached()
    {
        return blockerThemeIndexCached;
    }

    /// <summary>
    /// Sets the character at index to '1'. An index at or past the string's length throws
    /// ArgumentOutOfRangeException from the StringBuilder indexer; the same applies to every Unlock
    /// method below.
    /// </summary>
    public void UnlockBlockerThemeIndex(int index)
    {
        var unlockBlockerThemesSB = new StringBuilder(GetUnlockBlockerThemes());
        unlockBlockerThemesSB[index] = OneChar;
        SetUnlockBlockerThemes(unlockBlockerThemesSB.ToString());
    }

    /// <summary>
    /// Установка строки, содержащей индексы разблоктрованных сложностей.
    /// </summary>
    /// <param name="str">String.</param>
    public void SetUnlockBlockerThemes(string str)
    {
        PlayerPrefs.SetString(unlockBlockerThemesKey, str);
    }

    /// <summary>
    /// Получение строки, содержащей индексы разблоктрованных сложностей.
    /// </summary>
    /// <returns>The unlocked blocker themes.</returns>
    public string GetUnlockBlockerThemes()
    {
        // Unlike the other unlock strings, this one is neither padded nor length-checked: only an
        // empty value is replaced by the default, in which only the first entry is unlocked.
        string unlocks = PlayerPrefs.GetString(unlockBlockerThemesKey);
        if (string.IsNullOrEmpty(unlocks))
        {
            unlocks = "1000000";
            SetUnlockBlockerThemes(unlocks);
        }
        return unlocks;
    }

    #endregion // Blocker range themes

    #region snake theme setting & getting

    public void SetSnakeThemeIndex(int index)
    {
        PlayerPrefs.SetInt(snakeThemeIndexKey + snakeIndexCached.ToString(), index);
    }

    public void SetSnakeThemeIndex(int snakeIndex, int themeIndex)
    {
        PlayerPrefs.SetInt(snakeThemeIndexKey + snakeIndex.ToString(), themeIndex);
    }

    public int GetSnakeThemeIndex()
    {
        return PlayerPrefs.GetInt(snakeThemeIndexKey + snakeIndexCached.ToString());
    }

    public int GetSnakeThemeIndex(int snakeIndex)
    {
        return PlayerPrefs.GetInt(snakeThemeIndexKey + snakeIndex.ToString(), IntNotSet);
    }

    #endregion // snake theme setting & getting

    #region snake settings

    public void SetSnakeIndex(int index)
    {
        snakeIndexCached = index;
        PlayerPrefs.SetInt(snakeIndexKey, index);
    }

    public int GetSnakeIndex()
    {
        snakeIndexCached = PlayerPrefs.GetInt(snakeIndexKey);
        return snakeIndexCached;
    }

    public int GetSnakeIndexCached()
    {
        return snakeIndexCached;
    }

    #endregion // snake settings

    #region snakes unlock

    public void UnlockSnakeIndex(int index)
    {
        var unlockSnakesSB = new StringBuilder(GetUnlockSnakes());
        unlockSnakesSB[index] = OneChar;
        SetUnlockSnakes(unlockSnakesSB.ToString());
    }

    public void SetUnlockSnakes(string str)
    {
        PlayerPrefs.SetString(unlockSnakesKey, str);
    }

    public string GetUnlockSnakes()
    {
        string unlocks = PlayerPrefs.GetString(unlockSnakesKey);
        if (string.IsNullOrEmpty(unlocks))
        {
            unlocks = "111000000";
            SetUnlockSnakes(unlocks);
        }
        else if (unlocks.Length < 9)
        {
            var unlocksSB = new StringBuilder();
            unlocksSB.Append(unlocks);
            while (unlocksSB.Length < 9)
            {
                unlocksSB.Append(ZeroChar.ToString());
            }
            unlocks = unlocksSB.ToString();
            SetUnlockSnakes(unlocks);
        }
        return unlocks;
    }

    #endregion // snakes unlock

    #region snakes Theme unlock

    public void UnlockSnakeThemeIndex(int index)
    {
        var unlockSnakesThemesSB = new StringBuilder(GetUnlockSnakeThemes());
        unlockSnakesThemesSB[index] = OneChar;
        SetUnlockSnakeThemes(unlockSnakesThemesSB.ToString());
    }

    public void SetUnlockSnakeThemes(string str)
    {
        PlayerPrefs.SetString(unlockSnakeThemesKey, str);
    }

    public string GetUnlockSnakeThemes()
    {
        string unlocks = PlayerPrefs.GetString(unlockSnakeThemesKey);
        // A short stored string is replaced whole by the default rather than padded, so only the
        // first three themes remain unlocked.
        if (string.IsNullOrEmpty(unlocks) || unlocks.Length < SnakeThemesCount)
        {
            unlocks = "111000000000";
            SetUnlockSnakeThemes(unlocks);
        }
        return unlocks;
    }

    #endregion // snakes Theme unlock

    #region level themes unlock

    public void UnlockLevelThemeIndex(int index)
    {
        var unlockThemesSB = new StringBuilder(GetUnlockLevelThemes());
        unlockThemesSB[index] = OneChar;
        SetUnlockLevelThemes(unlockThemesSB.ToString());
    }

    public void SetUnlockLevelThemes(string str)
    {
        PlayerPrefs.SetString(unlockThemesKey, str);
    }

    public string GetUnlockLevelThemes()
    {
        string unlocks = PlayerPrefs.GetString(unlockThemesKey);
        // Same rule as for snake themes: anything shorter than ThemesCount is reset to the
        // default.
        if (string.IsNullOrEmpty(unlocks) || unlocks.Length < ThemesCount)
        {
            unlocks = "111000000000";
            SetUnlockLevelThemes(unlocks);
        }
        return unlocks;
    }

    #endregion // level themes unlock

    #region levels unlock

    public void UnlockLevelIndex(int index)
    {
        var unlockLevelsSB = new StringBuilder(GetUnlockLevels());
        unlockLevelsSB[index] = OneChar;
        SetUnlockLevels(unlockLevelsSB.ToString());
    }

    public void SetUnlockLevels(string str)
    {
        PlayerPrefs.SetString(unlockLevelsKey, str);
    }

    public void SetTrainingShown(bool shown)
    {
        // Stored inverted, like the sound flag: 0 means shown.
        int intShown = shown ? 0 : 1;
        PlayerPrefs.SetInt(trainingShownKey, intShown);
    }

    public bool GetTrainingShown()
    {
        // A missing key reads as IntNotSet, so the result stays false until SetTrainingShown(true)
        // stores 0.
        return PlayerPrefs.GetInt(trainingShownKey, IntNotSet) == 0;
    }

    public void SetGDRP(bool yes)
    {
        int yesInt = yes ? 0 : 1;
        PlayerPrefs.SetInt(gdrpKey, yesInt);
    }

    public bool GetGDRP()
    {
        // Same encoding: the result stays false until SetGDRP(true) stores 0.
        return PlayerPrefs.GetInt(gdrpKey, IntNotSet) == 0;
    }

    public string GetUnlockLevels()
    {
        string unlocks = PlayerPrefs.GetString(unlockLevelsKey);
        if (string.IsNullOrEmpty(unlocks))
        {
            unlocks = "1110000";
            SetUnlockLevels(unlocks);
        }
        else if (unlocks.Length < levelsCount)
        {
            var unlocksSB = new StringBuilder();
            unlocksSB.Append(unlocks);
            while (unlocksSB.Length < levelsCount)
            {
                unlocksSB.Append(ZeroChar.ToString());
            }
            unlocks = unlocksSB.ToString();
            SetUnlockLevels(unlocks);
        }
        return unlocks;
    }

    public string GetToEmailString()
    {
        string subject = WWW.EscapeURL(LocaliseManager.Instance.GetTextForKey("$tellMeWhatsWrong")).Replace("+", "%20");
        return "mailto:feedback@support.example?subject=" + subject;
    }

    #endregion // levels unlock

    #region in session

    /// <summary>
    /// Session flags kept only in memory, so they reset on every run.
    /// </summary>
    public bool RatingInSessionDone { get; set; }

    public bool PlayWas { get; set; }

    public bool DailyRewardInSessionDone { get; set; }

    public bool ShowRatingFor120Stars { get; set; }

    /// <summary>
    /// A missing key and a stored 0 both mean true; only a stored 1, written by
    /// SetCanShowRating(false), returns false.
    /// </summary>
    public bool GetCanShowRating()
    {
        const bool defaultShowRating = true;
        int canShowRating = PlayerPrefs.GetInt(canShowRatingKey, IntNotSet);
        if (canShowRating == IntNotSet)
        {
            return defaultShowRating;
        }
        if (canShowRating == 1)
        {
            return false;
        }
        return defaultShowRating;
    }

    public void SetCanShowRating(bool canShow)
    {
        int canShowInt = canShow ? 0 : 1;
        PlayerPrefs.SetInt(canShowRatingKey, canShowInt);
    }

    #endregion // in session

    #endregion

    #region Sky and fog segment color getting

    /// <summary>
    /// Throws NullReferenceException until InitSkyFogColors has filled the arrays, so callers check
    /// IsSkyColorsReady first; the same holds for the fog and light getters.
    /// </summary>
    public Color GetSkyColor(int index)
    {
        return skyColors[index];
    }

    public Color GetFogColor(int index)
    {
        return fogColors[index];
    }

    public Color GetMainLightColor(int index)
    {
        return mainLightColors[index];
    }

    public bool IsSkyColorsReady()
    {
        return skyColors != null && fogColors != null && mainLightColors != null;
    }

    #endregion // Sky and fog segment color getting

    #region Level exp

    /// <summary>
    /// Returns IntNotSet for a level with no theme chosen this session; levelIndex must be below
    /// levelsCount.
    /// </summary>
    public int GetLevelOwnTheme(int levelIndex)
    {
        return levelsOwnTheme[levelIndex];
    }

    /// <summary>
    /// The first call for a level wins, and later calls leave that level's theme unchanged.
    /// </summary>
    public void SetLevelOwnTheme(int levelIndex, int theme)
    {
        if (levelsOwnTheme[levelIndex] != IntNotSet)
        {
            return;
        }
        levelsOwnTheme[levelIndex] = theme;
    }

    #region stage exp

    /// <summary>
    /// PrepareStages sets this to the number of stage start coordinates and sets StageCount to one
    /// less.
    /// </summary>
    public int StageLineCount { get; set; }

    public int StageCount { get; set; }

    /// <summary>
    /// Train left + current stage count * how much levels level stages repeated
    /// </summary>
    /// <value>The level start stage index.</value>
    public int LevelStartStageIndex { get; set; }

    /// <summary>
    /// Current level stage index % currentStageCount
    /// </summary>
    /// <value>The level value.</value>
    public int StageIndexClamped { get; set; }

    /// <summary>
    /// Issue : 0, outcome: 0 0 = levelIndex 0 - first time !! 200 stage // 5 = 40 != 0
    /// Issue : 15, outcome: 0
    /// Issue : 40, outcome: 1
    /// Issue : 45, outcome: 1
    /// Issue: 80, outcome: 2
    /// </summary>
    /// <value>The level completed count.</value>
    public int LevelCompletedCount { get; set; }

    public bool LevelStartStage { get; set; }

    /// <summary>
    /// Подготавливает доступные этапы уровня.
    /// </summary>
    public void PrepareStages()
    {
        GameController gameController;
        int levelStageIndex;

        #region reset walked

        // Clears the walked flags without reallocating them, so arrays built by
        // InitLevelStagesData keep their length.
        if (stageTrackWalked != null)
        {
            for (int i = 0; i < stageTrackWalked.Length; i++)
            {
                stageTrackWalked[i] = false;
            }
        }
        if (stageSnakeWalked != null)
        {
            for (int i = 0; i < stageSnakeWalked.Length; i++)
            {
                stageSnakeWalked[i] = false;
            }
        }
        Formation5x5.ResetFormationIndexes();

        #endregion // reset walked

        gameController = GameController.Instance;
        Instance.StageLineCount = gameController.gameParameters.stagesStartZCoordinate.Length;
        // Needs at least two stage coordinates: with only one, StageCount is 0 and the divisions
        // below throw DivideByZeroException.
        Instance.StageCount = gameController.gameParameters.stagesStartZCoordinate.Length - 1;
        levelStageIndex = Instance.GetLevelStageIndex();

        // Stage 0 of a level gets the Level1 formation difficulty, and any later stage starts at
        // Difficulty1.
        if (levelStageIndex == 0)
        {
            gameController.FormationDifficulty = FormatoinDifficultyType.Level1;
        }
        else
        {
            gameController.FormationDifficulty = FormatoinDifficultyType.Difficulty1;
        }

        Debug.Log("Level stage index : " + levelStageIndex);

        // Rounds down to a multiple of StageCount. With 6 coordinates (StageCount 5) and a stored
        // stage of 12, this gives 10, LevelStartStage is false, StageIndexClamped is 12 % 5 = 2,
        // and LevelCompletedCount is 10 / 5 = 2.
        int levelStartStageIndex = levelStageIndex / Instance.StageCount;
        levelStartStageIndex *= Instance.StageCount;
        Instance.LevelStartStageIndex = levelStartStageIndex;
        Instance.LevelStartStage = levelStageIndex == Instance.LevelStartStageIndex;
        int stageIndexClamped = levelStageIndex;
        if (stageIndexClamped >= Instance.StageCount)
        {
            stageIndexClamped %= Instance.StageCount;
        }

        Instance.StageIndexClamped = stageIndexClamped;
        Instance.LevelCompletedCount =
            Instance.LevelStartStageIndex / Instance.StageCount;
    }

    /// <summary>
    /// A missing array or an out-of-range index counts as walked, so unknown stages are treated as
    /// done.
    /// </summary>
    public bool IsStageTrackWalked(int stageIndex)
    {
        if (stageTrackWalked == null || stageIndex < 0 || stageIndex >= stageTrackWalked.Length)
        {
            return true;
        }
        return stageTrackWalked[stageIndex];
    }

    /// <summary>
    /// Writes to a missing array or an out-of-range index are dropped silently; the same holds for
    /// SetStageSnakeWalked.
    /// </summary>
    public void SetStageTrackWalked(int stageIndex, bool walked)
    {
        if (stageTrackWalked == null || stageIndex < 0 || stageIndex >= stageTrackWalked.Length)
        {
            return;
        }
        stageTrackWalked[stageIndex] = walked;
    }

    public bool IsStageSnakeWalked(int stageIndex)
    {
        if (stageSnakeWalked == null || stageIndex < 0 || stageIndex >= stageSnakeWalked.Length)
        {
            return true;
        }
        return stageSnakeWalked[stageIndex];
    }

    public void SetStageSnakeWalked(int stageIndex, bool walked)
    {
        if (stageSnakeWalked == null || stageIndex < 0 || stageIndex >= stageSnakeWalked.Length)
        {
            return;
        }
        stageSnakeWalked[stageIndex] = walked;
    }

    /// <summary>
    /// Allocates one flag per stage start coordinate, all false. It must run before the walked
    /// flags take effect, because PrepareStages only clears existing arrays.
    /// </summary>
    public void InitLevelStagesData()
    {
        GameController gameController = GameController.Instance;
        stageTrackWalked = new bool[gameController.gameParameters.stagesStartZCoordinate.Length];
        stageSnakeWalked = new bool[gameController.gameParameters.stagesStartZCoordinate.Length];
    }

    #endregion // stage exp

    #endregion // Level exp

    /// <summary>
    /// Инициализация цветов неба и тумана для темы
    /// </summary>
    public void InitSkyFogColors()
    {
        skyColors = new Color[ThemesCount];
        fogColors = new Color[ThemesCount];
        mainLightColors = new Color[ThemesCount];
        // Samples pixels from the main texture of the backFacesBasic material. GetPixel needs a
        // readable texture, and the 'as' cast yields null if the texture is not a Texture2D.
        Texture2D back = GameController.Instance.backFacesBasic.mainTexture as Texture2D;
        for (int i = 0; i < ThemesCount; i++)
        {
            // Themes are laid out five per row: i = 7 gives column 2 and row 1, so x = 218 + 400 *
            // 2 = 1018.
            int column = i % 5;
            int segmentIndex = i / 5;
            int x = 218 + 400 * column;

            // For i = 7, the sky sample is at y = 2048 - (184 + 198) = 1666. The fog and light
            // samples use offsets 138 and 92 in the same row, so they sit higher in GetPixel's
            // bottom-up coordinates.
            int y = 2048 - (184 + segmentIndex * 198);
            skyColors[i] = back.GetPixel(x, y);

            y = 2048 - (138 + segmentIndex * 198);
            fogColors[i] = back.GetPixel(x, y);

            y = 2048 - (92 + segmentIndex * 198);
            mainLightColors[i] = back.GetPixel(x, y);
        }
    }
}
