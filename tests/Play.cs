using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts the game as the engine does: the example's scenes registered, "Menus" loaded, a
// temporary save file. A script that throws fails the test.
public abstract class Play : IDisposable {

	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Play() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
		Host.Reset();
		UnityEngine.Random.seed = 3;
		Scenes.Register();
		Host.LoadScene("Menus");
		Host.Frame();
	}

	public void Dispose() {
		File.Delete(prefs);
		Assert.Empty(Host.Errors);
	}

	protected static GameObject Player {
		get { return PlayerMove.player; }
	}

	protected static bool Shown(string text) {
		return Host.Drawn.Any(c => c.text != null && c.text.Contains(text));
	}

	protected static string Energy() {
		return Host.Drawn.First(c => c.text != null && c.text.StartsWith("Energy: ")).text;
	}

	// Clicks a button by its label, then runs a frame so the next screen is drawn.
	protected static void Click(string label) {
		Assert.True(Host.Click(label), label);
		Host.Frame();
	}

	protected static GameObject[] Named(string name) {
		return Host.ActiveObjects.Where(o => o.name == name).ToArray();
	}

	protected static T One<T>() where T : Component {
		return Host.ActiveObjects.Select(o => o.GetComponent<T>()).First(c => c != null);
	}

	protected static void Save(int unlocked, int money, float damageOut = 1, float damageIn = 1) {
		PlayerPrefs.SetInt("levelUnlocked", unlocked);
		PlayerPrefs.SetInt("totalMoney", money);
		PlayerPrefs.SetFloat("damageOutRatio", damageOut);
		PlayerPrefs.SetFloat("damageInRatio", damageIn);
	}

	// The centre of a level's "Start Level" button once the level select has slid in.
	protected static bool ClickLevel(int level) {
		float x = new[] { 0.12f, 0.41f, 0.70f }[(level - 1) % 3] + 0.09f;
		float y = (level <= 3 ? 0.4175f : 0.7275f) + 0.04f;
		return Host.ClickAt(x * Screen.width, y * Screen.height);
	}

	// Loads the save, picks the level on the level select and waits for its scene.
	protected static void StartLevel(int level) {
		Click("Load Game");
		Host.Run(2);
		Assert.True(ClickLevel(level));
		Host.Run(0.4f);
		Assert.Equal("Level" + level, Host.Scene);
	}

	// Dismisses the level's start message, which takes Space only after 2 seconds.
	protected static void Dismiss() {
		Host.Run(2.1f);
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
	}

	// Walks with the arrow keys, one axis after the other (5 units a second).
	protected static void Walk(float x, float y) {
		float dx = x - Player.transform.position.x, dy = y - Player.transform.position.y;
		if (Math.Abs(dx) > 0.05f)
			Host.Hold(Math.Abs(dx) / PlayerMove.speed, dx > 0 ? KeyCode.RightArrow : KeyCode.LeftArrow);
		if (Math.Abs(dy) > 0.05f)
			Host.Hold(Math.Abs(dy) / PlayerMove.speed, dy > 0 ? KeyCode.UpArrow : KeyCode.DownArrow);
	}

	// Runs frames until the condition holds, for at most the given game time.
	protected static bool RunUntil(Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds / Host.Step; i++) {
			if (condition())
				return true;
			Host.Frame();
		}
		return condition();
	}
}
