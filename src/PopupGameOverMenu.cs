/*
 * Game-over popup. The game controller fills in scores, stars, sliders and star marks through the
 * setters. The player can then replay, or watch a rewarded ad for doubled stars. X2Click grants
 * the doubled stars, either through a gem animation or directly, and then reloads the level. While
 * that animation is marked as playing, every click handler here returns without acting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;

public class PopupGameOverMenu : SimplePopup<PopupGameOverMenu>
{
    public Text highScoreValue;
    public Text metersValue;
    public Text blocksValue;
    public Text bonusValue;
    public Text starsValue;
    public Text starsImageValue;

    public Image slider1Image;
    public Image slider2Image;
    public Text slider1Text;
    public Text slider2Text;

    public Image[] starsBorders;
    public Image[] starsImages;

    /// <summary>
    /// Stars at or above this value set the rating flag in PlayerData.
    /// </summary>
    public int StarsToShowRating = 120;

    public CanvasScaler canvasScaler;
    public GameObject hLine;

    public IncreaseGemsClose closeAnimationEvent;
    public PlayableDirector gemIncreasAnimation;

    /// <summary>
    /// This is set only in X2Click and is never cleared in this class.
    /// </summary>
    bool animationPlaying;
    /// <summary>
    /// This holds the last value given to SetStarsValue, which X2Click doubles.
    /// </summary>
    int stars;

    protected override void Start()
    {
        base.Start();
        if (canvasScaler != null && GameController.Instance != null)
        {
            float matchWH = GameController.Instance.GetMatchWidthOrHeight();
            // A ratio of 0.1 or less leaves the scaler as it is.
            if (matchWH > 0.1f)
            {
                canvasScaler.matchWidthOrHeight = matchWH;
                if (hLine != null)
                {
                    hLine.SetActive(false);
                }
            }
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

    public bool IsAnimation()
    {
        return animationPlaying;
    }

    public void SetHighScoreValue(int value)
    {
        highScoreValue.text = value.ToString();
    }

    public void SetMetersValue(int value)
    {
        metersValue.text = value.ToString();
    }

    public void SetBlocksValue(int value)
    {
        blocksValue.text = value.ToString();
    }

    public void SetBonusValue(int value)
    {
        bonusValue.text = value.ToString();
    }

    public void SetStarsValue(int value)
    {
        stars = value;
        starsImageValue.text = value.ToString();

        if (stars >= StarsToShowRating)
        {
            PlayerData.Instance.ShowRatingFor120Stars = true;
        }
    }

    public void SetOverallStarMark(int count)
    {
        if (starsImages == null)
        {
            return;
        }
        // With three images, a count of 2 shows the first two, and a count of 5 shows all three.
        count = Mathf.Clamp(count, 0, starsImages.Length);
        for (int i = 0; i < starsImages.Length; i++)
        {
            starsImages[i].gameObject.SetActive(i < count);
        }
    }

    public override void OnPopupClick()
    {
        if (animationPlaying)
        {
            return;
        }
        GameController.Instance.ReloadLevel(this);
    }

    public void OnReplayClick()
    {
        if (animationPlaying)
        {
            return;
        }
        if (Menu<StatusBarMenu>.Instance != null)
        {
            // The status bar is updated before the reload.
            Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
        }
        GameController.Instance.ReloadLevel(this);
    }

    public void OnX2Click()
    {
        if (animationPlaying)
        {
            return;
        }
        var unityAdsPlacement = UnityAdsPlacement.Instance;
        // With no placement, or no ad available, the click does nothing.
        if (unityAdsPlacement != null)
        {
            if (unityAdsPlacement.IsAvailable())
            {
                UnityAdsPlacement.Instance.ShowRewardedAd(AdGamePlace.DoubleStars);
                return;
            }
        }
    }
    public void X2Click()
    {
        if (animationPlaying)
        {
            return;
        }
        // With both animation objects set, the doubled stars go to the close event, for example 40
        // becomes 80, and the reload does not happen here.
        if (closeAnimationEvent != null && gemIncreasAnimation != null)
        {
            animationPlaying = true;
            closeAnimationEvent.Stars = stars * 2;
            gemIncreasAnimation.Play();
        }
        else
        {

            // Without them the doubled stars are added directly, but only if the status bar
            // exists.
            if (Menu<StatusBarMenu>.Instance != null)
            {
                GameController.Instance.ResultStarsMaxSession += stars * 2;
                Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
            }
            GameController.Instance.ReloadLevel(this);
        }
    }

    public void SetSlider1(float normalizeValue)
    {
        slider1Image.fillAmount = normalizeValue;
    }

    public void SetSlider2(float normalizeValue)
    {
        slider2Image.fillAmount = normalizeValue;
    }

    public void SetSlider1Text(string str)
    {
        slider1Text.text = str; 
    }

    public void SetSlider2Text(string str)
    {
        slider2Text.text = str;
    }
}
