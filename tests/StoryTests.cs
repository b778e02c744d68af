using System.Linq;
using UnityEngine;
using Xunit;

// The guides of levels 2 to 6 and the tutorial of level 1.
public class StoryTests : Play {

	static bool Frozen {
		get { return Player.GetComponent<PlayerMove>().GetFrozen(); }
	}

	// The guide walks up, the player is frozen while it talks, Space advances its lines, and the
	// last line frees the player and points the arrow onward. Its stages only move forward.
	[Fact]
	public void Guide_walks_up_talks_and_lets_the_player_go() {
		Save(4, 0);
		StartLevel(4);
		Dismiss();
		Host.Hold(0.3f, KeyCode.UpArrow);
		Host.Run(0.1f);
		Assert.True(Frozen);
		Assert.True(RunUntil(() => Shown("Pleasant to see you again."), 3));
		Host.Run(0.5f);
		GameObject red = Named("Level4Red").Single();
		Assert.True((red.transform.position - new Vector3(0, 28, 0)).magnitude < 0.1f);
		TalkIcon icon = One<TalkIcon>();
		Assert.True(icon.renderer.enabled);
		Assert.Equal(red.transform.position + new Vector3(0, 1, 0), icon.transform.position);
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.True(Shown("That's right - desolate."));
		Host.Press(KeyCode.Space);
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
		Assert.True(Shown("I recommend using BOMB DISCS"));
		Assert.False(Frozen);
		Assert.Equal(new Vector3(19.5f, 39.5f, 0), One<ObjectiveArrow>().targetLocation.transform.position);
		red.GetComponent<CutsceneActor>().SetStage(2);
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.True(Shown("I recommend using BOMB DISCS"));
		Host.Run(2.5f);
		Assert.False(icon.renderer.enabled);
	}

	// Level 3 ends with Blue at the ethernet port: its last line opens the exit and frees the player.
	[Fact]
	public void Level3_guide_opens_the_exit_and_frees_the_player() {
		Save(3, 0);
		StartLevel(3);
		Dismiss();
		Named("Spawner").Single().GetComponent<BasicEnemy>().TakeDamage(1000);
		Assert.True(RunUntil(() => Shown("Oh it's terrible!"), 5));
		Assert.True(Frozen);
		Assert.Empty(Named("ObjectiveArrow"));
		Host.Press(KeyCode.Space);
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
		Assert.False(Frozen);
		Assert.Equal(new Vector3(-16.5f, 1.5f, 0), One<ObjectiveArrow>().targetLocation.transform.position);
		Walk(-16.5f, 1.5f);
		Assert.Equal("Menus", Host.Scene);
		Assert.True(Shown("What strategy have humans developed to fight stealth viruses?"));
	}

	static void NewGame() {
		Click("New Game");
		Click("Hard");
		Click("Okay");
		Host.Run(0.3f);
		Assert.Equal("Level1", Host.Scene);
	}

	// The tutorial's first stages: the talk, moving, following Red, the first button.
	[Fact]
	public void Tutorial_teaches_moving_and_buttons() {
		NewGame();
		Assert.True(RunUntil(() => Shown("Red! This computer virus tracker"), 3));
		Host.Run(1);
		Vector3 spot = Player.transform.position;
		Assert.True((spot - new Vector3(-7.7f, 13.5f, 0)).magnitude < 0.1f);
		for (int i = 0; i < 6; i++)
			Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.True(Shown("Yes Sir."));
		Host.Hold(0.3f, KeyCode.RightArrow);
		Assert.Equal(spot, Player.transform.position);
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
		Assert.True(Shown("Try pressing the ARROW KEYS to move."));
		Assert.Null(Player.GetComponent<Level1Player>());
		Host.Press(KeyCode.RightArrow);
		Host.Run(2.1f);
		Assert.True(Shown("Follow me into the room to the right."));
		Assert.Empty(Named("Level1Blue"));
		Walk(-7.7f, 14.5f);
		Walk(0.5f, 14.5f);
		Assert.True(Shown("Step on the button in the center of this room"));
		Walk(4.5f, 14.5f);
		Host.Frame();
		Assert.True(Shown("Alright, now let's proceed up into the next room."));
		Assert.DoesNotContain(Named("Door"), d => d.transform.position.y == 19);
		Host.Press(KeyCode.Space);
		Assert.DoesNotContain("sound shoot", Host.Events);
	}

	// The button releases the training byte, which the arrow follows; it wanders without hurting,
	// and disarming it pays its data and moves the tutorial on.
	[Fact]
	public void Training_byte_is_harmless_and_disarming_it_moves_the_tutorial_on() {
		NewGame();
		Host.Run(2);
		Player.transform.position = new Vector3(17, 16, 0);
		Host.Run(0.1f);
		Assert.True(Shown("Take aim, and shoot your discs at the training byte!"));
		GameObject trainingByte = Named("Enemy(Clone)").Single();
		Assert.NotNull(trainingByte.GetComponent<TrainingByteAI>());
		Player.transform.position = trainingByte.transform.position + new Vector3(1, 0, 0);
		Host.Run(5);
		Assert.Equal(trainingByte.transform.position, One<ObjectiveArrow>().targetLocation.transform.position);
		Assert.Equal("Energy: 100", Energy());
		trainingByte.GetComponent<BasicEnemy>().TakeDamage(1000);
		Host.Frame();
		Assert.True(Shown("Great job disarming that training byte!"));
		Assert.Equal(2, Player.GetComponent<PlayerStats>().GetMoney());
	}

	// Stage 37 waits for a shot with power discs; any other disc sends the tutorial back to stage 36.
	[Fact]
	public void Tutorial_steps_back_when_the_power_discs_are_put_away() {
		NewGame();
		Host.Run(2);
		Player.GetComponent<PlayerShoot>().Unfreeze();
		Player.transform.position = new Vector3(15.5f, -6, 0);
		Host.Run(0.1f);
		Assert.True(Shown("Press X to switch to your power discs."));
		Host.Press(KeyCode.X);
		Assert.True(Shown("Good. Now press SPACEBAR to shoot a power disc."));
		Host.Press(KeyCode.Z);
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.True(Shown("You need to switch back to power discs."));
		Host.Press(KeyCode.X);
		Assert.True(Shown("Good. Now press SPACEBAR to shoot a power disc."));
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.True(Shown("See? Power discs are faster and stronger"));
	}

	// A hit during the tutorial brings Red's warning; death ends the tutorial as failed.
	[Fact]
	public void Tutorial_hit_warns_and_death_fails_the_level() {
		NewGame();
		Host.Run(2);
		Player.GetComponent<PlayerStats>().TakeDamage(50, false);
		Host.Frame();
		Assert.True(Shown("Watch out! If a bug is shocking you"));
		Player.GetComponent<PlayerStats>().TakeDamage(60, false);
		Host.Frame();
		Assert.Equal("Menus", Host.Scene);
		Assert.True(Shown("Level Failed"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked"));
	}
}
