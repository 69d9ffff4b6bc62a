/*
 * Loading screen that blurs the scene while enabled and removes the blur when disabled; its click
 * handler does nothing.
 */
using UnityEngine;

public class PopupMainLoading : SimpleMenu<PopupMainLoading>
{
    void OnEnable()
    {
        GameController.Instance.BlurIn(2, 1, 3, 0.842f, 1f);
    }
    void OnDisable()
    {
        GameController.Instance.BlurOut();
    }
    public void OnClick()
    {

    }
}
