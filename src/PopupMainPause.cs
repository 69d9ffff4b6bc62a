/*
 * Pause menu that blurs the game while shown. The purchase and records buttons only go back
 * through OnBackPressed, and exit asks GameController to leave the game.
 */
using UnityEngine;

public class PopupMainPause : SimpleMenu<PopupMainPause>
{
    void OnEnable()
    {
        GameController.Instance.BlurIn(3, 1, 7, 1f, 1f);
    }
    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }
    public void OnPurchaseClick()
    {
        OnBackPressed();
    }
    public void OnRecordsClick()
    {
        OnBackPressed();
    }
    public void OnExitClick()
    {
        GameController.Instance.ExitTheGame();
    }
}
