/*
 * Upgrade slider seeded from the player's stored boost value; a click opens the boost-duration
 * popup showing the next step's percentage and links that popup back to this slider and the tab
 * bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderGainDuration : SliderSquareButtons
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
    /// The init flag makes Start and OnEnable on the same activation seed the squares once;
    /// OnDisable clears it, so re-enabling rereads the stored value.
    /// </summary>
    private void Init()
    {
        if (init)
            return;

        init = true;
        InitialValue = PlayerData.Instance.GetBoost();
        base.Start();        
    }

    public override void SliderClick()
    {
        if (tabs != null && tabs.PopupShown)
            tabs.CloseSnakeImprovementsPopups(SliderPopupsId.PopupBoostDurationMenu);

        if (tabs != null && !tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupBoostDurationMenu.Show();
            PopupBoostDurationMenu menu = PopupBoostDurationMenu.Instance;
            menu.title.text = LocaliseManager.Instance.GetTextForKey("$duration_of_strengthening");
            menu.value.text = GetNextTensTxtValue();
            menu.Tabs = tabs;
            menu.Slider = this;
            tabs.HideTabsImages();
        }
    }
}
