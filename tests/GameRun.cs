using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game the way the start program does, each time from a fresh profile.</summary>
public static class GameRun
{
	public static void Launch()
	{
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.DataPath);
		Program.Start();
	}

	/// <summary>Starts the program again on the same profile.</summary>
	public static void Relaunch()
	{
		Program.Start();
	}

	/// <summary>Runs the start program in a process of its own on this profile with the typed commands; its output.</summary>
	public static string RunProgram(params string[] commands)
	{
		System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("dotnet", typeof(Program).Assembly.Location)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
		};
		start.Environment["GAME_DATA_PATH"] = Engine.DataPath;
		using (System.Diagnostics.Process run = System.Diagnostics.Process.Start(start))
		{
			run.StandardInput.Write(string.Join("\n", commands) + "\n");
			run.StandardInput.Close();
			System.Threading.Tasks.Task<string> errors = run.StandardError.ReadToEndAsync();
			string output = run.StandardOutput.ReadToEnd();
			run.WaitForExit();
			return output + errors.Result;
		}
	}

	/// <summary>The text of the live object named name.</summary>
	public static string Text(string name)
	{
		foreach (GameObject go in Engine.LiveObjects)
			if (go.name == name && go.GetComponent<TMPro.TMP_Text>() != null)
				return go.GetComponent<TMPro.TMP_Text>().text;
		return null;
	}

	/// <summary>Launches, accepts the privacy terms and runs until the game scene's level map is up.</summary>
	public static void ToLevelMap()
	{
		Launch();
		Engine.RunSeconds(2);
		Program.Tap("mPrivacyPolicyConfirmBtn");
		// The first launch plays the intro cut-scene: a first tap shows the skip prompt, a second one skips it.
		Engine.RunSeconds(12);
		Program.Tap("OnClickFirstTapOnScreen");
		Program.Tap("OnClickFirstTapOnScreen");
		Engine.RunSeconds(10);
	}
}
