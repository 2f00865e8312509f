// Stand-in for the GameAnalytics SDK: events are accepted and dropped.
using System.Collections.Generic;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName, IDictionary<string, object> customFields = null) { }
	}
}
