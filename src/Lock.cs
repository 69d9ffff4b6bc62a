/*
 * The start menu's palette buttons are enabled while this object is active. Disabling it hides
 * lockImage and disables them, and either part is skipped when its object is missing.
 */
using UnityEngine;

public class Lock : MonoBehaviour
{

    public GameObject lockImage;

    private void OnEnable()
    {
        StartMenu2 startMenu = StartMenu2.Instance;
        if (startMenu != null)
            startMenu.SetPaletteButtons(true);
    }

    private void OnDisable()
    {
        if (lockImage != null)
            lockImage.SetActive(false);
        StartMenu2 startMenu = StartMenu2.Instance;
        if (startMenu != null)
            startMenu.SetPaletteButtons(false);
    }
}
