/*
 * Level selection grid with six cell click handlers. A visible lock marks a locked level, a thick
 * border marks the highlighted cell and a check mark marks the active level. Clicking an unlocked
 * cell switches the game's level and sky and fog colors and closes any level popup. Clicking a
 * locked cell opens or retargets the level popup for that cell, and UnlockCell completes the
 * unlock. Enabling, disabling and destroying the tab show, hide and close the level previews.
 */
using UnityEngine.UI;
using UnityEngine;

public class Tab1Levels : MonoBehaviour
{
    public Tabs tabs;

    public Image[] thickBorders;
    public Image[] thinBorders;
    public Image[] locks;
    public Image[] checkMark;

    private int cellIndex;

    /// <summary>
    /// A character in the unlock string equal to PlayerData.OneChar hides that cell's lock. The
    /// string must be at least as long as the locks array, or indexing throws.
    /// </summary>
    private void Start()
    {
        int index = PlayerData.Instance.GetLevelIndex();
        string unlockLevels = PlayerData.Instance.GetUnlockLevels();
        for (int i = 0; i < locks.Length; i++)
        {
            if (unlockLevels[i].Equals(PlayerData.OneChar))
                locks[i].gameObject.SetActive(false);
        }
        SetCellIndex(index);
        SetCellCheckMark(index);
    }

    private void OnEnable()
    {
        if (LevelsPreviews.Instance != null)
            LevelsPreviews.Instance.ShowLevelsPreviews();
    }

    private void OnDisable()
    {
        if (LevelsPreviews.Instance != null)
            LevelsPreviews.Instance.HideLevelsPreviews();
    }

    private void OnDestroy()
    {
        if (LevelsPreviews.Instance != null)
            LevelsPreviews.Instance.ClosePreviews();
    }

    private void DealWithTabs()
    {
        if (tabs != null)
            tabs.HideTabsImages();
    }

    /// <summary>
    /// Each cell handler differs only in its index: an open cell is selected at once, and a locked
    /// one shows the popup.
    /// </summary>
    public void Cell1Click()
    {
        int index = 0;
        if (OpenCell(index))
        {
            ClosePopup();
            return;
        }
        ShowPopup(index);
    }

    public void Cell2Click()
    {
        int index = 1;
        if (OpenCell(index))
        {
            ClosePopup();
            return;
        }
        ShowPopup(index);
    }

    public void Cell3Click()
    {
        int index = 2;
        if (OpenCell(index))
        {
            ClosePopup();
            return;
        }
        ShowPopup(index);
    }

    public void Cell4Click()
    {
        int index = 3;
        if (OpenCell(index))
        {
            ClosePopup();
            return;
        }
        ShowPopup(index);
    }

    public void Cell5Click()
    {
        int index = 4;
        if (OpenCell(index))
        {
            ClosePopup();
            return;
        }
        ShowPopup(index);
    }

    public void Cell6Click()
    {
        int index = 5;
        if (OpenCell(index))
        {
            ClosePopup();
            return;
        }
        ShowPopup(index);
    }

    private void SetCellIndex(int index)
    {
        // Out-of-range indices clamp to the nearest cell, so 9 with six borders highlights cell 5,
        // and cellIndex keeps that clamped value. thinBorders must be at least as long as
        // thickBorders.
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
    /// Returns true after switching the level, recoloring sky and fog and moving both the highlight
    /// and the check mark; false changes nothing.
    /// </summary>
    private bool OpenCell(int index)
    {
        if (isCellOpen(index))
        {
            GameController.Instance.SwitchLevel(index);
            GameController.Instance.SetSkyFogColors();
            SetCellIndex(index);
            SetCellCheckMark(index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The lock image's active state is the only unlock record consulted here, so a cell counts as
    /// open once its lock is hidden.
    /// </summary>
    private bool isCellOpen(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        return locks != null && locks[index] != null && !locks[index].gameObject.activeSelf;
    }

    /// <summary>
    /// An already open level popup is retargeted to the new cell; a new one opens only while the
    /// tab bar reports no popup shown, so a different open popup blocks it.
    /// </summary>
    private void ShowPopup(int index)
    {
        if (tabs == null)
            return;

        if (PopupLevelMenu.Instance != null)
        {
            SetPopupData(index);
            return;
        }
        if (!tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupLevelMenu.Show();
            SetPopupData(index);
        }
    }

    /// <summary>
    /// Moves only the thick-border highlight, so the check mark stays on the active level while the
    /// popup is open.
    /// </summary>
    private void SetPopupData(int index)
    {
        PopupLevelMenu menu = PopupLevelMenu.Instance;
        menu.TabLevels = this;
        menu.Index = index;
        SetCellIndex(menu.Index);
        menu.Tabs = tabs;
        DealWithTabs();
    }

    private void ClosePopup()
    {
        if (PopupLevelMenu.Instance != null)
            PopupLevelMenu.Instance.OnPopupCloseClick();
    }

    /// <summary>
    /// Hides the lock, switches to the level and moves the highlight and check mark to it; sky and
    /// fog colors are not touched here.
    /// </summary>
    public void UnlockCell(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        if (locks != null && locks[index] != null)
        {
            locks[index].gameObject.SetActive(false);
            GameController.Instance.SwitchLevel(index);
            SetCellIndex(index);
            SetCellCheckMark(index);
        }
    }
}
