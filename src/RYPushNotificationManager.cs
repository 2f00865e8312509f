// The game's remote (push) notifications. This device has no push service, so they are never enabled.
public class RYPushNotificationManager
{
    public static bool isNotificationsEnabled()
    {
        return false;
    }
}
