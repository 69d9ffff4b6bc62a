/*
 * Consent screen that adapts canvas scaling and blurs the scene while it is enabled. Its buttons
 * store a yes or no answer in PlayerData, open policy pages in the system browser, or set the star
 * balance, and each of these closes the menu except the link buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupGDRPMenu : SimpleMenu<PopupGDRPMenu>
{
    public CanvasScaler canvasScaler;
    public GameObject hLine;

    const string gdrpPolicyUrl = "https://support.google.com/admob/answer/6128543";
    const string snakePolicyUrl = "https://policy.example/PrivacySnake.txt";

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
                if(hLine != null)
                {
                    hLine.SetActive(false);
                }
            }
        }
    }

    void OnEnable()
    {
        GameController.Instance.BlurIn(2, 1, 3, 0.842f, 1f);
    }

    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }

    public void OnPopupCloseClick()
    {
        Menu<PopupGDRPMenu>.Close();
    }
    public void OnOpenGoogleAdMobPolicy()
    {
        Application.OpenURL(gdrpPolicyUrl);
    }
    public void OnOpenSnakePolicy()
    {
        Application.OpenURL(snakePolicyUrl);
    }
    public void OnGDRPYesClick()
    {
        PlayerData.Instance.SetGDRP(true);
        Menu<PopupGDRPMenu>.Close();
    }
    public void OnGDRPNoClick()
    {
        PlayerData.Instance.SetGDRP(false);
        Menu<PopupGDRPMenu>.Close();
    }
    public void OnPayAddsFreeClick()
    {
        // This replaces the balance with a fixed 10001 rather than adding to it.
        GameController.Instance.ResultStarsMaxSession = 10001;
        // The status bar is refreshed only if it exists.
        if (Menu<StatusBarMenu>.Instance != null)
            Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
        Menu<PopupGDRPMenu>.Close();
    }
}
