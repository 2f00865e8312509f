/*
 * Buys the first chef upgrade with stars, checks the chef's info, and checks that an upgrade the
 * player cannot afford opens the star shop instead. A restart on the same profile must keep the
 * upgrade. OpenChef taps through the map's chef screen to one chef ring.
 */
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class ChefUpgradeTests
{
	static void OpenChef(string ring)
	{
		Program.Tap("OnClickChefUpgradeUIButton");
		Engine.RunSeconds(3);
		Program.Tap(ring);
		Engine.RunSeconds(5);
	}

	[Fact]
	public void AnUpgradeWithEnoughStarsRaisesTheChefAndKeepsItAfterARestart()
	{
		GameRun.ToLevelMap();
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		// Level 5 reached opens the first upgrade, which costs 200 stars.
		GameRun.SaveLevelsWon(4);
		// 250 stars pay the 200-star upgrade and leave the 50 checked below.
		config.SetUserBalance(CurrencyType.eStars, 250);
		OpenChef("Ring_0");
		Assert.Equal("1", GameRun.Text("mPowerText"));
		Program.Tap("mUpgradeButton");
		Engine.RunSeconds(15);
		Assert.Equal(50, config.GetUserBalance(CurrencyType.eStars));
		Assert.Equal("2", GameRun.Text("mPowerText"));

		// Leo's info shows its name and description.
		Program.Tap("InfoButton");
		Engine.RunSeconds(5);
		Assert.Equal("Leo", GameRun.Text("mChefNameText"));
		Assert.Equal(RYLocalizationManager.SharedInstance().getLocalizedString("chef_desc_leo"), GameRun.Text("mChefDescText"));

		// Bob's upgrade costs 200: with 50 stars it opens the star shop and changes nothing.
		Program.Tap("m_backButton");
		Engine.RunSeconds(3);
		Program.Tap("Ring_1");
		Engine.RunSeconds(5);
		Program.Tap("mUpgradeButton");
		Engine.RunSeconds(3);
		Assert.Equal(UserInterfaceStates.ShopStarUIScreen, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Equal(50, config.GetUserBalance(CurrencyType.eStars));
		// Bob's level stays 0, so the failed upgrade changed nothing in the saved config.
		Assert.Equal(0, config.GetChefUpgradeLevel(ChefType.eBob));
		Assert.Empty(Engine.Exceptions);

		// Quit and Relaunch reuse the profile, so the power and level read next come from what was
		// saved.
		Engine.Quit();
		GameRun.Relaunch();
		Engine.RunSeconds(15);
		OpenChef("Ring_0");
		Assert.Equal("2", GameRun.Text("mPowerText"));
		Assert.Equal(1, RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(ChefType.eLeo));
	}
}
