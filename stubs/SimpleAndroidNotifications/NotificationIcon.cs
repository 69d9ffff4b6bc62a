// Stand-in for the Simple Android Notifications asset (Assets.SimpleAndroidNotifications): the
// small icons of the notification bar that the game uses.
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Heart
    }
}
