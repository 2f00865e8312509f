// Stand-in for the Android local-notification plug-in: scheduled and cancelled notifications are recorded and can be
// listed; nothing is shown, and the game is never launched by a notification.
using System;
using System.Collections.Generic;

public class NNAndroidLocalNotificationPlugin
{
	public enum NotificationType { DefaultStyleNotification, BigTextStyleNotification, BigPictureStyleNotification, CustomImageStyleNotification }

	public class ScheduledNotification
	{
		public int id;
		public string title, message, ticker, smallIcon, largeIcon, bgImage;
		public NotificationType type;
		public DateTime fireTime;
	}

	static NNAndroidLocalNotificationPlugin sInstance;

	public static NNAndroidLocalNotificationPlugin SharedInstance()
	{
		if (sInstance == null) sInstance = new NNAndroidLocalNotificationPlugin();
		return sInstance;
	}

	public event Action<int> OnGameLaunchedByNotification;

	readonly Dictionary<int, ScheduledNotification> mScheduled = new Dictionary<int, ScheduledNotification>();
	public readonly List<int> CancelledIds = new List<int>();

	// The notifications still scheduled, soonest first.
	public List<ScheduledNotification> ScheduledNotifications
	{
		get { var list = new List<ScheduledNotification>(mScheduled.Values); list.Sort((a, b) => a.fireTime.CompareTo(b.fireTime)); return list; }
	}

	public void ScheduleNotification(string smallIcon, string title, string message, string ticker, int id, NotificationType type,
		long delayMs, string largeIcon, string bgImage, string sound, string vibrate, int badge)
	{
		mScheduled[id] = new ScheduledNotification { id = id, title = title, message = message, ticker = ticker, smallIcon = smallIcon,
			largeIcon = largeIcon, bgImage = bgImage, type = type, fireTime = DateTime.UtcNow.AddMilliseconds(delayMs) };
	}

	public void CancelScheduledNotification(int id)
	{
		if (mScheduled.Remove(id)) CancelledIds.Add(id);
	}

	// Nothing is ever shown, so there is nothing to take down.
	public void CancelShownNotification(int id) { }

	public void CancelAllShownNotification() { }
}
