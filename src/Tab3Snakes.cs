/// <summary>
/// Snake theme picker with PlayerData.ThemesInUse cells. The theme is saved for the selected snake.
/// </summary>
public class Tab3Snakes : ThemesTab<PopupSnakePaletteMenu>
{
    /// <summary>
    /// Read by the base Init on each enable; the border and check mark clamp it to the last cell.
    /// </summary>
    protected override int GetThemeIndex()
    {
        return PlayerData.Instance.GetSnakeThemeIndex();
    }

    protected override string GetUnlockThemes()
    {
        return PlayerData.Instance.GetUnlockSnakeThemes();
    }

    protected override void SwitchTheme(int index)
    {
        GameController.Instance.SwitchSnakeTheme(index);
    }

    protected override void SetPopupIndex(PopupSnakePaletteMenu popup, int index)
    {
        popup.TabSnakeThemes = this;
        popup.Index = index;
    }

    /// <summary>
    /// Cells past the base seven; Cell8 passes index 7, so the four image arrays and the unlock
    /// string need at least ten entries.
    /// </summary>
    public void Cell8Click()
    {
        CellClick(7);
    }

    public void Cell9Click()
    {
        CellClick(8);
    }

    public void Cell10Click()
    {
        CellClick(9);
    }
}
