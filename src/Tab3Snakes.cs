/// <summary>
/// Snake theme picker with PlayerData.ThemesInUse cells. The theme is saved for the selected snake.
/// </summary>
public class Tab3Snakes : ThemesTab<PopupSnakePaletteMenu>
{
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

    public void Cell1Click()
    {
        CellClick(0);
    }

    public void Cell2Click()
    {
        CellClick(1);
    }

    public void Cell3Click()
    {
        CellClick(2);
    }

    public void Cell4Click()
    {
        CellClick(3);
    }

    public void Cell5Click()
    {
        CellClick(4);
    }

    public void Cell6Click()
    {
        CellClick(5);
    }

    public void Cell7Click()
    {
        CellClick(6);
    }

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
