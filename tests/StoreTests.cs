using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
	[Fact]
	public void SavedSubscriptionCountsOnlyWhenTheStoreOwnsIt()
	{
		GameRun.Launch();
		string product = "test.subscription." + Guid.NewGuid().ToString("N");
		RYUserConfigManager.SharedInstance().SaveSubscriptionInfo(new Dictionary<string, object>
		{
			{ "product_id", product },
			{ "expiry", DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeSeconds() },
		});
		RYSubscriptionManager.SharedInstance().InitializeSubscriptionAfterSync();
		Assert.False(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE);

		UnityPurchasing.GrantForTest(product);
		RYSubscriptionManager.SharedInstance().InitializeSubscriptionAfterSync();
		Assert.True(RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE);
	}
}
