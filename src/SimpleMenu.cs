/*
 * Opens or closes the single menu of type T through static calls, and reapplies the game
 * controller's UI color after opening when a controller exists.
 */
using UnityEngine.UI;
using UnityEngine;

public abstract class SimpleMenu<T> : Menu<T> where T : SimpleMenu<T>
{
    public static void Show()
    {
        Open();

        if (GameController.Instance != null)
            GameController.Instance.SetUIColor();
    }

    public static void Hide()
    {
        Close();
    }
}
