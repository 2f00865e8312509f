using System.Linq;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class BoosterShopTests
{
	/// <summary>The tray's button that holds the booster (the tray hands its buttons the unlocked boosters in turn).</summary>
	static string BoosterButton(InGameUIDisplay type)
	{
		return Engine.LiveObjects.Select(g => g.GetComponent<RYInGameUI>()).First(b => b != null && b.INGAME_BOOSTER_TYPE == type).name;
	}

	[Fact]
	public void ABoosterWithNoneLeftIsBoughtWithGoldAndShortOfGoldOpensTheGoldShop()
	{
		GameRun.ToLevelMap();
		// Seven levels won unlock the colour bomb (level 6) and the swapper (level 8).
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		for (int level = 1; level <= 7; level++)
			config.SaveLevelProgress(level, 1, 1000, 3, true);
		GameRun.TapLevel(1);
		long gold = config.GetUserBalance(CurrencyType.eGoldBars);

		string colorBomb = BoosterButton(InGameUIDisplay.eColorBomb);
		Program.Tap(colorBomb);
		Engine.RunSeconds(1);
		Assert.Equal(UserInterfaceStates.InGameBoosterShop, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.DoesNotMatch(GameRun.RawKey, Program.Show());
		Program.Tap("m_packButtons_0");
		Engine.RunSeconds(1);
		Assert.Equal(gold - 100, config.GetUserBalance(CurrencyType.eGoldBars));
		Assert.Contains(colorBomb + "/m_countText: 3", Program.Show());

		config.SetUserBalance(CurrencyType.eGoldBars, 50);
		Program.Tap(BoosterButton(InGameUIDisplay.eSwapper));
		Engine.RunSeconds(1);
		Program.Tap("m_packButtons_0");
		Engine.RunSeconds(1);
		Assert.Equal(UserInterfaceStates.ShopGoldbarUIScreen, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Equal(50, config.GetUserBalance(CurrencyType.eGoldBars));
		Assert.Equal(0, config.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper));
		Assert.Empty(Engine.Exceptions);
	}
}
