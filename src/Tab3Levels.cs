/// <summary>
/// Blocker theme picker with seven cells, one per flag of the saved unlock string.
/// </summary>
public class Tab3Levels : ThemesTab<PopupBlockerPaletteMenu>
{
    protected override int GetThemeIndex()
    {
        return PlayerData.Instance.GetBlockerThemeIndex();
    }

    protected override string GetUnlockThemes()
    {
        return PlayerData.Instance.GetUnlockBlockerThemes();
    }

    protected override void SwitchTheme(int index)
    {
        GameController.Instance.SwitchBlockerTheme(index);
    }

    protected override void SetPopupIndex(PopupBlockerPaletteMenu popup, int index)
    {
        popup.TabBlockerThemes = this;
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
}
