using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevia;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game the way the start program does, each time from a fresh profile.</summary>
public static class GameRun
{
	public static void Launch()
	{
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Engine.DataPath);
		// As in a new process, the game's singletons (SharedInstance) are made again on first use, from this profile.
		foreach (Type t in typeof(RYUserConfigManager).Assembly.GetTypes())
			foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
				if (f.FieldType == t && t.IsClass && !f.IsInitOnly && !f.IsLiteral)
					f.SetValue(null, null);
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

	/// <summary>A text of show that is a raw text key, as the game shows a key it has no text for: lower-case words joined by
	/// underscores, or one lower-case word, maybe followed by a number.</summary>
	public static readonly System.Text.RegularExpressions.Regex RawKey = new System.Text.RegularExpressions.Regex(@"(?m): ([a-z0-9]+_[a-z0-9_{}]*|[a-z]+)( \d+)?\r?$");

	/// <summary>A test's precondition: levels 1 to n saved as won, with three badges each.</summary>
	public static void SaveLevelsWon(int n)
	{
		for (int level = 1; level <= n; level++)
			RYUserConfigManager.SharedInstance().SaveLevelProgress(level, 1, 1000, 3, true);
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
		// The map offers the starter pack the first time it opens.
		if (RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == Almevia.UserInterface.UserInterfaceStates.SpecialOfferBundle)
			Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(2);
	}

	public static RYGridManager Grid { get { return RYGameSceneManager.SharedInstance().mGridManager; } }

	/// <summary>Taps level n (1-20) of the first world on the level map, by the typed commands, and runs until its board is up.</summary>
	public static void TapLevel(int n)
	{
		int i = n - 1;
		Program.Run(string.Format("press {0} {1}", 194 + 230 * (i % 4), 384 + 288 * (i / 4)), TextWriter.Null);
		Engine.RunSeconds(10);
	}

	/// <summary>From a fresh profile to level n's board (n is open: 1, or a later one after the earlier are won).</summary>
	public static void OpenLevel(int n)
	{
		ToLevelMap();
		TapLevel(n);
	}

	/// <summary>Level n's board, from the map of a new run after the levels before it were won (and the profile or config set
	/// up by setUp), through its Play button.</summary>
	public static void OpenAfterWins(int n, Action setUp = null)
	{
		ToLevelMap();
		SaveLevelsWon(n - 1);
		setUp?.Invoke();
		Relaunch();
		Engine.RunSeconds(10);
		if (n >= 7)
		{
			// From level 7 on the map first offers the sign-in, from level 10 it tells of the special event too.
			Program.Tap("OnCloseButtonClick");
			Engine.RunSeconds(3);
			Program.Tap("mCloseButton");
			Engine.RunSeconds(3);
		}
		TapLevel(n);
		Program.Tap("OnRustUpButton");
		Engine.RunSeconds(10);
	}

	/// <summary>Plays the open level through the pointer until it is won (longest chains of the goal's ingredients first,
	/// fruits when none are named), then runs until the level-end effect is over.</summary>
	public static void PlayToWin(params IngredientsType[] goals)
	{
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		while (!player.LEVEL_COMPLETE_SHOWN && player.REMAINING_MOVES > 0)
		{
			List<(int r, int c)> chain = LongestChain((goals.Length > 0 ? goals : new[] { IngredientsType.eFruits }).Select(g => (int)g).ToArray());
			for (int type = 1; chain == null && type <= 5; type++)
				chain = FindChain(type, 3);
			Drag(chain);
		}
		Engine.RunSeconds(40);
	}

	/// <summary>The longest chain (7 cells down to 3) of the ingredient types, the first type first at each length; null when none.</summary>
	public static List<(int r, int c)> LongestChain(params int[] types)
	{
		List<(int r, int c)> chain = null;
		for (int length = 7; chain == null && length >= 3; length--)
			foreach (int type in types)
				chain ??= FindChain(type, length);
		return chain;
	}

	/// <summary>Plays the open level through the pointer until its moves run out: chains of anything but fruits leave the
	/// fruit goal open.</summary>
	public static void PlayOutOfMoves()
	{
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		while (player.REMAINING_MOVES > 0)
		{
			List<(int r, int c)> chain = null;
			for (int type = 2; chain == null && type <= 5; type++)
				chain = FindChain(type, 3);
			Drag(chain ?? FindChain((int)IngredientsType.eFruits, 3));
		}
		Engine.RunSeconds(5);
	}

	/// <summary>length touching cells (sideways, up-down or diagonal) holding the ingredient type, as (row, column);
	/// when from is given, the chain starts there.</summary>
	public static List<(int r, int c)> FindChain(int type, int length, (int r, int c)? from = null)
	{
		RYCell[,] cells = Grid.CELL_HOLDER;
		List<(int r, int c)> path = new List<(int r, int c)>();
		bool Walk(int r, int c)
		{
			if (r < 0 || c < 0 || r >= Grid.TOTAL_ROWS || c >= Grid.TOTAL_COLUMNS || path.Contains((r, c))
				|| cells[r, c] == null || cells[r, c].CELL_TYPE != CellTypes.eNormal || (int)cells[r, c].CELL_INDEX != type)
				return false;
			path.Add((r, c));
			if (path.Count == length)
				return true;
			for (int dr = -1; dr <= 1; dr++)
				for (int dc = -1; dc <= 1; dc++)
					if ((dr != 0 || dc != 0) && Walk(r + dr, c + dc))
						return true;
			path.RemoveAt(path.Count - 1);
			return false;
		}
		if (from != null)
			return Walk(from.Value.r, from.Value.c) ? path : null;
		for (int r = 0; r < Grid.TOTAL_ROWS; r++)
			for (int c = 0; c < Grid.TOTAL_COLUMNS; c++)
				if (Walk(r, c))
					return path;
		return null;
	}

	/// <summary>The centre on screen of the board's cell (row, column), as the typed commands take it.</summary>
	static string ScreenPoint((int r, int c) p)
	{
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", 92 + 149.3f * p.c, 1075 - 134.4f * p.r);
	}

	/// <summary>Drags the mouse through the cells' centres on screen.</summary>
	public static void Drag(List<(int r, int c)> chain)
	{
		Program.Run("drag " + string.Join(" ", chain.Select(ScreenPoint)), TextWriter.Null);
		Engine.RunSeconds(8);
	}

	/// <summary>Presses the mouse on the cell's centre on screen.</summary>
	public static void Press((int r, int c) cell)
	{
		Program.Run("press " + ScreenPoint(cell), TextWriter.Null);
	}
}
