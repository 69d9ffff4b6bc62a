using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Blocker theme picker with seven cells, one per flag of the saved unlock string. Cell i uses
/// index i in all four image arrays.
/// </summary>
public class Tab3Levels : MonoBehaviour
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

    private void Init()
    {
        if (init)
            return;

        init = true;
        int themeIndex = PlayerData.Instance.GetBlockerThemeIndex();
        string sl = PlayerData.Instance.GetUnlockBlockerThemes();
        for (int i = 0; i < locks.Length; i++)
        {
            // Character i of the saved string is '1' when theme i is unlocked.
            locks[i].gameObject.SetActive(!sl[i].Equals('1'));
        }
        SetCellIndex(themeIndex);
        SetCellCheckMark(themeIndex);
    }

    private void DealWithTabs()
    {
        if (tabs != null)
            tabs.HideTabsImages();
    }

    public void Cell1Click()
    {
        int index = 0;
        CellClick(index);
    }

    public void Cell2Click()
    {
        int index = 1;
        CellClick(index);
    }

    public void Cell3Click()
    {
        int index = 2;
        CellClick(index);
    }

    public void Cell4Click()
    {
        int index = 3;
        CellClick(index);
    }

    public void Cell5Click()
    {
        int index = 4;
        CellClick(index);
    }

    public void Cell6Click()
    {
        int index = 5;
        CellClick(index);
    }

    public void Cell7Click()
    {
        int index = 6;
        CellClick(index);
    }

    /// <summary>
    /// An open cell selects the theme and dismisses any popup. A locked cell opens or refills the
    /// purchase popup.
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

    private bool OpenCell(int index)
    {
        if (isCellOpen(index))
        {
            GameController.Instance.SwitchBlockerTheme(index);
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

    private void ShowPopup(int index)
    {
        if (tabs == null)
            return;

        if (PopupBlockerPaletteMenu.Instance != null)
        {
            SetPopupData(index);
            return;
        }
        if (!tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupBlockerPaletteMenu.Show();
            SetPopupData(index);
        }
    }

    private void SetPopupData(int index)
    {
        PopupBlockerPaletteMenu menu = PopupBlockerPaletteMenu.Instance;
        menu.TabBlockerThemes = this;
        menu.Index = index;
        // The border moves to the locked theme while the check mark stays on the selected one.
        SetCellIndex(menu.Index);
        menu.Tabs = tabs;
        DealWithTabs();
    }

    private void ClosePopup()
    {
        if (PopupBlockerPaletteMenu.Instance != null)
            PopupBlockerPaletteMenu.Instance.OnPopupCloseClick();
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
            GameController.Instance.SwitchBlockerTheme(index);
            SetCellIndex(index);
            SetCellCheckMark(index);
        }
    }
}
