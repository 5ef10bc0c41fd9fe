using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads titlescene, then runs one typed command a line and prints the screen.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("titlescene");
		Engine.Step();
		Show();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			float seconds = words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 0;
			switch (words[0]) {
			case "up": Hold("Vertical", 1, KeyCode.UpArrow, seconds); break;
			case "down": Hold("Vertical", -1, KeyCode.DownArrow, seconds); break;
			case "left": Hold("Horizontal", -1, KeyCode.LeftArrow, seconds); break;
			case "right": Hold("Horizontal", 1, KeyCode.RightArrow, seconds); break;
			case "action": Input.Press("Action"); Engine.Step(); break;
			case "esc": Input.Press(KeyCode.Escape); Engine.Step(); break;
			case "f": Input.Press(KeyCode.F); Engine.Step(); break;
			case "t": Input.Press(KeyCode.T); Engine.Step(); break;
			case "n": Input.Press(KeyCode.N); Engine.Step(); break;
			case "wait": Engine.Run(seconds); break;
			default: Console.WriteLine("commands: up, down, left, right [seconds], action, esc, f, t, n, wait S"); continue;
			}
			// One more frame lets text set this frame reach the screen.
			Engine.Step();
			Show();
		}
		Console.WriteLine(Engine.quit ? "(quit)" : "(end of input)");
	}

	static void Hold(string axis, float value, KeyCode key, float seconds)
	{
		Input.SetAxis(axis, value);
		Input.Press(key);
		Engine.Run(seconds);
		Input.SetAxis(axis, 0);
	}

	static void Show()
	{
		GameObject player = GameObject.Find("Player");
		Console.WriteLine("[" + Application.loadedLevelName + "]" + (player ? " Player at " + player.transform.position : ""));
		foreach (TextMesh tm in UnityEngine.Object.FindObjectsOfType<TextMesh>()) {
			Print(tm.text);
		}
		foreach (UnityEngine.UI.Text txt in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>()) {
			Print(txt.text);
		}
	}

	static void Print(string text)
	{
		if (text.Trim() != "") {
			Console.WriteLine("  " + text.Replace("\n", " | "));
		}
	}
}
