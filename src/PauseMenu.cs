/*
 * Quit hides and destroys this pause menu, then hides the game menu.
 */
using UnityEngine.SceneManagement;

public class PauseMenu : SimpleMenu<PauseMenu>
{
    public void OnQuitPressed()
    {
        PauseMenu.Hide();
        Destroy(gameObject);
        GameMenu.Hide();
    }
}
