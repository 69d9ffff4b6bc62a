/*
 * Upgrade slider seeded from PlayerData.GetDuration; a click opens PopupGainDurationMenu titled
 * with the strength text and the next step's percentage, and links it to this slider and the tab
 * bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderStrength : SliderSquareButtons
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
    /// Seeds the squares once per activation; OnDisable clears the flag so re-enabling picks up a
    /// changed stored value.
    /// </summary>
    private void Init()
    {
        if (init)
            return;

        init = true;
        InitialValue = PlayerData.Instance.GetDuration();
        base.Start();
    }

    public override void SliderClick()
    {
        if (tabs != null && tabs.PopupShown)
            tabs.CloseSnakeImprovementsPopups(SliderPopupsId.PopupGainDurationMenu);

        if (tabs != null && !tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupGainDurationMenu.Show();
            PopupGainDurationMenu menu = PopupGainDurationMenu.Instance;
            menu.title.text = LocaliseManager.Instance.GetTextForKey("$strength");
            menu.value.text = GetNextTensTxtValue();
            menu.Tabs = tabs;
            menu.Slider = this;
            tabs.HideTabsImages();
        }
    }
}
