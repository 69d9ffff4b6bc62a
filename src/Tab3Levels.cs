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
}
