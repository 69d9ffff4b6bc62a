/*
 * Snake selection grid with six cell click handlers. Lock images mark locked snakes, a thick
 * border marks the highlighted cell and a check mark marks the active snake. Clicking an unlocked
 * cell switches the game's snake and closes any snake popup. Clicking a locked cell opens or
 * retargets the snake popup and previews that snake, and UnlockCell completes the unlock. Snake
 * previews are created and shown on enable, hidden on disable and closed on destroy.
 */
using UnityEngine.UI;
using UnityEngine;

public class Tab1Snakes : MonoBehaviour
{
    public Tabs tabs;

    public Image[] thickBorders;
    public Image[] thinBorders;
    public Image[] locks;
    public Image[] checkMark;

    private int cellIndex;

    /// <summary>
    /// Hides the lock of each snake whose character in the unlock string equals PlayerData.OneChar;
    /// the string must be at least as long as the locks array.
    /// </summary>
    private void Start()
    {
        int index = PlayerData.Instance.GetSnakeIndex();
        string unlockSnakes = PlayerData.Instance.GetUnlockSnakes();
        for (int i = 0; i < locks.Length; i++)
        {
            if (unlockSnakes[i].Equals(PlayerData.OneChar))
                locks[i].gameObject.SetActive(false);
        }
        SetCellIndex(index);
        SetCellCheckMark(index);
    }

    /// <summary>
    /// Each enable rebuilds and shows the previews, focuses the main preview on the stored snake
    /// and re-highlights its cell. This undoes a highlight that a popup moved to a locked cell.
    /// </summary>
    private void OnEnable()
    {
        int index = PlayerData.Instance.GetSnakeIndex();

        if (SnakesPreviews.Instance != null)
        {
            SnakesPreviews.Instance.CreateSnakesPreviews();
            SnakesPreviews.Instance.ShowSnakesPreviews();
            SnakesPreviews.Instance.ShowMainPreview(index);
        }

        SetCellIndex(index);
    }

    private void OnDisable()
    {
        if (SnakesPreviews.Instance != null)
            SnakesPreviews.Instance.HideSnakesPreviews();
    }

    private void OnDestroy()
    {
        if (SnakesPreviews.Instance != null)
            SnakesPreviews.Instance.ClosePreviews();
    }

    private void DealWithTabs()
    {
        if (tabs != null)
            tabs.HideTabsImages();
    }

    /// <summary>
    /// Selects an open cell directly, otherwise shows the popup; the other handlers repeat this
    /// with their own index.
    /// </summary>
    public void Cell1Click()
    {
        int index = 0;
        if(OpenCell(index))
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

    /// <summary>
    /// Clamps to the border range, e.g. index 7 with six borders highlights cell 5; thinBorders
    /// must be at least as long as thickBorders.
    /// </summary>
    private void SetCellIndex(int index)
    {
        index = Mathf.Clamp(index, 0, thickBorders.Length - 1);
        cellIndex = index;
        for(int i = 0; i < thickBorders.Length; i++)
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
    /// On an open cell this switches the snake and moves both the highlight and the check mark,
    /// returning true; a locked cell returns false with no change.
    /// </summary>
    private bool OpenCell(int index)
    {
        if (isCellOpen(index))
        {
            GameController.Instance.SwitchSnake(index);
            SetCellIndex(index);
            SetCellCheckMark(index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A hidden lock image is what marks a cell as open; Start and UnlockCell hide it.
    /// </summary>
    private bool isCellOpen(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        return locks != null && locks[index] != null && !locks[index].gameObject.activeSelf;
    }

    /// <summary>
    /// An open snake popup is simply retargeted; otherwise one opens only when the tab bar shows no
    /// popup.
    /// </summary>
    private void ShowPopup(int index)
    {
        if (tabs == null)
            return;

        if (PopupSnakeMenu.Instance != null)
        {
            SetPopupData(index);
            return;
        }
        if (!tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupSnakeMenu.Show();
            SetPopupData(index);
        }
    }

    /// <summary>
    /// Highlights the clicked cell but keeps the check mark on the active snake, and puts the
    /// clicked snake in the main preview before the tab images are hidden.
    /// </summary>
    private void SetPopupData(int index)
    {
        PopupSnakeMenu menu = PopupSnakeMenu.Instance;
        menu.TabSnakes = this;
        menu.Index = index;
        SetCellIndex(menu.Index);
        menu.Tabs = tabs;

        if (SnakesPreviews.Instance != null)
            SnakesPreviews.Instance.ShowMainPreview(index, false);

        DealWithTabs();
    }

    private void ClosePopup()
    {
        if (PopupSnakeMenu.Instance != null)
            PopupSnakeMenu.Instance.OnPopupCloseClick();
    }

    /// <summary>
    /// Hides the lock, switches to the snake and moves the highlight and the check mark to it.
    /// </summary>
    public void UnlockCell(int index)
    {
        index = Mathf.Clamp(index, 0, locks.Length - 1);

        if(locks != null && locks[index] != null)
        {
            locks[index].gameObject.SetActive(false);
            GameController.Instance.SwitchSnake(index);
            SetCellIndex(index);
            SetCellCheckMark(index);
        }
    }
}
