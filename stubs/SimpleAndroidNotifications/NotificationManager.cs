// Stand-in for the Simple Android Notifications asset (Assets.SimpleAndroidNotifications): a
// device that keeps the pending notifications by id and prints them; nothing is ever shown.
using System;
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>
        /// Pending notifications by id.
        /// </summary>
        public static readonly Dictionary<int, NotificationParams> Pending = new Dictionary<int, NotificationParams>();

        /// <summary>
        /// Adds the notification, or replaces the pending one with the same id.
        /// </summary>
        public static void SendCustom(NotificationParams notificationParams)
        {
            Pending[notificationParams.Id] = notificationParams;
            Console.WriteLine("[Notifications] scheduled " + notificationParams.Id + " in " + notificationParams.Delay
                + ": \"" + notificationParams.Title + "\"");
        }

        public static void Cancel(int id)
        {
            bool removed = Pending.Remove(id);
            Console.WriteLine("[Notifications] cancel " + id + (removed ? "" : " (none pending)"));
        }
    }
}
