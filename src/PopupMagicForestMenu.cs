/*
 * Popup that charges a fixed price, StarsToUpgrade (1000 by default), from the session star total
 * when its main button is pressed. OnPopupClick uses the same two-press rule as the other priced
 * popups: a short total first reveals notEnoughStars, and a second press hides it and closes the
 * popup. On success DoClick runs the shared popup action and closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class PopupMagicForestMenu : SimplePopup<PopupMagicForestMenu>
{
    public Text notEnoughStars;
    public override void OnPopupClick()
    {
        // Without the warning label nothing is charged and the popup just closes.
        if (notEnoughStars != null)
        {
            int current = GameController.Instance.ResultStarsMaxSession;
            if (current < StarsToUpgrade)
            {
                if (notEnoughStars.gameObject.activeSelf)
                {
                    notEnoughStars.gameObject.SetActive(false);
                    OnPopupCloseClick();
                }
                else
                {
                    notEnoughStars.gameObject.SetActive(true);
                }
                return;
            }
            else
            {
                GameController.Instance.ResultStarsMaxSession = current - StarsToUpgrade;
                Menu<StatusBarMenu>.Instance.SetStarsMaxText(GameController.Instance.ResultStarsMaxSession);
                DoClick();
            }
        }
        else
        {
            //Skip price showing
            OnPopupCloseClick();
        }
    }
    void DoClick()
    {
        CommonActionPopupClick();
        MenuManager.Instance.CloseMenu(this);
    }
    public int StarsToUpgrade = 1000;
}
