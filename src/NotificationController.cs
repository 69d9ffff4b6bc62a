/*
 * Schedules and cancels a daily-reward Android notification through a lazily created single
 * instance; one fixed id ties scheduling to cancelling.
 */
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine;

public class NotificationController
{

    public const int DailyRewardNotificationId = 1234567890;

    public static NotificationController Instance { get { return Holder.instance; } }

    private NotificationController() { }

    public bool RewardNotificationDone { get; set; }

    /// <summary>
    /// The nested class's static field is created on first use of Instance, which gives lazy,
    /// once-only construction.
    /// </summary>
    private static class Holder
    {
        public static readonly NotificationController instance = new NotificationController();
    }

    public void CancelDailyRewardNotification()
    {
        NotificationManager.Cancel(DailyRewardNotificationId);
    }

    public void DailyRewardNotification()
    {
        // Fires after 86,400 seconds, one day; the title comes from LocaliseManager, so this must
        // not run before that manager's Start has set Instance.
        NotificationManager.SendCustom(new NotificationParams
        {
            Id = DailyRewardNotificationId,
            Delay = TimeSpan.FromSeconds(60 * 60 * 24),
            Title = LocaliseManager.Instance.GetTextForKey(TextKeys.rewardNotificationText),
            Message = string.Empty,
            Ticker = "Ticker",
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = NotificationIcon.Heart,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon"
        });
    }
}
