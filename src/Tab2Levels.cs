/*
 * Palette selection grid with twelve cell click handlers, one per level theme. On each activation
 * it rereads the stored theme, recolors sky and fog to it and sets every lock from the unlock
 * string. The current level's own theme always counts as unlocked. Clicking an open cell switches
 * the theme and closes the palette popup; clicking a locked one opens or retargets the popup, and
 * UnlockCell completes the unlock.
 */
using UnityEngine.UI;
using UnityEngine;

public class Tab2Levels : MonoBehaviour
{
    public Tabs tabs;

    public Image[] thickBorders;
    public Image[] thinBorders;
    public Image[] locks;
    public Image[] checkMark;

    private int cellIndex;
    private bool init = false;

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

    /// <summary>
    /// The init flag makes Start and OnEnable run this once per activation; OnDisable clears it, so
    /// returning to the tab recomputes locks for the level chosen meanwhile.
    /// </summary>
    private void Init()
    {
        if (init)
            return;

        init = true;
        int index = PlayerData.Instance.GetLevelIndexCached();

        // The level's own theme value is shifted down by one to match zero-based cells, so a value
        // of 3 keeps cell 2 unlocked.
        int levelTheme = PlayerData.Instance.GetLevelOwnTheme(index) - 1;

        int levelThemeIndex = PlayerData.Instance.GetLevelThemeIndex();
        GameController.Instance.SetSkyFogColors(levelThemeIndex);
        string unlockThemes = PlayerData.Instance.GetUnlockLevelThemes();
        // Locks are both shown and hidden here, so after a level change the previous level's own
        // theme is locked again unless the string unlocks it. The string must be at least as long
        // as locks.
        for (int i = 0; i < locks.Length; i++)
        {
            bool locked = !unlockThemes[i].Equals(PlayerData.OneChar);
            if(levelTheme == i)
                locked = false;//палитра открытая если она дефлтовая для того лвла который открыт
            locks[i].gameObject.SetActive(locked);
        }
        SetCellIndex(levelThemeIndex);
        SetCellCheckMark(levelThemeIndex);
    }

    private void DealWithTabs()
    {
        if (tabs != null)
            tabs.HideTabsImages();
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

    public void Cell11Click()
    {
        CellClick(10);
    }

    public void Cell12Click()
    {
        CellClick(11);
    }

    /// <summary>
    /// Shared by all twelve handlers: an open cell is selected and closes the popup, while a locked
    /// one shows the popup.
    /// </summary>
    private void CellClick(int index)
    {
        if (OpenCell(index))
        {
            ClosePopup();
            return;
        }
        ShowPopup(index);
    }

    private void SetCellIndex(int index)
    {
        // Clamps, so 15 with twelve borders highlights cell 11; thinBorders must match
        // thickBorders in length.
        index = Mathf.Clamp(index, 0, thickBorders.Length - 1);
        cellIndex = index;

        for (int i = 0; i < thickBorders.Length; i++)
        {
            if (i == index)
            {
                thickBorders[i].gameObject.SetActive(true);
                thinBorders[i].gameObject.SetActive(false);
            }
            else
            {
                thickBorders[i].gameObject.SetActive(false);
                thinBorders[i].gameObject.SetActive(true);
            }
        }
    }
   
    private void SetCellCheckMark(int index)
    {
        index = Mathf.Clamp(index, 0, checkMark.Length - 1);
        for (int i = 0; i < checkMark.Length; i++)
        {
            if (i == index)
                checkMark[i].gameObject.SetActive(true);
            else
                checkMark[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the theme and moves the highlight and the check mark only when the cell's lock is
    /// hidden; otherwise returns false.
    /// </summary>
    private bool OpenCell(int index)
    {
        if (isCellOpen(index))
        {
            GameController.Instance.SwitchLevelTheme(index);
            SetCellIndex(index);
            SetCellCheckMark(index);
            return true;
        }
        return false;
    }

    private bool isCellOpen(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        return locks != null && locks[index] != null && !locks[index].gameObject.activeSelf;
    }

    /// <summary>
    /// Retargets an open palette popup; a new one opens only while the tab bar flags no popup as
    /// shown.
    /// </summary>
    private void ShowPopup(int index)
    {
        if (tabs == null)
            return;

        if (PopupPaletteMenu.Instance != null)
        {
            SetPopupData(index);
            return;
        }
        if (!tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupPaletteMenu.Show();
            SetPopupData(index);
        }
    }

    /// <summary>
    /// Moves only the highlight, leaving the check mark on the active theme, then hides the tab
    /// images.
    /// </summary>
    private void SetPopupData(int index)
    {
        PopupPaletteMenu menu = PopupPaletteMenu.Instance;
        menu.TabLevelThemes = this;
        menu.Index = index;
        SetCellIndex(menu.Index);
        menu.Tabs = tabs;
        DealWithTabs();
    }

    private void ClosePopup()
    {
        if (PopupPaletteMenu.Instance != null)
            PopupPaletteMenu.Instance.OnPopupCloseClick();
    }

    /// <summary>
    /// Hides the lock and selects the theme, moving the highlight and the check mark to it.
    /// </summary>
    public void UnlockCell(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        if (locks != null && locks[index] != null)
        {
            locks[index].gameObject.SetActive(false);
            GameController.Instance.SwitchLevelTheme(index);
            SetCellIndex(index);
            SetCellCheckMark(index);
        }
    }
}
