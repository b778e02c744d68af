using System.Linq;
using UnityEngine;
using Xunit;

// The menus, the quiz and results, pause, quit and the menu particles.
public class MenuTests : Play {

	// New Game, a difficulty, the autosave hint, then Okay saves and starts Level1.
	[Theory]
	[InlineData("Easy", 3f, 0.2f)]
	[InlineData("Medium", 2f, 0.7f)]
	[InlineData("Hard", 1f, 1f)]
	public void NewGame_saves_the_difficulty_ratios_and_starts_Level1(string difficulty, float damageOut, float damageIn) {
		Save(4, 300);
		Click("New Game");
		Assert.True(Shown("Select Difficulty"));
		Click(difficulty);
		Assert.True(Shown("This game implements an autosave feature."));
		Assert.Equal("Menus", Host.Scene);
		Click("Okay");
		Host.Run(0.3f);
		Assert.Equal("Level1", Host.Scene);
		Assert.Equal(damageOut, PlayerPrefs.GetFloat("damageOutRatio"));
		Assert.Equal(damageIn, PlayerPrefs.GetFloat("damageInRatio"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalMoney"));
	}

	// A save opens the level select with its data and unlocks.
	[Fact]
	public void LoadGame_opens_the_level_select_with_the_saved_data_and_unlocks() {
		Save(1, 125);
		Click("Load Game");
		Host.Run(2);
		Assert.True(Shown("Data: 125\n(12 Energy Boost)"));
		Assert.True(Shown("1. Training"));
		Assert.Equal(new[] { "2. The Switch", "", "", "", "" }, Host.Drawn.Where(c => c.style == "locked").Select(c => c.text));
		Assert.Equal(1, Host.Drawn.Count(c => c.text == "Start Level"));
	}

	[Fact]
	public void LoadGame_without_a_save_shows_the_error_line() {
		Click("Load Game");
		Assert.True(Shown("No saved game found."));
		Assert.Contains("sound exit", Host.Events);
		Assert.False(Shown("Level Select"));
	}

	// The instructions screen and Back.
	[Fact]
	public void Instructions_show_the_graphic_and_Back_returns_to_the_title() {
		Click("Instructions");
		Assert.True(Shown("[instructions]"));
		Assert.True(Shown("IMPORTANT: Please note that starting a new game will initiate a tutorial"));
		Click("Back");
		Assert.True(Shown("FBLA Antivirus"));
	}

	// Sound toggle, a locked level's place, Main Menu, and an unlocked level starting.
	[Fact]
	public void LevelSelect_toggles_sound_and_starts_only_unlocked_levels() {
		Save(2, 40);
		Click("Load Game");
		Host.Run(2);
		Click("Sound: On");
		Assert.Equal(0f, AudioListener.volume);
		Click("Sound: Off");
		Assert.Equal(0.75f, AudioListener.volume);
		Assert.False(ClickLevel(3));
		Host.Run(0.5f);
		Assert.Equal("Menus", Host.Scene);
		Click("Main Menu");
		Assert.True(Shown("FBLA Antivirus"));
		StartLevel(2);
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlocked"));
	}

	// Starts level 4 with 100 data saved and walks over its Money power-up; returns the data collected.
	static int CollectData() {
		Save(4, 100);
		StartLevel(4);
		Dismiss();
		Walk(0, 21);
		Walk(11, 21);
		Walk(11, 30);
		return Player.GetComponent<PlayerStats>().GetMoney();
	}

	// The exit ends the level; the quiz, the results and the unlock follow.
	[Fact]
	public void Exit_leads_to_the_quiz_results_and_the_next_unlock() {
		int earned = CollectData();
		Assert.True(earned > 0);
		Player.transform.position = new Vector3(24.5f, 39.5f, 0);
		Host.Run(0.1f);
		Assert.Equal("Menus", Host.Scene);
		Assert.True(Shown("Where are macros usually located?"));
		Assert.Equal(5, PlayerPrefs.GetInt("levelUnlocked"));
		Click("C.");
		Assert.True(Shown("Correct!"));
		Assert.Equal(new[] { "100", earned + "", "120", 220 + earned + "" },
			Host.Drawn.Where(c => c.style == "resultsright" || c.style == "correct").Select(c => c.text));
		Click("Continue");
		Host.Run(2);
		Assert.True(Shown("5. Office-PC"));
		Assert.True(Shown("Data: " + (220 + earned)));
	}

	[Fact]
	public void Passing_level_6_shows_the_celebration() {
		Save(6, 0);
		StartLevel(6);
		Player.transform.position = new Vector3(25, 23.5f, 0);
		Host.Run(0.1f);
		Click("B.");
		Click("Continue");
		Assert.True(Shown("Congratulations! You defeated the Web Bot Boss"));
		Click("Back");
		Host.Run(2);
		Assert.True(Shown("Level Select"));
		Assert.Equal(7, PlayerPrefs.GetInt("levelUnlocked"));
		Assert.True(Shown("6. Web Server"));
	}

	// A wrong answer zeroes the bonus, and replaying an earlier level never lowers the unlock.
	[Fact]
	public void Wrong_answer_on_a_replay_adds_no_bonus_and_keeps_the_unlock() {
		Save(5, 50);
		StartLevel(2);
		Player.transform.position = new Vector3(-7.5f, 61.5f, 0);
		Host.Run(0.1f);
		Assert.Equal(5, PlayerPrefs.GetInt("levelUnlocked"));
		Click("B.");
		Assert.True(Shown("Wrong! No Bonus Awarded."));
		Assert.Equal("0", Host.Drawn.Single(c => c.style == "incorrect").text);
		Click("Continue");
		Host.Run(2);
		Assert.True(Shown("Data: 50\n"));
		Assert.True(Shown("5. Office-PC"));
	}

	// A defeat, and leaving through the pause menu, add only the data collected in the level.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Defeat_and_pause_to_menu_add_only_the_data_earned(bool throughPause) {
		int earned = CollectData();
		if (throughPause) {
			Host.Press(KeyCode.P);
			Click("Menu");
		} else {
			Player.GetComponent<PlayerStats>().TakeDamage(1000, false);
			Host.Frame();
		}
		Assert.Equal("Menus", Host.Scene);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("Level Failed"));
		Assert.Equal(100 + earned, PlayerPrefs.GetInt("totalMoney"));
		Assert.Equal(4, PlayerPrefs.GetInt("levelUnlocked"));
		Click("Continue");
		Host.Run(2);
		Assert.True(Shown("Data: " + (100 + earned) + "\n"));
	}

	// P pauses (not while the start message shows), sound toggle, Continue and P resume.
	[Fact]
	public void Pause_stops_the_game_until_Continue_or_P() {
		Save(2, 0);
		StartLevel(2);
		Host.Press(KeyCode.P);
		Host.Frame();
		Assert.False(Shown("Paused"));
		Dismiss();
		Host.Press(KeyCode.P);
		Host.Frame();
		Assert.True(Shown("Paused"));
		Assert.Equal(0f, Time.timeScale);
		Vector3 before = Player.transform.position;
		Host.Hold(0.5f, KeyCode.UpArrow);
		Assert.Equal(before, Player.transform.position);
		Click("Sound: On");
		Assert.Equal(0f, AudioListener.volume);
		Click("Continue (Press P)");
		Assert.False(Shown("Paused"));
		Assert.Equal(1f, Time.timeScale);
		Host.Press(KeyCode.P);
		Host.Press(KeyCode.P);
		Host.Frame();
		Assert.False(Shown("Paused"));
		Host.Hold(0.5f, KeyCode.UpArrow);
		Assert.Equal(before.y + 2.5f, Player.transform.position.y, 2);
	}

	// Escape or Exit quits.
	[Fact]
	public void Escape_in_a_level_quits() {
		Save(2, 0);
		StartLevel(2);
		Host.Press(KeyCode.Escape);
		Assert.True(Host.Quit);
		Assert.Contains("quit", Host.Events);
	}

	[Fact]
	public void Exit_on_the_title_quits() {
		Click("Exit");
		Assert.True(Host.Quit);
		Assert.Contains("sound exit", Host.Events);
	}

	// The menu particles fly between points on the edge of a 30 by 18 rectangle.
	[Fact]
	public void MenuParticles_fly_to_points_on_the_edge() {
		GameObject[] particles = Named("MenuParticle");
		Assert.Equal(5, particles.Length);
		System.Collections.Generic.HashSet<Vector2> targets = new System.Collections.Generic.HashSet<Vector2>();
		for (int i = 0; i < 1000; i++) {
			Vector3[] before = particles.Select(p => p.transform.position).ToArray();
			Host.Frame();
			for (int j = 0; j < particles.Length; j++) {
				Waypoint target = particles[j].GetComponent<WaypointSystem>().GetWaypoints()[0];
				Assert.True(target.active);
				Assert.True(System.Math.Abs(target.x) == 15 || System.Math.Abs(target.y) == 9);
				Assert.True(System.Math.Abs(target.x) <= 15 && System.Math.Abs(target.y) <= 9);
				Assert.NotEqual(before[j], particles[j].transform.position);
				targets.Add(new Vector2(target.x, target.y));
			}
		}
		Assert.True(targets.Count > 10);
	}
}
