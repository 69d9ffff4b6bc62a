/// <summary>
/// In-game menu whose back button opens the pause menu instead of leaving.
/// </summary>
public class GameMenu : SimpleMenu<GameMenu>
{
    public override void OnBackPressed()
    {
        PauseMenu.Show();
    }
}
