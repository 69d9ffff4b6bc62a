/*
 * Options screen whose button opens AwesomeMenu with the slider's current value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsMenu : SimpleMenu<OptionsMenu>
{
    public Slider Slider;

    public void OnMagicButtonPressed()
    {
        AwesomeMenu.Show(Slider.value);
    }
}
