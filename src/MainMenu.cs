/*
 * Main menu that opens the game or options menu; pressing back quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : SimpleMenu<MainMenu>
{
    public void OnPlayPressed()
    {
        GameMenu.Show();
    }
    public void OnOptionsPressed()
    {
        OptionsMenu.Show();
    }

    public override void OnBackPressed()
    {
        Application.Quit();
    }
}
