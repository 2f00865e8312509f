/*
 * Taps the first subscription offer, the scroll bar twice and the agree button with no grant from
 * the store. It then expects the failed-purchase message, no active subscription and no stored
 * subscription info.
 */
using UnityEngine;
using Xunit;

public class SubscriptionTests
{
	[Fact]
	public void AnUnpaidSubscriptionLeavesNothingActive()
	{
		GameRun.ToLevelMap();
		Program.Tap("m_subscriptionButton");
		Engine.RunSeconds(2);
		Program.Tap("m_subscribeButtons_0");
		Engine.RunSeconds(2);
		Program.Tap("m_scroolbar");
		Program.Tap("m_scroolbar");
		Program.Tap("m_agreeButton");
		Engine.RunSeconds(2);
		Assert.DoesNotMatch(GameRun.RawKey, Program.Show());
		Assert.Equal("The purchase failed.", GameRun.Text("m_messageText"));
		Assert.False(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE);
		Assert.Null(RYUserConfigManager.SharedInstance().GetSubscriptionInfo());
	}
}
