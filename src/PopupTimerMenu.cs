/*
 * Countdown popup that offers to continue a run. A radial bar fills and a seconds label counts
 * down from timePeriod. Reaching zero, or pressing No Thanks, closes the popup and shows the game
 * over results. Continue requests a rewarded ad and freezes the countdown. ContinueClick resumes
 * the game: it recreates the snake at the start position if it was destroyed, clears formations
 * near it and unpauses. Start matches the canvas scaler to GameController's width-height setting.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupTimerMenu : SimplePopup<PopupTimerMenu>
{
    public static bool ShownOnce { get; set; }
    public static string CurrentSceneName { get; set; }
    public Image timerCircerBar;
    public int timePeriod = 10;
    bool started;
    bool toResult;
    bool pause;
    float time;
    int seconds;

    public CanvasScaler canvasScaler;
    public GameObject hLine;

    protected override void Start()
    {
        base.Start();
        if (canvasScaler != null && GameController.Instance != null)
        {
            float matchWH = GameController.Instance.GetMatchWidthOrHeight();
            // The match value is applied only when it is above 0.1, and only then is the
            // horizontal line hidden.
            if (matchWH > 0.1f)
            {
                canvasScaler.matchWidthOrHeight = matchWH;
                if (hLine!=null)
                {
                    hLine.SetActive(false);
                }
            }
        }
    }
    void Update()
    {
        // While an ad is requested, the countdown is frozen: time does not advance and the popup
        // cannot time out.
        if (pause)
            return;
        if (started)
        {
            time += Time.deltaTime;
            // The bar fill is elapsed time over the total, capped at 1. With timePeriod 10 and 3.4
            // s elapsed, the fill is 0.34.
            float normalize = time / timePeriod;
            normalize = normalize > 1f ? 1f : normalize;
            timerCircerBar.fillAmount = normalize;
            // The elapsed time is truncated. With 3.4 s elapsed out of 10, the label shows 7, and
            // it is rewritten only when this number changes.
            int currentSeconds = timePeriod - (int)time;
            if (currentSeconds != seconds)
            {
                seconds = currentSeconds;
                setSecondsTxt(seconds);
            }
            // Stopping the countdown here means the timeout asks for the result popup only once.
            if(currentSeconds<=0)
            {
                started = false;
                ToResultPopup();
            }
        }
        else
        {
            // The first Update only resets the countdown and shows the full seconds, so counting
            // begins on the next frame.
            started = true;
            toResult = false;
            time = 0;
            seconds = timePeriod;
            setSecondsTxt(seconds);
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

    void setSecondsTxt(int seconds)
    {
        // Negative values are shown as 0.
        seconds = Mathf.Max(0, seconds);
        value.text = seconds.ToString();
    }
    void ToResultPopup()
    {
        // toResult prevents a second call, such as No Thanks pressed in the same frame as the
        // timeout, from closing the menu and showing results twice.
        if (toResult)
            return;
        toResult = true;
        MenuManager.Instance.CloseMenu(this);
        GameController.Instance.ShowGameOverResultsPopup();
    }
    public void OnContinueClick()
    {
        FirebaseAnalytics.LogEvent("continue_button_pressed");

        UnityAdsPlacement unityAdsPlacement = UnityAdsPlacement.Instance;
        if (unityAdsPlacement != null && unityAdsPlacement.IsAvailable())
        {
            pause = true;
            UnityAdsPlacement.Instance.ShowRewardedAd(AdGamePlace.ContinueGame);
        }
    }
    public void ContinueClick()
    {
        MenuManager.Instance.CloseMenu(this);
        // The game duration is taken again from PlayerData. The foreground popup is created if
        // needed and shows the player name.
        GameController.Instance.currentCircles = PlayerData.Instance.CountGameDuration();
        if (Menu<ForegroundPopupMenu>.Instance == null)
            ForegroundPopupMenu.Show();
        Menu<ForegroundPopupMenu>.Instance.SetPlayer1Text(PlayerData.Instance.GetPlayerName());
        
        GameController gameController = GameController.Instance;
        // A destroyed snake is rebuilt at the start position, quest modes are applied again, and
        // fall mode is undone. The start point then becomes its ContinuePosition.
        if (gameController.SnakeDestroyed)
        {
            gameController.CreateSnake(gameController.StartPosition.transform.position, gameController.StartPosition.transform.rotation);
            if (QuestController.Instance.IsQuest())
            {
                QuestController.Instance.ApplyQuestModes();
            }
            Snake snake = GameController.Instance.snakeInGame;
            snake.ContinuePosition = gameController.StartPosition.transform.position;
            gameController.RestoreFromFallMode();
            snake.FallMode = false;
        }
        Snake snakeInGame = GameController.Instance.snakeInGame;
        if (snakeInGame != null)
        {
            // Formations around ContinuePosition are cleared and the head counter is refreshed
            // before the game is unpaused.
            gameController.currentCircles = PlayerData.Instance.CountGameDuration();
            if (TrackBase.Instance != null)
            {
                TrackBase.Instance.ClearFormationsNearSnake(snakeInGame.ContinuePosition);
            }
            snakeInGame.UpdateCounterInHead();
        }
        gameController.Paused = false;
    }
    public void OnNoThanksClick()
    {
        ToResultPopup();
    }
}
