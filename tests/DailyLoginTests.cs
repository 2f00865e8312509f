/*
 * Moves the server clock forward by whole days and relaunches to check that the daily login screen
 * opens once per day and pays gold. Later relaunches on the same day must go straight to the level
 * map.
 */
using System;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class DailyLoginTests
{
	static UserInterfaceStates Screen { get { return RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE; } }
	static long Gold { get { return RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars); } }

	/// <summary>Relaunches with the server's clock day days on, until the level map's checks open the daily login (or 25 s).</summary>
	static void RelaunchOnDay(int day)
	{
		GameServer.ClockOffset = TimeSpan.FromDays(day);
		GameRun.Relaunch();
		// 250 steps of 0.1 s cap the wait at 25 s, and the whole wait runs when the screen never
		// opens.
		for (int i = 0; i < 250 && Screen != UserInterfaceStates.DailyLoginScreen; i++)
			Engine.RunSeconds(0.1f);
	}

	[Fact]
	public void DailyLoginOpensOncePerDayFromTheDayAfterInstall()
	{
		// ClockOffset is static, so the finally resets it even when an assertion fails.
		try
		{
			GameRun.ToLevelMap();
			Assert.Equal(UserInterfaceStates.LevelMap, Screen);
			RelaunchOnDay(1);
			Assert.Equal(UserInterfaceStates.DailyLoginScreen, Screen);
			long gold = Gold;
			Engine.RunSeconds(6);
			Assert.True(Program.Tap("mOnClikIntroContinuePanel"));
			Engine.RunSeconds(4);
			Assert.True(Program.Tap("mOnClickAnywherePanel"));
			// The second tap finds no tappable panel once the first has closed it.
			Assert.False(Program.Tap("mOnClickAnywherePanel"));
			Engine.RunSeconds(15);
			Assert.Equal(gold + 10, Gold);
			Assert.Equal(UserInterfaceStates.LevelMap, Screen);
			RelaunchOnDay(1);
			Assert.Equal(UserInterfaceStates.LevelMap, Screen);
			RelaunchOnDay(2);
			Assert.Equal(UserInterfaceStates.DailyLoginScreen, Screen);
			Engine.RunSeconds(5);
			Assert.True(Program.Tap("mOnClickAnywherePanel"));
			Engine.RunSeconds(10);
			// Day 2's reward adds 15 on top of day 1's 10.
			Assert.Equal(gold + 25, Gold);
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			GameServer.ClockOffset = TimeSpan.Zero;
		}
	}
}
