using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies, their pathfinding, spawners and the boss fight.
public class EnemyTests : Play {

	static GameObject[] Enemies<T>() where T : Component {
		return Named("Enemy(Clone)").Where(e => e.GetComponent<T>() != null).ToArray();
	}

	static float Distance(GameObject a, GameObject b) {
		return (a.transform.position - b.transform.position).magnitude;
	}

	// Starts a new game; the tutorial's bug spawner is the one in Level1.
	static void Level1() {
		Click("New Game");
		Click("Hard");
		Click("Okay");
		Host.Run(2);
	}

	// The bug hunts the player, shocks (energy, sound, push) and backs off.
	[Fact]
	public void SurgeAI_chases_shocks_and_backs_off() {
		Level1();
		Player.transform.position = new Vector3(6.5f, 2.5f, 0);
		Assert.True(RunUntil(() => Host.Events.Contains("sound shock"), 20));
		GameObject bug = Enemies<SurgeAI>().OrderBy(e => Distance(e, Player)).First();
		Assert.True(Player.rigidbody2D.velocity.magnitude > 10);
		Assert.NotEqual("Energy: 100", Energy());
		Vector3 shockedAt = Player.transform.position, bugAt = bug.transform.position;
		Host.Run(0.3f);
		Assert.True((bug.transform.position - shockedAt).magnitude > (bugAt - shockedAt).magnitude + 0.5f);
		Assert.True(Shown("Watch out! If a bug is shocking you"));
	}

	// A bug disarmed in the middle of its shock leaves no live pulse, and pays its data.
	[Fact]
	public void A_disarmed_bug_leaves_no_pulse_behind() {
		Level1();
		Player.GetComponent<PlayerStats>().AddShieldTime(60);
		Player.transform.position = new Vector3(6.5f, 2.5f, 0);
		Assert.True(RunUntil(() => Named("Pulse(Clone)").Length > 0, 20));
		GameObject bug = Enemies<SurgeAI>().OrderBy(e => Distance(e, Player)).First();
		bug.GetComponent<BasicEnemy>().TakeDamage(1000);
		Host.Frame();
		Assert.False(bug.activeSelf);
		Assert.Empty(Named("Pulse(Clone)"));
		Assert.Equal(3, Player.GetComponent<PlayerStats>().GetMoney());
	}

	// The charger runs at the player and hits, its health bar shrinks, and it explodes when disarmed.
	[Fact]
	public void FragmenterAI_charges_hits_and_explodes() {
		Save(4, 0);
		StartLevel(4);
		Dismiss();
		Player.transform.position = new Vector3(19.5f, 32.5f, 0);
		Assert.True(RunUntil(() => Host.Events.Contains("sound takeDamage"), 20));
		Assert.NotEqual("Energy: 100", Energy());
		GameObject charger = Enemies<FragmenterAI>().OrderBy(e => Distance(e, Player)).First();
		Assert.True(Distance(charger, Player) < 1.5f);
		charger.GetComponent<BasicEnemy>().TakeDamage(55);
		Assert.Equal(0.5f, charger.GetComponentInChildren<EnemyHealthBar>().transform.localScale.x, 3);
		Host.Events.Clear();
		charger.GetComponent<BasicEnemy>().TakeDamage(100);
		Assert.False(charger.activeSelf);
		Assert.Equal(new[] { "sound disarmEnemy", "sound explosion" }, Host.Events);
		Assert.Equal(5, Player.GetComponent<PlayerStats>().GetMoney());
	}

	// The adware gets in line with the player and shoots enemy discs.
	[Fact]
	public void AdwareAI_shoots_discs_at_the_player() {
		Save(2, 0);
		StartLevel(2);
		Dismiss();
		Player.transform.position = new Vector3(3, 52, 0);
		Assert.True(RunUntil(() => Host.Events.Contains("sound takeDamage"), 30));
		Assert.NotEmpty(Enemies<AdwareAI>());
		Assert.NotEqual("Energy: 100", Energy());
		// One that stands in line and shoots grows likelier to move with each shot once the player steps off
		// its line, and by the 17th roll it is sure to. With this seed, odds kept at the base rate would leave
		// it standing past 38 s.
		Player.GetComponent<PlayerStats>().AddShieldTime(100);
		Player.transform.position = new Vector3(10, 57, 0);
		GameObject adware = null;
		Vector3 at = Vector3.one;
		for (int still = 0, i = 0; still < 3 && i < 100; i++) {
			GameObject next = Enemies<AdwareAI>().FirstOrDefault(e => InLine(e) && Distance(e, Player) > 2.5f);
			still = next != null && next == adware && (next.transform.position - at).magnitude == 0 ? still + 1 : 0;
			adware = next;
			at = next == null ? at : next.transform.position;
			Host.Run(0.3f);
		}
		Player.transform.position = at + new Vector3(2, -2, 0);
		UnityEngine.Random.seed = 3;
		Assert.True(RunUntil(() => (adware.transform.position - at).magnitude > 0, 38));
	}

	static bool InLine(GameObject enemy) {
		Vector3 player = Player.transform.position, at = enemy.transform.position;
		return Mathf.RoundToInt(player.x) == Mathf.RoundToInt(at.x) ^ Mathf.RoundToInt(player.y) == Mathf.RoundToInt(at.y);
	}

	// The boot infector shoots motion bombs that stop and arm.
	[Fact]
	public void BootInfectorAI_shoots_motion_bombs() {
		Save(3, 0);
		StartLevel(3);
		Dismiss();
		Player.transform.position = new Vector3(-41.5f, 17, 0);
		Assert.True(RunUntil(() => Named("EnemyBomb(Clone)").Any(b => b.transform.localScale.x == 2.25f), 30));
		Assert.NotEmpty(Enemies<BootInfectorAI>());
	}

	// Pathfinding steps round walls, and finds no way when the gap lies beyond its margin.
	[Fact]
	public void Pathfinding_goes_round_walls_on_the_grid() {
		Save(6, 0);
		StartLevel(6);
		GameObject enemy = EnemyPool.current.GetPooledObject();
		enemy.transform.position = new Vector3(22, 6, 0);
		enemy.SetActive(true);
		BasicEnemy basic = enemy.GetComponent<BasicEnemy>();
		Assert.False(basic.SetWaypointsToTarget(22, 10, 0, 2));
		Assert.True(basic.SetWaypointsToTarget(22, 10, 0, 4));
		List<Waypoint> route = basic.GetWaypoints().Where(w => w.active).ToList();
		Assert.Contains(route, w => w.y == 8 && (w.x == 25 || w.x == 26));
		Assert.All(route, w => Assert.Equal(0, WallArrayMaker.current.GetWalls((int)w.x, (int)w.y, 1, 1)[0, 0]));
		Assert.Equal(new Vector2(22, 10), new Vector2(route.Last().x, route.Last().y));
		for (int i = 1; i < route.Count; i++)
			Assert.Equal(1, System.Math.Abs(route[i].x - route[i - 1].x) + System.Math.Abs(route[i].y - route[i - 1].y));
	}

	// Waypoints are walked in the order they were added, and only 20 fit.
	[Fact]
	public void Waypoints_are_walked_in_order() {
		Save(6, 0);
		StartLevel(6);
		GameObject enemy = EnemyPool.current.GetPooledObject();
		enemy.SetActive(true);
		WaypointSystem waypoints = enemy.GetComponent<WaypointSystem>();
		for (int i = 1; i <= 21; i++)
			waypoints.AddWaypoint(i, 0);
		Assert.Equal(20, waypoints.GetWaypoints().Count(w => w.active));
		Assert.Equal(20, waypoints.GetWaypoints()[19].x);
		waypoints.MoveTowardWaypoint(5);
		Assert.Equal(1, waypoints.GetWaypoints()[0].x);
		enemy.transform.position = new Vector3(0.95f, 0, 0);
		waypoints.MoveTowardWaypoint(5);
		Assert.Equal(2, waypoints.GetWaypoints()[0].x);
		Assert.Equal(19, waypoints.GetWaypoints().Count(w => w.active));
	}

	// The spawner makes enemies of its class near the player; broken, it opens its doors once
	// its enemies are gone, and the opened exit door points the arrow at the exit.
	[Fact]
	public void Spawner_spawns_and_opens_its_doors_after_its_enemies() {
		Save(4, 0);
		StartLevel(4);
		Dismiss();
		GameObject spawner = Named("Spawner").Single();
		Player.GetComponent<PlayerStats>().AddShieldTime(60);
		Player.transform.position = new Vector3(19.5f, 31.5f, 0);
		Assert.True(RunUntil(() => Enemies<FragmenterAI>().Length == 1, 5));
		spawner.GetComponent<BasicEnemy>().TakeDamage(1000);
		Host.Frame();
		Assert.Null(spawner.GetComponent<SpriteRenderer>().sprite);
		Assert.False(spawner.transform.GetChild(0).gameObject.activeSelf);
		Assert.Null(spawner.GetComponent<BoxCollider2D>());
		Host.Run(4);
		Assert.Single(Named("Enemy(Clone)"));
		Assert.Contains(Named("Door"), d => d.transform.position.x == 23.5f);
		Named("Enemy(Clone)").Single().GetComponent<BasicEnemy>().TakeDamage(1000);
		Host.Run(0.1f);
		Assert.True(spawner == null);
		Assert.DoesNotContain(Named("Door"), d => d.transform.position.x == 23.5f);
		Assert.Equal(new Vector3(24.5f, 39.5f, 0), One<ObjectiveArrow>().targetLocation.transform.position);
		Assert.Equal(10 + 5, Player.GetComponent<PlayerStats>().GetMoney());
	}

	// The single spawn trigger releases its marked enemies once; with both disarmed the captives
	// come out, talk, open the exit and let the player go.
	[Fact]
	public void Single_spawns_guard_the_captives_of_level_5() {
		Save(5, 0);
		StartLevel(5);
		Dismiss();
		Player.GetComponent<PlayerStats>().AddShieldTime(60);
		Player.transform.position = new Vector3(18.75f, 17, 0);
		Host.Run(0.1f);
		Assert.Equal(2, Enemies<FragmenterAI>().Length);
		Assert.Empty(Named("SingleEnemySpawn"));
		Assert.Empty(Named("SingleInstanceSpawn"));
		foreach (GameObject enemy in Enemies<FragmenterAI>())
			enemy.GetComponent<BasicEnemy>().TakeDamage(1000);
		Host.Run(2);
		Assert.True(Shown("Thank goodness! You saved us!"));
		Assert.True(Player.GetComponent<PlayerMove>().GetFrozen());
		Host.Press(KeyCode.Space);
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
		Assert.False(Player.GetComponent<PlayerMove>().GetFrozen());
		Walk(21, 21.7f);
		Walk(23, 21.7f);
		Assert.Equal("Menus", Host.Scene);
		Assert.True(Shown("What do malicious tracking cookies do?"));
	}

	// Enters the boss room: the music changes, the room closes and the fight begins.
	static WebnetBossAI EnterBossRoom() {
		Save(6, 0, 3, 0.2f);
		StartLevel(6);
		Dismiss();
		Player.transform.position = new Vector3(25.5f, 10, 0);
		Host.Frame();
		Assert.Contains("sound boss music", Host.Events);
		Assert.Equal(2, Named("Wall").Count(w => w.transform.position.y == 8 && w.transform.position.x >= 25 && w.transform.position.x <= 26));
		return One<WebnetBossAI>();
	}

	// The boss: discs while turning, then bombs, then the charge, then a lowered fence and energy balls.
	[Fact]
	public void Boss_runs_its_stages_in_order() {
		WebnetBossAI boss = EnterBossRoom();
		Vector3 home = boss.transform.position;
		float angle = boss.transform.eulerAngles.z;
		float discs = -1, bombs = -1, moved = -1, lowered = -1, ball = -1, raised = -1;
		for (int frame = 0; frame < 1500 && raised < 0; frame++) {
			Host.Frame();
			float t = frame * Host.Step;
			if (discs < 0 && Named("Disc(Clone)").Any(d => d.GetComponent<EnemyDisc>().enabled))
				discs = t;
			if (bombs < 0 && Named("EnemyBomb(Clone)").Length > 0)
				bombs = t;
			if (moved < 0 && (boss.transform.position - home).magnitude > 0.5f)
				moved = t;
			if (lowered < 0 && boss.fences.Any(f => !f.activeSelf))
				lowered = t;
			if (ball < 0 && Named("FireBall(Clone)").Any(b => b.GetComponent<BossEnergyBall>().enabled && !b.GetComponent<SpamBotFireBall>().enabled))
				ball = t;
			if (lowered > 0 && boss.fences.All(f => f.activeSelf))
				raised = t;
			if (frame == 50)
				Assert.NotEqual(angle, boss.transform.eulerAngles.z);
		}
		Assert.InRange(discs, 0, 1);
		Assert.InRange(bombs, 6, 7);
		Assert.InRange(moved, 12.5f, 14);
		Assert.InRange(lowered, moved, 19.5f);
		Assert.InRange(ball, lowered, lowered + 0.1f);
		Assert.InRange(raised, lowered + 6.9f, lowered + 7.1f);
	}

	// Discs stop at the boss's fences; through a lowered fence they wear the centre down, and the
	// disarmed boss opens the way to the exit and pays its data.
	[Fact]
	public void Boss_is_disarmed_through_a_lowered_fence() {
		WebnetBossAI boss = EnterBossRoom();
		Transform bar = boss.GetComponentInChildren<EnemyHealthBar>().transform;
		Player.transform.position = boss.transform.position + new Vector3(0, -4, 0);
		Host.Press(KeyCode.UpArrow);
		for (int i = 0; i < 5; i++) {
			Host.Press(KeyCode.Space);
			Host.Run(0.1f);
		}
		Host.Run(0.5f);
		Assert.Equal(1f, bar.localScale.x);
		Assert.True(RunUntil(() => boss.fences.Any(f => !f.activeSelf), 30));
		Vector3 side = boss.fences.Single(f => !f.activeSelf).transform.position - boss.transform.position;
		Player.transform.position = boss.transform.position + side.normalized * 4;
		Host.Press(side.x > 0.5f ? KeyCode.LeftArrow : side.x < -0.5f ? KeyCode.RightArrow : side.y > 0 ? KeyCode.DownArrow : KeyCode.UpArrow);
		Assert.True(RunUntil(() => {
			Host.Press(KeyCode.Space);
			Host.Run(0.1f);
			return !boss.gameObject.activeSelf;
		}, 6));
		Assert.Contains("sound disarmEnemy", Host.Events);
		Assert.Equal(60, Player.GetComponent<PlayerStats>().GetMoney());
		Host.Frame();
		Assert.DoesNotContain(Named("Door"), d => d.transform.position.y == 22);
		Assert.Equal(new Vector3(25, 23.5f, 0), One<ObjectiveArrow>().targetLocation.transform.position);
	}
}
