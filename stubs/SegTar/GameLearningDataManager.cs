// Stand-in for the SegTar analytics SDK's play-style tracker: activity reports are accepted and written to the
// engine's log.
using UnityEngine;

namespace SegTar
{
	public class GameLearningDataManager : STEAutoSingletonManager<GameLearningDataManager>
	{
		public void TrackGameActivity(eGameActivityType activityType, uint weightage) { Debug.Log("SegTar game activity " + activityType + " " + weightage); }
		public void TrackCurrencyActivity(uint currencyType, eGameCurrencyActivityType activityType, uint amount) { Debug.Log("SegTar currency activity " + currencyType + " " + activityType + " " + amount); }
		public void TrackIAPActivity() { Debug.Log("SegTar IAP activity"); }
	}
}
