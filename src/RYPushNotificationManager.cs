// The game's remote (push) notifications. It answers in place of the outside push service, which has no stand-in in
// stubs/: they are never enabled.
public class RYPushNotificationManager
{
    public static bool isNotificationsEnabled()
    {
        return false;
    }
}
