/*
 * Checks that RYUtilities.SaveToFile writes a file whose bytes lack the plain text and that
 * LoadFromFile returns the original string. Also checks that the loading tip moves from load_tip_1
 * to load_tip_2 between two launches.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SavedFilesAreEncryptedAndReadBack()
	{
		GameRun.Launch();
		string json = "{\"level\":7,\"gold\":120}";
		Assert.True(RYUtilities.SaveToFile("user_progress_test", Encoding.UTF8.GetBytes(json), Application.persistentDataPath));
		byte[] onDisk = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "user_progress_test.json"));
		// The saved name gains a .json extension on disk, and the word gold must not appear in its
		// bytes read as UTF-8.
		Assert.DoesNotContain("gold", Encoding.UTF8.GetString(onDisk));
		Assert.Equal(json, RYUtilities.LoadFromFile("user_progress_test"));
	}

	[Fact]
	public void LoadingTipsRotateAcrossLaunches()
	{
		GameRun.Launch();
		Engine.RunSeconds(1);
		Program.Tap("mPrivacyPolicyConfirmBtn");
		Engine.RunSeconds(2);
		string first = GameRun.Text("m_LoadingText");
		GameRun.Relaunch();
		Engine.RunSeconds(1);
		string second = GameRun.Text("m_LoadingText");
		Assert.Equal(RYLocalizationManager.SharedInstance().getLocalizedString("load_tip_1"), first);
		Assert.Equal(RYLocalizationManager.SharedInstance().getLocalizedString("load_tip_2"), second);
	}
}
