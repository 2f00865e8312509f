/*
 * Wins level 1 while a watcher component records the achievement banner's title. It then claims
 * achievements on the achievement screen and checks the gold they paid. Finally it saves ten won
 * levels, restarts on the same profile and checks that the chef journal opens on its first day.
 * Every tap is followed by a RunSeconds wait so that the next screen is up before it is read.
 */
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class AchievementJournalTests
{
	/// <summary>Keeps the title of the achievement banner while one is up.</summary>
	class BannerWatch : MonoBehaviour
	{
		public static string Title;

		void Update()
		{
			// Runs every frame, so Title keeps the text of the last banner panel seen even after
			// the banner has gone. If several panels are live, the last one found wins.
			foreach (RYAchievementPanel panel in Engine.LiveObjects.Select(g => g.GetComponent<RYAchievementPanel>()).Where(p => p != null))
				Title = panel.transform.Find("m_TitleText").GetComponent<TMPro.TMP_Text>().text;
		}
	}

	/// <summary>
	/// The claim button's name carries the cell's sibling index, so the tap reaches the button of
	/// that cell only. Asserting the tap makes the test fail when no such button is live.
	/// </summary>
	static void Claim(RYAchievementCell cell)
	{
		Assert.True(Program.Tap("OnClickClaim_" + cell.transform.GetSiblingIndex()));
		Engine.RunSeconds(1);
	}

	[Fact]
	public void AWonLevelsAchievementIsClaimedOnceAndTheJournalOpensOnItsFirstDay()
	{
		GameRun.OpenLevel(1);
		new GameObject("BannerWatch", typeof(BannerWatch));
		// Title is static and outlives earlier tests in the same process, so it is cleared before
		// the watched play starts.
		BannerWatch.Title = null;
		GameRun.PlayToWin();
		Assert.Equal("Badge collector", BannerWatch.Title);

		Program.Tap("AchivementButton");
		Engine.RunSeconds(1);
		RYUserInterface screen = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
		Assert.Equal(UserInterfaceStates.AchievementUIScreen, screen.UI_STATE);
		RYAchievementCell[] cells = screen.GetComponentsInChildren<RYAchievementCell>();
		RYAchievementCell badges = cells.Single(c => c.ACHIEVEMENT_ID == AchievementId.eEarn_Badges_x);
		Assert.True(badges.IsReadyForClaim());
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		long gold = config.GetUserBalance(CurrencyType.eGoldBars);
		Claim(badges);
		// The same cell is claimed a second time. The +20 check below counts on that repeat adding
		// no gold beyond the total.
		Claim(badges);
		Claim(cells.Single(c => c.ACHIEVEMENT_ID == AchievementId.eComplete_Dishes_x));
		Assert.Equal(gold + 20, config.GetUserBalance(CurrencyType.eGoldBars));
		Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(1);

		// Saved on the live profile before Quit, so the relaunch reads ten won levels.
		GameRun.SaveLevelsWon(10);
		Engine.Quit();
		GameRun.Relaunch();
		Engine.RunSeconds(10);
		// Past level 5 the map asks for a Facebook login first.
		Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(3);
		Program.Tap("m_JournalButton");
		Engine.RunSeconds(3);
		Assert.Equal(UserInterfaceStates.ChefJournal, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Equal("Day 1", GameRun.Text("m_DayText"));
		Assert.Equal("Start your fantastic kitchen", GameRun.Text("Desc"));
		Assert.Empty(Engine.Exceptions);
	}
}
