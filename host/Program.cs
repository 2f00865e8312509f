// The start: does the engine's part. It registers the game's scenes, loads the first one, runs the frame loop
// and takes the typed commands of the README on standard input.
using System;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Engine.LogToConsole = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
		Start();
		int seen = 0;
		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			if (!Run(line, Console.Out) || Engine.QuitRequested)
				break;
			for (; seen < Engine.Exceptions.Count; seen++)
				Console.Error.WriteLine("exception: " + Engine.Exceptions[seen]);
		}
		Engine.Quit();
		return 0;
	}

	/// <summary>Registers the scenes and prefabs and loads the first scene, as the engine does at launch.</summary>
	public static void Start()
	{
		Engine.Reset();
		GameServer.Start();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		Engine.RunFrame();
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Run(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		switch (w[0])
		{
			case "quit":
				return false;
			case "wait":
				Engine.RunSeconds(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "tap":
				if (!Tap(string.Join(" ", w.Skip(1))))
					output.WriteLine("nothing to tap named " + string.Join(" ", w.Skip(1)));
				Engine.RunFrame();
				break;
			case "press":
				Mouse(new Vector3(F(w[1]), F(w[2]), 0), true);
				Mouse(new Vector3(F(w[1]), F(w[2]), 0), false);
				break;
			case "drag":
				// drag X1 Y1 X2 Y2 [X3 Y3 …]: through each point in turn, button held.
				Vector3 b = new Vector3(F(w[1]), F(w[2]), 0);
				for (int p = 3; p + 1 < w.Length; p += 2)
				{
					Vector3 a = b;
					b = new Vector3(F(w[p]), F(w[p + 1]), 0);
					for (int i = 0; i <= 10; i++)
						Mouse(Vector3.Lerp(a, b, i / 10f), true);
				}
				Mouse(b, false);
				break;
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.RunFrame();
				break;
			case "show":
				output.Write(Show());
				break;
			default:
				output.WriteLine("unknown command: " + w[0]);
				break;
		}
		return true;
	}

	static float F(string s)
	{
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void Mouse(Vector3 p, bool down)
	{
		Engine.SetMouse(p, down);
		Engine.RunFrame();
	}

	/// <summary>Clicks the active button, or else the pointer handlers, on the live object named name. An exception of a
	/// listener is kept with the engine's exceptions, as the engine logs it and goes on.</summary>
	public static bool Tap(string name)
	{
		try
		{
			return TapOn(name);
		}
		catch (Exception e)
		{
			Engine.Exceptions.Add(e);
			return true;
		}
	}

	static bool TapOn(string name)
	{
		GameObject go = Engine.LiveObjects.LastOrDefault(g => g.name == name && g.activeInHierarchy);
		if (go == null)
			return false;
		Button button = go.GetComponent<Button>();
		if (button != null)
		{
			if (button.interactable && button.enabled)
				button.onClick.Invoke();
			return true;
		}
		PointerEventData data = new PointerEventData(EventSystem.current);
		bool any = false;
		foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) { h.OnPointerDown(data); any = true; }
		foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) { h.OnPointerUp(data); any = true; }
		foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) { h.OnPointerClick(data); any = true; }
		return any;
	}

	/// <summary>The active objects that show something (a text or a button), with their paths under their root.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in Engine.LiveObjects.Where(g => g.transform.parent == null && g.activeSelf))
			Show(root.transform, "", sb);
		RYGridManager grid = Engine.LiveObjects.Select(g => g.GetComponent<RYGridManager>()).FirstOrDefault(g => g != null && g.isActiveAndEnabled);
		if (grid != null && grid.CELL_HOLDER != null)
			ShowBoard(grid, sb);
		return sb.ToString();
	}

	/// <summary>The board, top row (r0) first: each cell's ingredient (three letters), then +blocker and *booster when it
	/// has them; "." for no cell.</summary>
	static void ShowBoard(RYGridManager grid, StringBuilder sb)
	{
		Func<object, string> brief = v => v.ToString().TrimStart('e').PadRight(3).Substring(0, 3);
		for (int r = 0; r < grid.TOTAL_ROWS; r++)
		{
			sb.Append("r" + r + ":");
			for (int c = 0; c < grid.TOTAL_COLUMNS; c++)
			{
				RYCell cell = grid.CELL_HOLDER[r, c];
				string s = cell == null || cell.CELL_TYPE == Almevia.CellTypes.eInvalid ? "." : brief(cell.CELL_INDEX);
				if (cell != null && cell.CELL_BLOCKER != Almevia.IngredientBlockers.eNone)
					s += "+" + brief(cell.CELL_BLOCKER);
				if (cell != null && cell.CELL_BOOSTER != 0)
					s += "*" + cell.CELL_BOOSTER;
				sb.Append(" " + s.PadRight(3));
			}
			sb.AppendLine();
		}
	}

	static void Show(Transform t, string path, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf)
			return;
		path = path.Length == 0 ? t.name : path + "/" + t.name;
		TMP_Text tmp = t.GetComponent<TMP_Text>();
		Text text = t.GetComponent<Text>();
		string said = tmp != null ? tmp.text : text != null ? text.text : null;
		if (t.GetComponent<Button>() != null)
			sb.AppendLine("[" + path + "]" + (string.IsNullOrEmpty(said) ? "" : " " + said));
		else if (!string.IsNullOrEmpty(said))
			sb.AppendLine(path + ": " + said);
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), path, sb);
	}
}
