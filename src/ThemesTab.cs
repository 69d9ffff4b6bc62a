using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Theme picker tab, in the shape of Tab2Levels: one cell per flag of the saved unlock string, cell i
/// using index i in all four image arrays. An open cell selects the theme; a locked one opens the
/// purchase popup TPopup.
/// </summary>
public abstract class ThemesTab<TPopup> : MonoBehaviour where TPopup : SimplePopup<TPopup>
{
    public Tabs tabs;

    public Image[] thickBorders;
    public Image[] thinBorders;
    public Image[] locks;
    public Image[] checkMark;

    private bool init = false;

    protected abstract int GetThemeIndex();
    protected abstract string GetUnlockThemes();
    protected abstract void SwitchTheme(int index);
    protected abstract void SetPopupIndex(TPopup popup, int index);

    private void Start()
    {
        Init();
    }

    private void OnEnable()
    {
        Init();
    }

    private void OnDisable()
    {
        init = false;
    }

    private void Init()
    {
        if (init)
            return;

        init = true;
        int themeIndex = GetThemeIndex();
        string unlockThemes = GetUnlockThemes();
        for (int i = 0; i < locks.Length; i++)
        {
            // Character i of the saved string is '1' when theme i is unlocked.
            locks[i].gameObject.SetActive(!unlockThemes[i].Equals(PlayerData.OneChar));
        }
        SetCellIndex(themeIndex);
        SetCellCheckMark(themeIndex);
    }

    /// <summary>
    /// An open cell selects the theme and dismisses any popup. A locked cell opens or refills the
    /// purchase popup.
    /// </summary>
    protected void CellClick(int index)
    {
        if (OpenCell(index))
        {
            if (Menu<TPopup>.Instance != null)
                Menu<TPopup>.Instance.OnPopupCloseClick();
            return;
        }
        ShowPopup(index);
    }

    // The cells' buttons; a tab with more cells adds its own.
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

    private void SetCellIndex(int index)
    {
        index = Mathf.Clamp(index, 0, thickBorders.Length - 1);

        for (int i = 0; i < thickBorders.Length; i++)
        {
            thickBorders[i].gameObject.SetActive(i == index);
            thinBorders[i].gameObject.SetActive(i != index);
        }
    }

    private void SetCellCheckMark(int index)
    {
        index = Mathf.Clamp(index, 0, checkMark.Length - 1);
        for (int i = 0; i < checkMark.Length; i++)
            checkMark[i].gameObject.SetActive(i == index);
    }

    private bool OpenCell(int index)
    {
        if (isCellOpen(index))
        {
            SelectCell(index);
            return true;
        }
        return false;
    }

    private void SelectCell(int index)
    {
        SwitchTheme(index);
        SetCellIndex(index);
        SetCellCheckMark(index);
    }

    private bool isCellOpen(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        return locks != null && locks[index] != null && !locks[index].gameObject.activeSelf;
    }

    private void ShowPopup(int index)
    {
        if (tabs == null)
            return;

        if (Menu<TPopup>.Instance != null)
        {
            SetPopupData(index);
            return;
        }
        if (!tabs.PopupShown)
        {
            tabs.PopupShown = true;
            SimpleMenu<TPopup>.Show();
            SetPopupData(index);
        }
    }

    private void SetPopupData(int index)
    {
        TPopup menu = Menu<TPopup>.Instance;
        SetPopupIndex(menu, index);
        // The border moves to the locked theme while the check mark stays on the selected one.
        SetCellIndex(index);
        menu.Tabs = tabs;
        tabs.HideTabsImages();
    }

    /// <summary>
    /// Hides the lock and selects that theme. Saved unlock data is not written here.
    /// </summary>
    public void UnlockCell(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        if (locks != null && locks[index] != null)
        {
            locks[index].gameObject.SetActive(false);
            SelectCell(index);
        }
    }
}
