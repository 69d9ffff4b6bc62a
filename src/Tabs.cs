using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Header of the shop tabs. While a popup is over the tabs, PopupShown is set and the tab images
/// are hidden.
/// </summary>
public class Tabs : MonoBehaviour
{
    public Image[] tabsImages = new Image[0];

    public bool PopupShown { get; set; }

    public void HideTabsImages()
    {
        SetTabsImages(false);
    }

    public void ShowTabsImages()
    {
        SetTabsImages(true);
    }

    private void SetTabsImages(bool active)
    {
        for (int i = 0; i < tabsImages.Length; i++)
        {
            if (tabsImages[i] != null)
                tabsImages[i].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Closes whichever snake improvement popup is open, except the one given. Its close click shows
    /// the tab images again and clears PopupShown.
    /// </summary>
    public void CloseSnakeImprovementsPopups(SliderPopupsId except)
    {
        if (except != SliderPopupsId.PopupGainDurationMenu && PopupGainDurationMenu.Instance != null)
            PopupGainDurationMenu.Instance.OnPopupCloseClick();

        if (except != SliderPopupsId.PopupImpactForceMenu && PopupImpactForceMenu.Instance != null)
            PopupImpactForceMenu.Instance.OnPopupCloseClick();

        if (except != SliderPopupsId.PopupManeuverabilityMenu && PopupManeuverabilityMenu.Instance != null)
            PopupManeuverabilityMenu.Instance.OnPopupCloseClick();

        if (except != SliderPopupsId.PopupBoostDurationMenu && PopupBoostDurationMenu.Instance != null)
            PopupBoostDurationMenu.Instance.OnPopupCloseClick();
    }
}
