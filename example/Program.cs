/*
 * Builds the game's scenes, loads "Menus", runs one frame, then turns each line of standard input
 * into one command for Host. Command sends input to Host (press, hold, click, clickat, wait) or
 * prints what Host holds (screen, objects). After every line, including one that failed to parse,
 * Report prints and clears Host.Events, so each event is shown once. Input ends with "quit", the
 * end of input, or Host.Quit being set.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Plays the engine's part: registers the scenes, loads "Menus", runs frames and reads one command a line.
public static class Program {

	/// <summary>
	/// Uses the invariant culture, so "1.5" reads the same on any machine; text that is not a
	/// number throws FormatException, which Main catches.
	/// </summary>
	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Matches case-insensitively, so "space" and "Space" give the same key; an unknown name throws
	/// ArgumentException, which Main catches.
	/// </summary>
	static KeyCode Key(string name) {
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	/// <summary>
	/// Rounds each value to a whole number: x 10.4, y 20.6, width 100, height 30 prints "[10 21 100
	/// 30]".
	/// </summary>
	static string Show(Rect r) {
		return string.Format(CultureInfo.InvariantCulture, "[{0:0} {1:0} {2:0} {3:0}]", r.x, r.y, r.width, r.height);
	}

	static void Screen() {
		foreach (GuiCall call in Host.Drawn) {
			string text = call.text == null ? "" : " \"" + call.text.Replace("\n", " / ") + "\"";
			// The colour is printed only when red, green and blue are not all exactly 1; alpha is
			// never checked.
			string colour = call.color.r == 1 && call.color.g == 1 && call.color.b == 1 ? "" :
				string.Format(CultureInfo.InvariantCulture, " colour {0:0.00} {1:0.00} {2:0.00}", call.color.r, call.color.g, call.color.b);
			Console.WriteLine(call.kind + " " + Show(call.rect) + text + (call.style == null ? "" : " (" + call.style + ")") + colour);
		}
	}

	// What stands in the world: objects with a sprite or a collider; plain wall tiles are only counted.
	static void Objects() {
		int walls = 0;
		foreach (GameObject go in Host.ActiveObjects) {
			if (go.name == "Wall")
				walls++;
			else if (go.GetComponent<Renderer>() != null || go.GetComponent<Collider2D>() != null)
				Console.WriteLine(go.name + " " + go.tag + " " + go.transform.position);
		}
		Console.WriteLine(walls + " wall tiles");
	}

	// Returns false when the game should end.
	static bool Command(string[] words) {
		// Joins the remaining words with single spaces, so "click  Start   Game" looks for the
		// label "Start Game".
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0]) {
		case "screen":
			Screen();
			break;
		case "objects":
			Objects();
			break;
		case "press":
			Host.Press(Key(words[1]));
			break;
		case "hold":
			// The last word is the time and the words between are keys: "hold W A 1.5" holds W and
			// A for 1.5 seconds, and "hold 2" holds no key. A bare "hold" tries to read "hold" as
			// a number and throws FormatException.
			Host.Hold(Number(words[words.Length - 1]), words.Skip(1).Take(words.Length - 2).Select(Key).ToArray());
			break;
		case "click":
			if (!Host.Click(rest))
				Console.WriteLine("no button \"" + rest + "\" on screen");
			break;
		case "clickat":
			if (!Host.ClickAt(Number(words[1]), Number(words[2])))
				Console.WriteLine("no button at " + rest);
			break;
		case "wait":
			Host.Run(Number(words[1]));
			break;
		case "quit":
			Console.WriteLine("quit");
			return false;
		default:
			Console.WriteLine("unknown command: " + words[0] + " (screen, objects, press KEY, hold KEY [KEY ...] SECONDS, click LABEL, clickat X Y, wait SECONDS, quit)");
			break;
		}
		return true;
	}

	static void Report() {
		foreach (string e in Host.Events)
			Console.WriteLine(e);
		Host.Events.Clear();
	}

	public static void Main() {
		Scenes.Register();
		Host.LoadScene("Menus");
		Host.Frame();
		Report();
		string line;
		// Host.Quit is checked before each read, so nothing more is read once the game has asked
		// to quit.
		while (!Host.Quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			bool go;
			try {
				go = Command(words);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException) {
				Console.WriteLine("cannot read \"" + line.Trim() + "\": " + e.Message);
				go = true;
			}
			Report();
			if (!go)
				return;
		}
	}
}
