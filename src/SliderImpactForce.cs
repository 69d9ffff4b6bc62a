/*
 * Upgrade slider seeded from the player's stored impact force; a click closes any other open
 * upgrade popup, then opens the impact-force popup with the next step's percentage and links it to
 * this slider and the tab bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderImpactForce : SliderSquareButtons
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

    private void Init()
    {
        if (init)
            return;

        init = true;
        InitialValue = PlayerData.Instance.GetImpactForce();
        base.Start();
    }

    public override void SliderClick()
    {//слайдер делает скажем так подготовку к к убиранию попапа или открытию нового
        // The second check opens this popup only if the flag is clear after the close call; with
        // no tab bar assigned nothing happens.
        if (tabs != null && tabs.PopupShown)
            tabs.CloseSnakeImprovementsPopups(SliderPopupsId.PopupImpactForceMenu);

        if (tabs != null && !tabs.PopupShown)
        {
            tabs.PopupShown = true;
            PopupImpactForceMenu.Show();
            PopupImpactForceMenu menu = PopupImpactForceMenu.Instance;
            menu.title.text = LocaliseManager.Instance.GetTextForKey("$impact_force");
            menu.value.text = GetNextTensTxtValue();
            menu.Tabs = tabs;
            menu.Slider = this;
            tabs.HideTabsImages();
        }
    }
}
