using System.Linq;
using UnityEngine;
using Xunit;

// Start message, movement, discs, power-ups, energy, doors, switches, boxes, arrow.
public class LevelTests : Play {

	static PlayerShoot Shoot {
		get { return Player.GetComponent<PlayerShoot>(); }
	}

	static PlayerStats Stats {
		get { return Player.GetComponent<PlayerStats>(); }
	}

	static GameObject[] Discs<T>() where T : BasicDisc {
		return Named("Disc(Clone)").Where(d => d.GetComponent<T>().enabled && d.GetComponents<BasicDisc>().Count(c => c.enabled) == 1).ToArray();
	}

	// The player stays frozen until Space, which counts only after 2 seconds.
	[Fact]
	public void StartMessage_freezes_the_player_until_Space_after_2_seconds() {
		Save(2, 0);
		StartLevel(2);
		Vector3 start = Player.transform.position;
		Host.Run(1);
		Host.Press(KeyCode.Space);
		Host.Hold(0.5f, KeyCode.UpArrow);
		Assert.True(Shown("Level 2: The Switch"));
		Assert.False(Shown("Press SPACEBAR to continue."));
		Assert.Equal(start, Player.transform.position);
		Host.Run(0.5f);
		Assert.True(Shown("Press SPACEBAR to continue."));
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
		Assert.False(Shown("Level 2: The Switch"));
		Assert.False(Shown("Press SPACEBAR to continue."));
		Host.Hold(0.5f, KeyCode.UpArrow);
		Assert.Equal(start.y + 2.5f, Player.transform.position.y, 2);
	}

	// Arrows move 5 units a second on one axis at a time, the camera follows, poison slows.
	[Fact]
	public void Arrows_move_on_one_axis_with_the_camera_following() {
		Save(2, 0);
		StartLevel(2);
		Dismiss();
		Vector3 start = Player.transform.position;
		Host.Hold(0.6f, KeyCode.UpArrow);
		Assert.Equal(start.y + 3, Player.transform.position.y, 2);
		Host.Hold(0.4f, KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.DownArrow);
		Assert.Equal(start.x + 2, Player.transform.position.x, 2);
		Assert.Equal(start.y + 3, Player.transform.position.y, 2);
		Host.Hold(0.4f, KeyCode.UpArrow, KeyCode.DownArrow);
		Assert.Equal(start.y + 1, Player.transform.position.y, 2);
		Vector3 offset = Player.GetComponent<PlayerMove>().follower.transform.position - Player.transform.position;
		Assert.Equal(new Vector3(5f * Screen.width / Screen.height * 0.225f, -0.55f, -10), offset);
		Stats.AddPoison(1, 1, 3);
		Host.Hold(0.4f, KeyCode.UpArrow);
		Assert.Equal(start.y + 1 + 2 * 0.65f, Player.transform.position.y, 2);
	}

	// Z and X pick a slot, wrapping at both ends; Space fires it; the basic disc never runs out.
	[Fact]
	public void WeaponBar_selects_with_Z_and_X_and_fires_the_selected_disc() {
		Save(4, 0);
		StartLevel(4);
		Dismiss();
		Walk(3, 30);
		Walk(5, 30);
		Assert.True(Shown("[power disc]"));
		int count = int.Parse(Host.Drawn.Single(c => c.style == "blank").text);
		Host.Press(KeyCode.X);
		Assert.Equal("Power Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.Space);
		Assert.Single(Discs<PowerDisc>());
		Assert.Contains("sound shoot", Host.Events);
		Assert.Equal(count - 1 + "", Host.Drawn.Single(c => c.style == "blank").text);
		Host.Press(KeyCode.Z);
		Assert.Equal("Basic Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.Z);
		Assert.Equal("Power Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.X);
		Assert.Equal("Basic Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.Space);
		Assert.Single(Discs<BasicDisc>());
		Assert.True(Shown("∞"));
		Host.Run(1.1f);
		Assert.Empty(Named("Disc(Clone)"));
	}

	[Fact]
	public void Shield_shockwave_and_bomb_discs_work_from_the_bar() {
		Save(4, 0);
		StartLevel(4);
		Dismiss();
		Walk(3, 31);
		Walk(7, 31);
		Walk(7, 30);
		Walk(9, 30);
		Host.Press(KeyCode.X);
		Assert.Equal("Shield Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.True(Shown("[shield]"));
		Assert.Contains("sound shield", Host.Events);
		Host.Press(KeyCode.X);
		Host.Press(KeyCode.Space);
		Assert.True(Shoot.shockwave.activeSelf);
		Assert.Contains("sound shockwave", Host.Events);
		Host.Run(0.5f);
		Assert.False(Shoot.shockwave.activeSelf);
		Host.Press(KeyCode.X);
		Assert.Equal("Bomb Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.Space);
		Assert.Equal(Player.transform.position, Named("Bomb(Clone)").Single().transform.position);
		Assert.Contains("sound plantBomb", Host.Events);
	}

	// A type that runs out leaves the bar, and the selection stays on a slot that exists.
	[Fact]
	public void An_empty_disc_type_leaves_the_bar() {
		Save(2, 0);
		StartLevel(2);
		Dismiss();
		Shoot.AddDiscs("Power Discs", 1);
		Shoot.AddDiscs("Poison Discs", 1);
		Host.Press(KeyCode.X);
		Host.Press(KeyCode.Space);
		Assert.Single(Discs<PowerDisc>());
		Assert.Equal("Poison Discs", Shoot.GetCurrentDiscs());
		Host.Frame();
		Assert.False(Shown("[power disc]"));
		Host.Press(KeyCode.X);
		Assert.Equal("Basic Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.Z);
		Host.Press(KeyCode.Space);
		Assert.Single(Discs<PoisonDisc>());
		Assert.Equal("Basic Discs", Shoot.GetCurrentDiscs());
		Host.Press(KeyCode.X);
		Assert.Equal("Basic Discs", Shoot.GetCurrentDiscs());
	}

	// The bomb pool returns null once it is full and may not grow: nothing is planted, no ammo spent.
	[Fact]
	public void A_full_pool_that_may_not_grow_plants_nothing() {
		Save(2, 0);
		StartLevel(2);
		Dismiss();
		Shoot.AddDiscs("Bomb Discs", 8);
		Host.Press(KeyCode.X);
		BombPool.current.willGrow = false;
		for (int i = 0; i < 6; i++)
			Host.Press(KeyCode.Space);
		Assert.Equal(5, Named("Bomb(Clone)").Length);
		Assert.True(Shown("[bomb disc]"));
		Assert.Equal("3", Host.Drawn.Single(c => c.style == "blank").text);
		BombPool.current.willGrow = true;
		Host.Press(KeyCode.Space);
		Assert.Equal(6, Named("Bomb(Clone)").Length);
		Assert.Equal("2", Host.Drawn.Single(c => c.style == "blank").text);
	}

	// Disc power-ups fill the bar, Health restores energy, Money adds data; each goes once.
	[Fact]
	public void Powerups_give_discs_energy_and_data() {
		Save(4, 0);
		StartLevel(4);
		Dismiss();
		Stats.TakeDamage(50, false);
		Walk(3, 30);
		Walk(11, 30);
		Host.Frame();
		Assert.Equal(5, Host.Drawn.Count(c => c.style == "blank"));
		int energy = int.Parse(Energy().Substring(8));
		Assert.InRange(energy, 70, 72);
		Assert.InRange(Stats.GetMoney(), 5, 7);
		Assert.True(Shown("Data: " + Stats.GetMoney()));
		Assert.Equal(7, Host.Events.Count(e => e == "sound powerUp"));
		Assert.Empty(Named("Money"));
	}

	// Damage scaled by the difficulty, shield and poison, the HUD colours, and death.
	[Fact]
	public void Energy_takes_damage_by_the_ratio_shield_and_poison() {
		Save(4, 0, 2, 0.7f);
		StartLevel(4);
		Dismiss();
		Stats.TakeDamage(10, false);
		Host.Frame();
		Assert.Equal("Energy: 93", Energy());
		Assert.Equal(0f, Host.Drawn.Single(c => c.text == "[energy bar]").color.r);
		Stats.AddPoison(5, 0.5f, 3);
		Host.Frame();
		Assert.True(Shown("[poisoned]"));
		Host.Run(1.1f);
		Assert.Equal("Energy: 83", Energy());
		Assert.False(Shown("[poisoned]"));
		Stats.AddShieldTime(2);
		Stats.TakeDamage(10, false);
		Host.Frame();
		Assert.Equal("Energy: 83", Energy());
		Stats.TakeDamage(10, true);
		Host.Run(2.1f);
		Assert.Equal("Energy: 76", Energy());
		Assert.False(Shown("[shield]"));
		Stats.TakeDamage(80, false);
		Host.Frame();
		Assert.Equal("Energy: 20", Energy());
		Assert.Equal(0.9333f, Host.Drawn.Single(c => c.text == "[energy bar]").color.r);
		Stats.TakeDamage(30, false);
		Host.Frame();
		Assert.Equal("Menus", Host.Scene);
		Assert.True(Shown("Level Failed"));
	}

	// Every 10 data adds one energy at the start of a level.
	[Fact]
	public void Data_adds_energy_at_the_start_of_a_level() {
		Save(2, 125);
		StartLevel(2);
		Host.Run(0.2f);
		Assert.Equal("Energy: 112", Energy());
		Assert.Equal(Screen.width * 0.2f, Host.Drawn.Single(c => c.text == "[energy bar]").rect.width, 1);
	}

	// A disc breaks a box and a switch opens a door; both clear their cell of the wall grid. The
	// closed door stops the player, the opened one lets it pass.
	[Fact]
	public void Boxes_break_and_switches_open_doors() {
		Save(4, 0);
		StartLevel(4);
		Dismiss();
		Assert.Equal(-1, WallArrayMaker.current.GetWalls(4, 22, 1, 1)[0, 0]);
		Host.Press(KeyCode.RightArrow);
		Host.Press(KeyCode.Space);
		Host.Run(0.5f);
		Assert.Contains("sound breakBox", Host.Events);
		Assert.Equal(0, WallArrayMaker.current.GetWalls(4, 22, 1, 1)[0, 0]);
		Assert.Equal(2, Named("Box").Length);
		Assert.Equal(-1, WallArrayMaker.current.GetWalls(14, 35, 1, 1)[0, 0]);
		Walk(12, 20);
		Walk(12, 35);
		Walk(16, 35);
		Assert.Equal(13.1f, Player.transform.position.x, 2);
		Walk(10, 35);
		Host.Frame();
		Assert.Contains("sound button", Host.Events);
		Assert.Equal(0, WallArrayMaker.current.GetWalls(14, 35, 1, 1)[0, 0]);
		Assert.DoesNotContain(Named("Door"), d => d.transform.position.x == 14);
		Walk(16, 35);
		Assert.Equal(16, Player.transform.position.x, 2);
	}

	// An arrow notifier points the arrow at its target once; far away the arrow circles the player.
	[Fact]
	public void ArrowNotify_points_the_arrow_at_its_target() {
		Save(5, 0);
		StartLevel(5);
		Dismiss();
		Assert.Empty(Named("ObjectiveArrow"));
		Player.transform.position = new Vector3(7.7f, 2, 0);
		Host.Run(0.1f);
		Assert.Empty(Named("ArrowNotify"));
		Transform arrow = Named("ObjectiveArrow").Single().transform;
		Assert.Equal(new Vector3(14.5f, 2, 0), arrow.GetComponent<ObjectiveArrow>().targetLocation.transform.position);
		Assert.Equal(new Vector3(7.7f + 1.7f, 2, 0), arrow.position);
		Assert.Equal(90, arrow.eulerAngles.z, 2);
		Player.transform.position = new Vector3(12, 2, 0);
		Host.Frame();
		Assert.Equal(new Vector3(14.5f, 2.6f, 0), arrow.position);
	}
}
