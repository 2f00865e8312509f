/*
 * Drives the special event from the level map through its screens and checks the resulting UI
 * state, lives, gold and progress. Each test first calls ToEventStarted, which saves the regular
 * levels won up to the event's start level and relaunches so the map's checks open the event.
 * PlayEventLevel and Unlocked act on the event screen's live cells by name, and Screen reads the
 * current UI state anew on each use. The tests share the game's singletons and the clock offset,
 * so the last test resets the offset in a finally block.
 */
using System;
using System.Linq;
using Almevia.UserInterface;
using Almevia;
using UnityEngine;
using Xunit;

public class SpecialEventTests
{
	static UserInterfaceStates Screen { get { return RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE; } }

	/// <summary>Taps the event level's cell, then Play on its team selection, and runs until its board is up.</summary>
	static void PlayEventLevel(int n)
	{
		Assert.True(Program.Tap("EventLevel_" + n));
		Engine.RunSeconds(3);
		Assert.True(Program.Tap("OnRustUpButton"));
		Engine.RunSeconds(10);
		// Event levels run as 10000 plus their number, so event level 2 shows as 10002.
		Assert.Equal(10000 + n, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
	}

	static bool Unlocked(int n)
	{
		// Single throws unless exactly one live object has this name, so this only works while the
		// event screen is up.
		return Engine.LiveObjects.Single(g => g.name == "EventLevel_" + n).GetComponent<RYSpecialEventLevelCell>().IS_UNLOCKED;
	}

	/// <summary>From a fresh profile with the levels before the event's won to the map with the event started.</summary>
	static void ToEventStarted()
	{
		GameRun.ToLevelMap();
		// Progress is saved through the level before the event's button level; the relaunch lets
		// the map's checks see that progress and start the event.
		GameRun.SaveLevelsWon(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel() - 1);
		GameRun.Relaunch();
		Engine.RunSeconds(20);
		// The map's checks offer the sign-in, then the event's info; Start takes it.
		Assert.True(Program.Tap("OnBackButtonClick"));
		Engine.RunSeconds(3);
		Assert.True(Program.Tap("OnOKButtonClick"));
		Engine.RunSeconds(3);
	}

	[Fact]
	public void EventOpensAtItsLevelSpendsItsEnergyAndItsLevelsAndStagesOpenInTurn()
	{
		ToEventStarted();
		Assert.True(Program.Tap("mSpecialEventButton"));
		Engine.RunSeconds(9);
		Assert.Equal(UserInterfaceStates.TeamSelectionWithGoal, Screen);
		Assert.True(Program.Tap("OnRustUpButton"));
		Engine.RunSeconds(10);
		// Losing this first attempt spends one event life, so after the two back taps the life
		// count reads 4, not the full 5 that a refill restores.
		GameRun.PlayOutOfMoves();
		Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(3);
		Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(5);
		Assert.Equal(UserInterfaceStates.SpecialEventScreen, Screen);
		Assert.Equal("4", GameRun.Text("m_lifeCount"));

		PlayEventLevel(1);
		GameRun.PlayToWin();
		Assert.Equal(UserInterfaceStates.SpecialEventScreen, Screen);
		Assert.True(Unlocked(2));
		PlayEventLevel(2);
		GameRun.PlayToWin(IngredientsType.eMeat, IngredientsType.eVeggies);
		// One progress entry is kept for each won event level, so two wins give a count of 2.
		Assert.Equal(2, RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Count);

		// The finished stage's reward opens on the event's screen; claimed, it is credited and the next stage's indicator
		// opens; once that is closed, the event's first level is the next stage's first, on the same visit.
		Assert.Equal(UserInterfaceStates.RewardOpenLevelMapScreen, Screen);
		long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
		Assert.True(Program.Tap("OnClickClaim"));
		Engine.RunSeconds(3);
		// The finished stage's reward credits 50 gold bars.
		Assert.Equal(gold + 50, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
		Assert.Equal(UserInterfaceStates.NextStageIndicatorDialog, Screen);
		Assert.True(Program.Tap("OnCloseButtonClick"));
		Engine.RunSeconds(3);
		Assert.Equal(1, RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX);
		Assert.True(Unlocked(1));
		Assert.True(Program.Tap("EventLevel_1"));
		Engine.RunSeconds(3);
		Assert.True(Program.Tap("OnRustUpButton"));
		Engine.RunSeconds(10);
		// The next stage's first cell is the third event level overall: 10000 + 3.
		Assert.Equal(10003, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WithAnEventLifeSpentTheEventsLivesButtonOpensItsLivesScreenWhichRefillsThemForGold()
	{
		ToEventStarted();
		Assert.True(Program.Tap("mSpecialEventButton"));
		Engine.RunSeconds(9);
		Assert.True(Program.Tap("OnBackButtonClick"));
		Engine.RunSeconds(3);
		// Raising the energy-spent event directly takes one life without playing a level.
		GameEventManager.Instance.OnSpecialEventReduceEnergySuccess();
		Assert.True(Program.Tap("OnClickHealthButton"));
		Engine.RunSeconds(2);
		Assert.Equal(UserInterfaceStates.SpecialEventGetMoreLivesPopUp, Screen);
		Transform lives = RYUserInterfaceManager.SharedInstance().CURRENT_UI.transform;
		Assert.Equal("4", lives.Find("m_livesText").GetComponent<TMPro.TMP_Text>().text);
		// With one life spent, the refill timer reads 29 and some seconds.
		Assert.Matches(@"^29:\d\d$", lives.Find("m_timerText").GetComponent<TMPro.TMP_Text>().text);

		long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
		Assert.True(Program.Tap("OnClickRefillButton"));
		Engine.RunSeconds(2);
		Assert.True(RYSpecialEventEnergyController.SharedInstance().IS_ENERGY_FULL);
		Assert.Equal(gold - RYConfigManager.SharedInstance().NoMoreLivesCost(), RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
		Assert.Equal(UserInterfaceStates.SpecialEventScreen, Screen);
		Assert.Equal("5", GameRun.Text("m_lifeCount"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnEventWhoseTimeIsOverEndsWithItsThanksWhenTheMapOpens()
	{
		// The clock offset is static, so the finally block puts it back for the tests that run
		// after this one.
		try
		{
			ToEventStarted();
			Engine.Quit();
			// The shipped event lasts a week.
			GameServer.ClockOffset = TimeSpan.FromDays(8);
			GameRun.Relaunch();
			Engine.RunSeconds(25);
			Assert.Equal("The event is over. Thanks for playing!", GameRun.Text("mInfoDesc"));
			Assert.False(PlayerPrefs.HasKey("specialEventInfoShownOnce"));
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			GameServer.ClockOffset = TimeSpan.Zero;
		}
	}
}
