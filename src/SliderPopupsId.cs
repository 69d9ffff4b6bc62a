/// <summary>
/// The four snake improvement popups; Tabs.CloseSnakeImprovementsPopups spares the one given.
/// </summary>
public enum SliderPopupsId
{
    PopupGainDurationMenu, PopupImpactForceMenu, PopupManeuverabilityMenu, PopupBoostDurationMenu
}
