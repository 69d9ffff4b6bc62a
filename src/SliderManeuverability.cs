/*
 * Upgrade slider seeded from the player's stored maneuverability; a click opens the
 * maneuverability popup with the next step's percentage, links it to this slider and the tab bar,
 * and hides the tab images.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderManeuverability : SliderSquareButtons
{
    private bool init = false;

    protected override void Start()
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
    /// Guarded so Start and OnEnable seed the squares once per activation; OnDisable resets the
    /// flag, so the next enable rereads PlayerData.
    /// </summary>
    private void Init()
    {
        if (init)
            return;

        init = true;
        InitialValue = PlayerData.Instance.GetManeuverability();
        base.Start();
    }

    public override void SliderClick()
    {
        if (tabs != null && tabs.PopupShown)
            tabs.CloseSnakeImprovementsPopups(SliderPopupsId.PopupManeuverabilityMenu);

        if (tabs != null && !tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupManeuverabilityMenu.Show();
            PopupManeuverabilityMenu menu = PopupManeuverabilityMenu.Instance;
            menu.title.text = LocaliseManager.Instance.GetTextForKey("$maneuverability");
            menu.value.text = GetNextTensTxtValue();
            menu.Tabs = tabs;
            menu.Slider = this;
            tabs.HideTabsImages();
        }
    }
}
