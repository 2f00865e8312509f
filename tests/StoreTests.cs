/*
 * Opens the gold shop and taps the first pack twice. Before the store grants goldbars_pack_1, the
 * purchase fails and gold is unchanged. After the grant it succeeds, and the balance text shows
 * 300 more, formatted by n0 with group separators.
 */
using Almevia;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
	[Fact]
	public void TheGoldShopCreditsAPackOnlyWhenTheStoreSaysItIsPaid()
	{
		GameRun.ToLevelMap();
		long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
		Program.Tap("GoldButton");
		Engine.RunSeconds(2);
		Program.Tap("m_packButtons_0");
		Assert.DoesNotMatch(GameRun.RawKey, Program.Show());
		Assert.Equal("The purchase failed.", GameRun.Text("m_messageText"));
		Assert.Equal(gold, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));

		UnityPurchasing.GrantForTest("goldbars_pack_1");
		Program.Tap("m_packButtons_0");
		Assert.Equal("Thank you for your purchase!", GameRun.Text("m_messageText"));
		Assert.Equal((gold + 300).ToString("n0"), GameRun.Text("m_balanceText"));
	}
}
