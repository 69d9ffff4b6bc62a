/*
 * Donation popup that adapts its canvas scaling on start and blurs the scene while it is enabled.
 * Closing it, whether by the close button, back or the action button, returns to active play when
 * GameController is in game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupDonateMenu : SimplePopup<PopupDonateMenu>
{
    public CanvasScaler canvasScaler;
    public GameObject hLine;

    protected override void Start()
    {
        base.Start();
        if (canvasScaler != null && GameController.Instance != null)
        {
            float wh = GameController.Instance.GetMatchWidthOrHeight();
            // A ratio of 0.1 or less leaves the scaler as it is.
            if (wh > 0.1f)
            {
                canvasScaler.matchWidthOrHeight = wh;
                if (hLine != null)
                {
                    hLine.SetActive(false);
                }
            }
        }
    }

    void OnEnable()
    {
        GameController.Instance.BlurIn(3, 1, 7, 1f, 1f);
    }

    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }

    public override void OnPopupCloseClick()
    {
        // The base close runs before play is restored.
        base.OnPopupCloseClick();
        if (GameController.Instance.GameMode)
        {
            GameController.Instance.RestoreInGameFromPauseOrDonate();
        }
    }

    public override void OnBackPressed()
    {
        OnPopupCloseClick();
    }

    public override void OnPopupClick()
    {
        DoClick();
    }

    /// <summary>
    /// The action closes through MenuManager instead of the close path, so play is restored here
    /// too.
    /// </summary>
    void DoClick()
    {
        CommonActionPopupClick();
        MenuManager.Instance.CloseMenu(this);
        if (GameController.Instance.GameMode)
        {
            GameController.Instance.RestoreInGameFromPauseOrDonate();
        }
    }
}
