/*
 * Wins level 1 while engine logs are redirected from standard error into a string, then counts the
 * matching level-complete lines. A second test opens the inbox and reads its no_messages text.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void AWonLevelSendsItsLevelCompleteEventOnce()
	{
		GameRun.OpenLevel(1);
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		Engine.LogToConsole = true;
		try
		{
			GameRun.PlayToWin();
		}
		finally
		{
			// The restore runs even if the win throws, so later output does not land in this
			// test's log.
			Engine.LogToConsole = false;
			Console.SetError(error);
		}
		Assert.True(RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN);
		Assert.Single(Regex.Matches(log.ToString(), "deltaDNA:LevelCompleteEvent \\{\"value0\":\"Level_001\""));
	}

	[Fact]
	public void TheInboxSaysNoMessagesWhenNoGiftsCome()
	{
		GameRun.ToLevelMap();
		Assert.True(Program.Tap("FBMsgButton"));
		Engine.RunSeconds(2);
		Assert.Contains("m_noMessageText: " + RYLocalizationManager.SharedInstance().getLocalizedString("no_messages"), Program.Show());
		Assert.Empty(Engine.Exceptions);
	}
}
