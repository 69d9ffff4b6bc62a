/*
 * Swipe-driven picker that moves a PlayableDirector timeline between evenly spaced points, one per
 * preview, and slides the main camera sideways between a levels list and a snakes list. Start
 * builds the time points and jumps to the saved index. Each frame, Update either advances a
 * running one-step scroll or reads a one-finger swipe, which starts a vertical step or a camera
 * slide. Every finished move ends in StopScroll, which refreshes the level name, the lock state
 * and the colours, and re-enables the palette buttons that StartScroll turned off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class VerticalScroll : MonoBehaviour
{
    /// <summary>
    /// Optional; when it is set, Start copies its values over the defaults below.
    /// </summary>
    public VerticalScrollParameters parameters;
    public LevelName levelName;
    public ElementsVerticalScroll elementsVS;
    /// <summary>
    /// Camera X positions for the levels and snakes lists; by default the levels list lies further
    /// to the left.
    /// </summary>
    float levelsPreviewsX = -200f;
    float snakesPreviewsX = -20f;
    /// <summary>
    /// Swipe thresholds: the horizontal one is in pixels, and the vertical one applies after
    /// multiplying by scrollYCoefficient. With the defaults, a 100-pixel upward swipe gives 100 ×
    /// 0.003 = 0.3, which is above 0.2 and scrolls up; a 60-pixel swipe gives 0.18 and does
    /// nothing.
    /// </summary>
    float scrollXDelta = 7f;
    /// <summary>
    /// Number of frames the sideways camera slide takes.
    /// </summary>
    int slideXFrames = 12;
    float scrollYDelta = 0.2f;
    /// <summary>
    /// Number of preview positions, and so the number of timeline points.
    /// </summary>
    int previewsNumber = 6;
    public GameObject lockImage;
    /// <summary>
    /// Added to the resting scale when the scale-in is complete.
    /// </summary>
    public Vector3 previewScaleInDelta = new Vector3(.1f, .1f, .1f);
    protected Vector3 previewScaleOriginal = Vector3.one;
    public int previewScaleSteps = 8;
    /// <summary>
    /// Multiplies Time.deltaTime to set how fast the timeline moves during a vertical step.
    /// </summary>
    float deltaTimeCoefficient = 1f;
    float scrollYCoefficient = 0.003f;
    public ChangeUVThemesForChild[] previews;
    public Light mainLight;
    /// <summary>
    /// True for the whole camera slide; it blocks touch input and any new slide.
    /// </summary>
    private bool cameraSlideOn = false;
    /// <summary>
    /// Set for each slide; when true, the slide ends by opening the unlock popup.
    /// </summary>
    private bool showUnlockPopup = false;
    protected PlayableDirector playableDirector;

    int intervalsNumber;
    /// <summary>
    /// Filled by Start: animationPoints[i] is the timeline time at which preview i rests.
    /// </summary>
    double[] animationPoints;
    double duration;



    /// <summary>
    /// Update does nothing while this is false; the levels and snakes switches keep only one list
    /// active at a time.
    /// </summary>
    bool active = true;

    public bool Active
    {
        get
        {
            return active;
        }
        set
        {
            active = value;
        }
    }

    /// <summary>
    /// Set when a swipe starts a step and cleared by Update when the step reaches its point.
    /// </summary>
    bool up = false;
    bool down = false;

    /// <summary>
    /// Index of the preview where the timeline rests; it changes only after a step completes.
    /// </summary>
    protected int previewIndex;
    /// <summary>
    /// Target of the step in progress, equal to previewIndex when idle; LevelName reads it to pick
    /// the name.
    /// </summary>
    private int nextPreviewIndex;

    /// <summary>
    /// One character per preview; a preview is unlocked when its character equals
    /// PlayerData.OneChar.
    /// </summary>
    protected string unlockPreviews;
    private bool previewLocked;

    virtual protected void Start()
    {
        playableDirector = GetComponent<PlayableDirector>();
        // Without a director Start stops here and the points are never built; Update then returns
        // at once.
        if (playableDirector == null)
            return;

        if (parameters != null)
        {
            levelsPreviewsX = parameters.levelsPreviewsX;
            snakesPreviewsX = parameters.snakesPreviewsX;
            scrollXDelta = parameters.scrollXDelta;
            slideXFrames = parameters.slideXFrames;
            scrollYDelta = parameters.scrollYDelta;
            previewsNumber = parameters.previewsNumber;
            deltaTimeCoefficient = parameters.deltaTimeCoefficient;
            scrollYCoefficient = parameters.scrollYCoefficient;
        }

        double deltaTime = 0.5;
        intervalsNumber = previewsNumber - 1; //6 - 1 = 5
        duration = deltaTime * intervalsNumber; // 0.5 * 5 = 2.5 s (a full animation)
        Debug.Log("Duration: " + duration);
        animationPoints = new double[previewsNumber]; //6
        for (int i = 0; i < animationPoints.Length; i++)
        {
            animationPoints[i] = i * deltaTime; // 0, 0.5, 1, 1.5, 2, 2.5
        }
        // Makes the last point end exactly on the full duration.
        animationPoints[animationPoints.Length - 1] = duration;

        nextPreviewIndex = previewIndex;
        // Jumps straight to the saved preview, so the subclass has to set previewIndex before this
        // runs, within the range of the points.
        playableDirector.time = animationPoints[previewIndex];
        playableDirector.Evaluate();

        StartCoroutine(SetLevelName());
        SetLock(previewIndex);
    }

    /// <summary>
    /// Waits one frame before LevelName reads the next preview index.
    /// </summary>
    IEnumerator SetLevelName()
    {
        yield return null;
        if (levelName != null)
        {
            levelName.SetLevelNameKey();
        }
    }

    /// <summary>
    /// Clamps previewIndex into the range 0 to length-1; for example, 7 with six points gives 5.
    /// </summary>
    public int GetPreviewIndex()
    {
        int index = this.previewIndex;
        if (index < 0)
        {
            index = 0;
        }
        else if (index >= animationPoints.Length)
        {
            index = animationPoints.Length - 1;
        }
        return index;
    }

    public int GetNextPreviewIndex()
    {
        return nextPreviewIndex;
    }

    /// <summary>
    /// Sets nextPreviewIndex to the target, moves the timeline one frame's worth toward the point
    /// above, and returns true while still short of it. On reaching the point it clamps the time to
    /// it exactly and returns false. At the last preview it does not move and returns false.
    /// </summary>
    bool ScrollUpOnce(float deltaTime)
    {
        if (previewIndex >= animationPoints.Length - 1)
        {
           nextPreviewIndex = previewIndex;
           return false;
        }
        nextPreviewIndex = previewIndex + 1;
        double time = playableDirector.time;
        time += deltaTime;
        bool result = true;
        double endTime = animationPoints[previewIndex + 1];
        if (time >= endTime)
        {
            time = endTime;
            result = false;
        }
        playableDirector.time = time;
        playableDirector.Evaluate();
        return result;
    }

    /// <summary>
    /// Mirror of ScrollUpOnce, moving toward the point below; at index 0 it returns false without
    /// moving.
    /// </summary>
    bool ScrollDownOnce(float deltaTime)
    {
        if (previewIndex <= 0)
        {
            nextPreviewIndex = previewIndex;
            return false;
        }
        nextPreviewIndex = previewIndex - 1;
        double time = playableDirector.time;
        time -= deltaTime;
        bool result = true;
        double endTime = animationPoints[previewIndex - 1];
        if (time <= endTime)
        {
            time = endTime;
            result = false;
        }
        playableDirector.time = time;
        playableDirector.Evaluate();
        return result;
    }

    /// <summary>
    /// Screen position where the current one-finger touch began, or null when the touch end should
    /// not be read as a swipe.
    /// </summary>
    Vector3? touchStartPosition;

    void Update()
    {
        if (playableDirector == null)
            return;
        if (!Active)
            return;

        // A running step uses up the frame; when it reaches its point, the index moves by one
        // (clamped) and StopScroll runs. At the top end, ScrollUpOnce fails at once, the clamp
        // keeps the index, and StopScroll still runs.
        if (up) // process one step animation
        {
            up = ScrollUpOnce(Time.deltaTime * deltaTimeCoefficient);
            if (!up)
            {
                previewIndex++;
                if (previewIndex >= animationPoints.Length)
                {
                    previewIndex = animationPoints.Length - 1;
                }
                StopScroll();
            }
            return;
        }

        if (down) // process one step animation
        {
            down = ScrollDownOnce(Time.deltaTime * deltaTimeCoefficient);
            if (!down)
            {
                previewIndex--;
                if (previewIndex < 0)
                {
                    previewIndex = 0;
                }
                StopScroll();
            }
            return;
        }

        // Swipes are ignored, and any started touch is forgotten, while more than one menu is
        // open, while the loading popup shows, or during a camera slide.
        MenuManager mm = MenuManager.Instance;

        if (mm != null)
        {
            if (mm.MenuCount() > 1)
            {
                touchStartPosition = null;
                return;
            }
        }

        if (PopupMainLoading.Instance != null)
        {
            return;
        }

        if (cameraSlideOn)
        {
            touchStartPosition = null;
            return;
        }

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            Vector3 finger = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
                // Touches that start in the bottom 18% or top 8% of the screen are never read as
                // swipes.
                if (IsUnscrollableArea(finger))
                {
                    touchStartPosition = null;
                    return;
                }
                touchStartPosition = finger;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (touchStartPosition == null)
                {
                    return;
                }
                // A touch that ends while StartMenu2 reports IsOnPlay is dropped.
                if (StartMenu2.Instance != null)
                {
                    if (StartMenu2.Instance.IsOnPlay)
                    {
                        touchStartPosition = null;
                        return;
                    }
                }

                // X is negated so that a swipe to the left is positive. The larger axis wins and
                // the other is zeroed, so one swipe never triggers both.
                float scrollX = -(finger.x - touchStartPosition.Value.x);
                float scrollY = finger.y - touchStartPosition.Value.y;

                if (Mathf.Abs(scrollY) > Mathf.Abs(scrollX))
                {
                    scrollX = 0;
                }
                else
                {
                    scrollY = 0;
                }
                // The pixels up or down are scaled before they meet scrollYDelta.
                scrollY *= scrollYCoefficient;

                touchStartPosition = null;

                // Vertical checks come first. For example, a 10-pixel swipe to the left exceeds
                // scrollXDelta of 7 and, if the camera is left of snakesPreviewsX, slides to the
                // snakes list.
                if (scrollY > this.scrollYDelta)
                {
                    up = true;
                    StartUpScroll();
                    return;
                }
                else if (scrollY < -this.scrollYDelta)
                {
                    down = true;
                    StartDownScroll();
                    return;
                }
                else if (scrollX > this.scrollXDelta)
                {
                    if (Camera.main.transform.position.x < snakesPreviewsX)
                    {
                        ShowSnakesPreviews();
                    }
                    return;
                }
                else if (scrollX < -this.scrollXDelta)
                {
                    if (Camera.main.transform.position.x > levelsPreviewsX)
                    {
                        ShowLevelsPreviews();
                    }
                    return;
                }
            }
        }
    }

    public void ShowLevelsPreviews()
    {
        ShowLevelsPreviews(false);
    }

    /// <summary>
    /// Does nothing during a slide or when the camera is already within 1 unit of the levels X.
    /// Otherwise it makes the levels list the active one and slides the camera from the snakes X.
    /// </summary>
    public void ShowLevelsPreviews(bool showUnlockPopup)
    {
        if (cameraSlideOn)
            return;
        if (Camera.main.transform.position.x - 1.0f < levelsPreviewsX)
            return;
        if (LevelsVerticalScroll.Instance != null)
        {
            LevelsVerticalScroll.Instance.Active = true;
        }
        if (SnakesVerticalScroll.Instance != null)
        {
            SnakesVerticalScroll.Instance.Active = false;
        }
        cameraSlideOn = true;
        this.showUnlockPopup = showUnlockPopup;
        StartCoroutine(ShowPreviews(snakesPreviewsX, levelsPreviewsX));
    }

    public void ShowSnakesPreviews()
    {
        ShowSnakesPreviews(false);
    }

    /// <summary>
    /// Mirror of the levels version: does nothing near the snakes X, activates the snakes list, and
    /// slides the camera from the levels X.
    /// </summary>
    public void ShowSnakesPreviews(bool showUnlockPopup)
    {
        if (cameraSlideOn)
            return;
        if (Camera.main.transform.position.x + 1.0f > snakesPreviewsX)
            return;
        if (LevelsVerticalScroll.Instance != null)
        {
            LevelsVerticalScroll.Instance.Active = false;
        }
        if (SnakesVerticalScroll.Instance != null)
        {
            SnakesVerticalScroll.Instance.Active = true;
        }
        cameraSlideOn = true;
        this.showUnlockPopup = showUnlockPopup;
        StartCoroutine(ShowPreviews(levelsPreviewsX, snakesPreviewsX));
    }

    /// <summary>
    /// Sets the camera X by linear interpolation each frame; i starts at 1, so the last frame lands
    /// exactly on targetX. For example, 12 frames from -20 to -200 move 15 units per frame.
    /// </summary>
    IEnumerator ShowPreviews(float startX, float targetX)
    {
        StartScroll();
        cameraSlideOn = true;
        int framesNumber = slideXFrames;
        Transform tr = Camera.main.transform;
        for (int i = 1; i <= framesNumber; i++)
        {
            var pos = tr.position;
            float coef = (float)i / framesNumber;
            pos.x = Mathf.Lerp(startX, targetX, coef);
            tr.position = pos;
            yield return null;
        }
        yield return null;
        // When the popup is requested, two more frames pass before StopScroll and the virtual
        // UnlockLevelNowClick run; the subclasses use that method to open their popup.
        if (showUnlockPopup)
        {
            yield return null;
            yield return null;
            StopScroll();
            UnlockLevelNowClick();
            showUnlockPopup = false;
            yield return null;
        }
        else
        {
            StopScroll();
            yield return null;
        }
        // Cleared only after the closing frames, so input stays blocked until the slide has fully
        // settled.
        cameraSlideOn = false;
    }

    /// <summary>
    /// The theme index comes from PlayerData only when a main light and PlayerData both exist;
    /// otherwise the preview index is passed to the fog colours unchanged.
    /// </summary>
    protected virtual void SetColors(int previewIndex)
    {
        int themeIndex = previewIndex;
        if (mainLight != null)
        {
            if (PlayerData.Instance != null)
            {
                themeIndex = PlayerData.Instance.GetLevelThemeIndex(previewIndex);
                Color lightColor = PlayerData.Instance.GetMainLightColor(themeIndex);
                mainLight.color = lightColor;
            }
        }
        if (GameController.Instance != null)
        {
            GameController.Instance.SetSkyFogColors(themeIndex);
        }
    }

    /// <summary>
    /// An index outside the unlock string counts as locked. Nothing happens while unlockPreviews is
    /// null, so the last lock state is kept.
    /// </summary>
    private void SetLock(int previewIndex)
    {
        if (unlockPreviews != null)
        {
            bool locked = true;
            if (previewIndex >= 0 && previewIndex < unlockPreviews.Length)
                locked = !unlockPreviews[previewIndex].Equals(PlayerData.OneChar);

            lockImage.SetActive(locked);

            previewLocked = locked;

            if (StartMenu2.Instance != null)
            {
                // The start menu's centre button is enabled only for an unlocked preview.
                StartMenu2.Instance.SetCenterButton(!locked);
            }
        }
    }

    /// <summary>
    /// The base only forgets a pending touch; the subclasses open their popup first.
    /// </summary>
    virtual public void UnlockLevelNowClick()
    {
        touchStartPosition = null;
    }

    /// <summary>
    /// Blank input is ignored; otherwise the lock is recomputed for the current preview straight
    /// away.
    /// </summary>
    public void SetUnlockPreviews(string unlock)
    {
        if (string.IsNullOrWhiteSpace(unlock))
            return;
        unlockPreviews = unlock;
        SetLock(previewIndex);
    }

    /// <summary>
    /// Moves the list to a choice made elsewhere (the shop tabs), as Start places it, and settles there.
    /// </summary>
    public void ShowPreview(int index)
    {
        previewIndex = index;
        nextPreviewIndex = index;
        // The timeline time uses the clamped index.
        playableDirector.time = animationPoints[GetPreviewIndex()];
        playableDirector.Evaluate();
        StopScroll();
    }

    public bool IsPreviewLocked()
    {
        return previewLocked;
    }

    public bool IsCameraSlideOn()
    {
        return cameraSlideOn;
    }

    public bool IsSliding()
    {
        // True while a vertical step or a camera slide is in progress.
        return up || down || cameraSlideOn;
    }

    bool IsUnscrollableArea(Vector3 p)
    {
        float height = Screen.height;
        float bottomLimit = height * .18f;
        float topLimit = height - height * .08f;
        if (p.y < bottomLimit || p.y > topLimit)
            return true;
        return false;
    }

    /// <summary>
    /// Picks the element animation by position: the ordinary up animation below the second-to-last
    /// preview, the last-step variant when moving onto the final one, and none at the top. Palette
    /// buttons are turned off only when a step will actually happen.
    /// </summary>
    void StartUpScroll()
    {
        if (elementsVS != null)
        {
            if (previewIndex < animationPoints.Length - 2)
            {
                elementsVS.PlayUpAnimation() ;
            }
            else if (previewIndex == animationPoints.Length - 2)
            {
                elementsVS.PlayUpLastAnimation() ;
            }
        }

        if (previewIndex != animationPoints.Length - 1)
        {
            StartScroll();
        }
    }

    /// <summary>
    /// Downward mirror: the last-step variant when leaving the final preview, the ordinary one
    /// otherwise, and none at index 0.
    /// </summary>
    void StartDownScroll()
    {
        if (elementsVS != null)
        {
            if (previewIndex == animationPoints.Length - 1)
            {
                elementsVS.PlayDownLastAnimation() ;
            }
            else if (previewIndex > 0)
            {
                elementsVS.PlayDownAnimation() ;
            }
        }

        if (previewIndex != 0)
        {
            StartScroll();
        }
    }

    private void StartScroll()
    {
        StartMenu2 startMenu = StartMenu2.Instance;
        if (startMenu != null)
            startMenu.SetPaletteButtons(false);
    }

    /// <summary>
    /// Every finished step, slide or ShowPreview ends here; the subclasses save the index before
    /// calling it.
    /// </summary>
    virtual protected void StopScroll()
    {
        StartCoroutine(SetLevelName());
        SetLock(previewIndex);
        SetColors(previewIndex);
        StartMenu2 startMenu = StartMenu2.Instance;
        if (startMenu != null)
            startMenu.SetPaletteButtons(true);
    }

    /// <summary>
    /// Lets other code cancel a half-made swipe, so that its touch end is ignored.
    /// </summary>
    public void ResetTouchStartPosition()
    {
        touchStartPosition = null;
    }


    /// <summary>
    /// Here previewIndex is the parameter and has to index previews.
    /// </summary>
    public virtual void ChangePreviewTheme(int paletteIndex, int previewIndex)
    {
        if (previews == null)
            return;
        ChangeUVThemesForChild preview = previews[previewIndex];
        if (preview != null)
        {
            preview.changeThemeByUVsForAllChilds(paletteIndex);
        }
    }

    /// <summary>
    /// The coefficient runs from 0 to 1 and interpolates from the resting scale toward that scale
    /// plus previewScaleInDelta; start=true records the resting scale first. For example, a resting
    /// scale of 1 with a delta of 0.1 and a coefficient of 0.5 gives 1.05 on each axis.
    /// </summary>
    public virtual void ScalePreviewIn(float coefficient, bool start)
    {
        if (previews == null)
            return;
        int index = GetPreviewIndex();
        ChangeUVThemesForChild preview = previews[index];
        if (preview != null)
        {
            if (start)
            {
                previewScaleOriginal = preview.gameObject.transform.localScale;
            }
            var end = previewScaleOriginal + previewScaleInDelta;
            var toScale = Vector3.Lerp(previewScaleOriginal, end, coefficient);
            preview.gameObject.transform.localScale = toScale;
        }
    }

    /// <summary>
    /// Restores the scale recorded by the most recent scale-in start.
    /// </summary>
    public virtual void ScalePreviewOut()
    {
        if (previews == null)
            return;
        int index = GetPreviewIndex();
        ChangeUVThemesForChild preview = previews[index];
        if (preview != null)
        {
            preview.gameObject.transform.localScale = previewScaleOriginal;
        }
    }
}
