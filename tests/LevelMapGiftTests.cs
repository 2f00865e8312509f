/*
 * Saves two won levels and relaunches so that a gift box sits on level 3's map node. The test
 * claims it for 100 gold, drags the map across worlds, then relaunches again to check that the
 * claimed gift is gone. GiftOnLevel3 is the shared probe, run before the claim and after the
 * second relaunch.
 */
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class LevelMapGiftTests
{
	static bool GiftOnLevel3()
	{
		return Engine.LiveObjects.Any(g => g.name == "GiftBox(Clone)" && g.transform.parent.name == "Level_3");
	}

	[Fact]
	public void AGiftIsClaimedOnceAndTheWorldsFollowTheDraggedMap()
	{
		GameRun.ToLevelMap();
		GameRun.SaveLevelsWon(2);
		Engine.Quit();
		GameRun.Relaunch();
		Engine.RunSeconds(8);
		Program.Tap("m_continueButton");
		Engine.RunSeconds(2);
		Assert.True(GiftOnLevel3());
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		long gold = config.GetUserBalance(CurrencyType.eGoldBars);
		GameRun.TapLevel(3);
		RYUserInterface screen = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
		Assert.Equal(UserInterfaceStates.RewardOpenLevelMapScreen, screen.UI_STATE);
		Assert.Equal("100", screen.transform.Find("m_rewardCounts_0").GetComponent<TMPro.TMP_Text>().text);
		Program.Tap("OnClickClaim");
		Engine.RunSeconds(1);
		// A second claim tap must return false, and the balance must show the 100 gold credited
		// only once.
		Assert.False(Program.Tap("OnClickClaim"));
		Assert.Equal(gold + 100, config.GetUserBalance(CurrencyType.eGoldBars));

		for (int i = 0; i < 3; i++)
			Program.Run("drag 540 1800 540 1000 540 200", System.IO.TextWriter.Null);
		Assert.Contains(Engine.LiveObjects, g => g.name == "China_Level_Map(Clone)");
		Assert.Equal(RYConfigManager.SharedInstance().getCityMessage(3), GameRun.Text("m_CityTitleText"));
		Assert.Empty(Engine.Exceptions);

		Engine.Quit();
		GameRun.Relaunch();
		Engine.RunSeconds(8);
		Assert.False(GiftOnLevel3());
	}
}
