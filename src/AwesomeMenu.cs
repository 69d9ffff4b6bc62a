using UnityEngine;
using UnityEngine.UI;                                                       // Add this so we have access to UI.

// You can add as many additional menus as you want deriving from Menu
public class AwesomeMenu : Menu<AwesomeMenu>
{
    public Image Background;
    public Text Title;
    
    // On awesome menu, we'll allow some customizations (in this case, to the background color and title).  
    // When Show is called, the colors will change and the corresponding Close method will be called for the currently open Menu.
    public static void Show(float awesomeness)
    {
        Open();

        // Scales each channel by awesomeness; values above about 1.3 overflow the byte cast for
        // the green channel.
        Instance.Background.color = new Color32((byte) (129 * awesomeness), (byte) (197 * awesomeness), (byte) (34 * awesomeness), 255);
        // The P format shows 0.5 as 50.00 %.
        Instance.Title.text = string.Format("This menu is {0:P} awesome", awesomeness);
    }

    // The awesome menu doesn't do anything special on Close
    // so we can just pass this off to the base class' implementation
    public static void Hide()
    {
        Close();
    }
}
