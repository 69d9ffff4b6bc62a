/// <summary>
/// Where a rewarded ad was shown; UnityAdsPlacement.OnAdFinished picks the reward by it.
/// </summary>
public enum AdGamePlace
{
    ContinueGame, DailyReward, DoubleStars, TryLevelOrSnake, TryPalette
}
