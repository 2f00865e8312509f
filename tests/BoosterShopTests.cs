using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class BoosterShopTests
{
	[Fact]
	public void ABoosterWithNoneLeftIsBoughtWithGoldAndShortOfGoldOpensTheGoldShop()
	{
		GameRun.ToLevelMap();
		// Seven levels won unlock the colour bomb (level 6) and the swapper (level 8).
		GameRun.SaveLevelsWon(7);
		GameRun.TapLevel(1);
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		long gold = config.GetUserBalance(CurrencyType.eGoldBars);

		// The tray's buttons take the unlocked boosters in turn: the colour bomb, then the swapper.
		Program.Tap("InGameBooster_0");
		Engine.RunSeconds(1);
		Assert.Equal(UserInterfaceStates.InGameBoosterShop, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.DoesNotMatch(GameRun.RawKey, Program.Show());
		Program.Tap("m_packButtons_0");
		Engine.RunSeconds(1);
		Assert.Equal(gold - 100, config.GetUserBalance(CurrencyType.eGoldBars));
		Assert.Contains("InGameBooster_0/m_countText: 3", Program.Show());

		config.SetUserBalance(CurrencyType.eGoldBars, 50);
		Program.Tap("InGameBooster_1");
		Engine.RunSeconds(1);
		Program.Tap("m_packButtons_0");
		Engine.RunSeconds(1);
		Assert.Equal(UserInterfaceStates.ShopGoldbarUIScreen, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Equal(50, config.GetUserBalance(CurrencyType.eGoldBars));
		Assert.Equal(0, config.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper));
		Assert.Empty(Engine.Exceptions);
	}
}
