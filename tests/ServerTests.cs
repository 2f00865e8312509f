/*
 * Reaches the level map, then checks that the current_time_new preference holds a tick count
 * within two minutes of the UTC clock. It also checks that the announcements panel shows the
 * localized no_announcements text.
 */
using System;
using UnityEngine;
using Xunit;

public class ServerTests
{
	[Fact]
	public void LevelMapTakesTheServerTimeAndTheNewsFromTheServerStandIn()
	{
		GameRun.ToLevelMap();
		DateTime serverTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new", "0")));
		Assert.InRange(serverTime, DateTime.UtcNow.AddMinutes(-2), DateTime.UtcNow.AddMinutes(2));
		Assert.True(Program.Tap("onClickAnnouncementButton"));
		Engine.RunSeconds(3);
		Assert.Equal(RYLocalizationManager.SharedInstance().getLocalizedString("no_announcements"), GameRun.Text("mAnnouncementNoticeText"));
		Assert.Empty(Engine.Exceptions);
	}
}
