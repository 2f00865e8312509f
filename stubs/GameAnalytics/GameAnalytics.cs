// Stand-in for the GameAnalytics SDK: events are accepted and written, with their fields, to the engine's log
// (nothing is sent).
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName, IDictionary<string, object> customFields = null)
		{
			Debug.Log("GameAnalytics event " + eventName + " " + MiniJSON.Json.Serialize(customFields));
		}
	}
}
