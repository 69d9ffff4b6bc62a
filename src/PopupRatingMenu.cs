/*
 * Rating prompt that lets the player rate now, later or never, or pick a star count. A clicked
 * flag, reset whenever the popup is enabled, lets only the first button press act. OK and high
 * star picks open the store page for this app after a short delay, and lower picks open an email
 * link. Those paths and Never stop the prompt from being offered again, while Later only closes
 * it.
 */
using System.Collections;
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class PopupRatingMenu : SimpleMenu<PopupRatingMenu>
{
    public Image[] rateStars;
    public Sprite rateFullStar;

    /// <summary>
    /// Guards against double taps. It is set before any check, so a press that returns early still
    /// uses up the popup's one action.
    /// </summary>
    bool clicked;
    void OnEnable()
    {
        clicked = false;
        GameController.Instance.BlurIn(2, 1, 3, 0.842f, 1f);
    }
    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }
    public void OnLaterClick()
    {
        if (clicked)
            return;
        clicked = true;
        FirebaseAnalytics.LogEvent("rating_later_button");
        Menu<PopupRatingMenu>.Close();
    }
    public void OnOkClick()
    {
        if (clicked)
            return;
        clicked = true;
        FirebaseAnalytics.LogEvent("rating_ok_button");
        StartCoroutine(ToRaitingInGooglePlay());
    }
    public void OnNeverClick()
    {
        if (clicked)
            return;
        clicked = true;

        PlayerData.Instance.SetCanShowRating(false);
        Menu<PopupRatingMenu>.Close();
    }
    public void OnRateStarClick(int starNumber)
    {
        if (clicked)
            return;
        clicked = true;
        if (rateStars == null || rateFullStar == null)
            return;
        // Fills the stars before the picked number, so starNumber 3 fills indices 0 to 2. The loop
        // stops at Length, so a larger number just fills every star.
        for (int i = 0; i < rateStars.Length; ++i)
        {
            if (i == starNumber)
                break;
            rateStars[i].sprite = rateFullStar;
        }

        // A pick of 4 or more goes to the store, and 0 to 3 go to the email link.
        if(starNumber >= 4)
        {
            FirebaseAnalytics.LogEvent("rating_max");
            StartCoroutine(ToRaitingInGooglePlay());
        }
        else
        {
            FirebaseAnalytics.LogEvent("rating_less");
            StartCoroutine(ToEmail());
        }
    }
    /// <summary>
    /// Waits a quarter second before opening the store, so the filled stars are visible first. The
    /// popup closes one frame after the URL is opened.
    /// </summary>
    public IEnumerator ToRaitingInGooglePlay()
    {
        yield return new WaitForSeconds(0.25f);
        RatingOnceInGooglePlay();
        yield return null;
        Menu<PopupRatingMenu>.Close();
    }
    public IEnumerator ToEmail()
    {
        yield return new WaitForSeconds(0.25f);
        PlayerData.Instance.SetCanShowRating(false);
        Application.OpenURL(PlayerData.Instance.GetToEmailString());
        yield return null;
        Menu<PopupRatingMenu>.Close();
    }
    void RatingOnceInGooglePlay()
    {
        PlayerData.Instance.SetCanShowRating(false);
        // The market: scheme addresses the store page for this app's identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
