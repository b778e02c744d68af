/*
 * Builds each scene by creating GameObjects, adding the game's components and setting their public
 * fields. Register maps each scene name to a builder; Program then loads "Menus" by that name.
 * Every level builder starts with Level, which creates the shared objects and sets the static
 * player and cam. Door, Actor and Level6 read those statics, so they must run after Level. The
 * helpers come in two layers: Make, Tile, Trigger, Child and Prefab create objects, and Door,
 * Exit, Switch, Spawner, Marker, Notify and ProgressDoor connect them through the doors lists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Stand-ins of the scenes the engine would load. Each builder creates, wires and places the game's own
// scripts as the scene would, with blank placeholder art (named textures and sprites). Walls are whole
// tiles, so the wall grid of WallArrayMaker sees them.
public static class Scenes {

	/// <summary>
	/// Reassigned by every Level call and read by Door and Actor; Menus leaves it as it was.
	/// </summary>
	static GameObject player;
	/// <summary>
	/// Set by Level; Level6 gives it to the BossSpawner.
	/// </summary>
	static GameObject cam;

	public static void Register() {
		Host.RegisterScene("Menus", Menus);
		Host.RegisterScene("Level1", Level1);
		Host.RegisterScene("Level2", Level2);
		Host.RegisterScene("Level3", Level3);
		Host.RegisterScene("Level4", Level4);
		Host.RegisterScene("Level5", Level5);
		Host.RegisterScene("Level6", Level6);
	}

	/// <summary>
	/// Puts the object at z 0, sets the tag only when one is given, and adds the components in the
	/// order they are listed.
	/// </summary>
	static GameObject Make(string name, float x, float y, string tag, params Type[] types) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		foreach (Type type in types)
			go.AddComponent(type);
		return go;
	}

	static T Get<T>(GameObject go) where T : class {
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Copies the arguments into a new list for the List&lt;GameObject&gt; fields; with no
	/// arguments the list is empty, as for the switch with no doors in Level1.
	/// </summary>
	static List<GameObject> List(params GameObject[] objects) {
		return new List<GameObject>(objects);
	}

	/// <summary>
	/// Parents the object first, then sets localPosition, so (0, 0) puts the child on its parent.
	/// </summary>
	static GameObject Child(GameObject parent, string name, float x, float y, params Type[] types) {
		GameObject go = Make(name, 0, 0, null, types);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The circle trigger is centred on the object; pickups, notify points, releases and exits all
	/// use it.
	/// </summary>
	static GameObject Trigger(string name, float x, float y, float radius, params Type[] types) {
		GameObject go = Make(name, x, y, null, types);
		CircleCollider2D area = go.AddComponent<CircleCollider2D>();
		area.isTrigger = true;
		area.radius = radius;
		return go;
	}

	// A solid one-tile object with a sprite.
	static GameObject Tile(string name, float x, float y, string tag, params Type[] types) {
		GameObject go = Make(name, x, y, tag, types);
		// A default BoxCollider2D with no size set.
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	// The wall tiles around a rectangle, leaving out the gaps.
	static void Walls(int x0, int y0, int x1, int y1, params int[] gaps) {
		for (int x = x0; x <= x1; x++) {
			for (int y = y0; y <= y1; y++) {
				bool gap = false;
				for (int i = 0; i < gaps.Length; i += 2)
					gap |= gaps[i] == x && gaps[i + 1] == y;
				if ((x == x0 || x == x1 || y == y0 || y == y1) && !gap)
					Make("Wall", x, y, "Wall", typeof(BoxCollider2D));
			}
		}
	}

	// A few breakable boxes.
	static void Boxes(float x, float y) {
		// Three boxes in an L: (x, y), (x+1, y) and (x, y+1).
		Tile("Box", x, y, "Box");
		Tile("Box", x + 1, y, "Box");
		Tile("Box", x, y + 1, "Box");
	}

	static GameObject Door(float x, float y, int conditions) {
		// Tagged "Wall", so WebnetBossAI.HitObject ends a charge against it; it is named "Door",
		// so Program lists it. In these scenes, conditions matches the number of switches,
		// spawners or markers that list the door.
		Door door = Get<Door>(Tile("Door", x, y, "Wall", typeof(Door)));
		door.conditionsToUnlock = conditions;
		door.player = player;
		return door.gameObject;
	}

	// The exit port one step beyond its door, walled in on its other three sides; the opened door points the
	// arrow at it.
	static GameObject Exit(int level, float x, float y, float dx, float dy, int conditions) {
		// The port sits one step (dx, dy) past the door. For Exit(2, -6.5, 61.5, -1, 0, 2) the
		// port is at (-7.5, 61.5), and the three walls go to (-8.5, 61.5), (-7.5, 60.5) and (-7.5,
		// 62.5).
		Get<LevelExit>(Trigger("Exit", x + dx, y + dy, 0.5f, typeof(LevelExit))).level = level;
		// Normalizing keeps the walls one tile from the port even when the step is longer, as with
		// Level6's 1.5.
		Vector2 on = new Vector2(dx, dy).normalized;
		Make("Wall", x + dx + on.x, y + dy + on.y, "Wall", typeof(BoxCollider2D));
		// Swapping the components of the unit step gives the two side tiles, at right angles to
		// the step.
		Make("Wall", x + dx + on.y, y + dy + on.x, "Wall", typeof(BoxCollider2D));
		Make("Wall", x + dx - on.y, y + dy - on.x, "Wall", typeof(BoxCollider2D));
		GameObject door = Door(x, y, conditions);
		Get<Door>(door).optionalObjectiveArrowLocation = new Vector2(x + dx, y + dy);
		return door;
	}

	static void Switch(float x, float y, params GameObject[] doors) {
		// The pressed sprite replaces the switch sprite. The doors list may be empty, as at
		// Level1's (18.7, 3.5).
		GameObject go = Make("Switch", x, y, null, typeof(Switch), typeof(SpriteRenderer));
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		Get<Switch>(go).deadSwitch = new Sprite("pressed switch");
		Get<Switch>(go).doors = List(doors);
	}

	static GameObject Powerup(string type, float x, float y) {
		Powerup powerup = Get<Powerup>(Trigger(type, x, y, 0.3f, typeof(Powerup), typeof(SpriteRenderer)));
		powerup.type = type;
		// Health gives 20 to 23, Money 5 to 8, and every disc kind 3 to 6. The object is named
		// after its type, so Program prints "Power Discs" and so on.
		powerup.minAdd = type == "Health" ? 20 : type == "Money" ? 5 : 3;
		powerup.maxAdd = powerup.minAdd + 3;
		return powerup.gameObject;
	}

	// One of each kind in a row.
	static void Powerups(float x, float y) {
		// The items go one tile apart in this order: Powerups(20, -3) puts Money at (26, -3).
		string[] kinds = { "Power Discs", "Poison Discs", "Shield Discs", "Shockwave Discs", "Bomb Discs", "Health", "Money" };
		for (int i = 0; i < kinds.Length; i++)
			Powerup(kinds[i], x + i, y);
	}

	static GameObject Spawner(string enemy, float x, float y, params GameObject[] doors) {
		// Tagged "Enemy", and carries both BasicEnemy and Spawner, which have their own doors
		// lists. Every spawner gets the same timing, count, range, bounds, health and reward; only
		// the enemy script name, its sprite and the doors change.
		GameObject go = Tile("Spawner", x, y, "Enemy", typeof(BasicEnemy), typeof(Spawner));
		Child(go, "HealthBar", 0, 0, typeof(EnemyHealthBar), typeof(SpriteRenderer));
		Child(go, "SpawnerGlow", 0, 0, typeof(SpriteRenderer));
		Spawner spawner = Get<Spawner>(go);
		spawner.enemyScriptName = enemy;
		spawner.enemySprite = new Sprite(enemy);
		spawner.spawnInterval = 3;
		spawner.maxCount = 3;
		spawner.spawnRange = 9;
		spawner.lowerBound = new Vector2(-2.5f, -2.5f);
		spawner.upperBound = new Vector2(2.5f, 2.5f);
		spawner.health = 150;
		spawner.moneyReward = 10;
		spawner.doors = List(doors);
		return go;
	}

	// A marker that spawns its enemy, with these doors, when a trigger releases it.
	static GameObject Marker(string enemy, float x, float y, params GameObject[] doors) {
		// Has no collider; the enemy sprite is named after the script, as for spawners.
		SingleEnemySpawn marker = Get<SingleEnemySpawn>(Make("SingleEnemySpawn", x, y, null, typeof(SingleEnemySpawn)));
		marker.enemyScriptName = enemy;
		marker.enemySprite = new Sprite(enemy);
		marker.doors = List(doors);
		return marker.gameObject;
	}

	// Releases the markers' enemies when the player steps in.
	static void Release(float x, float y, float radius, params GameObject[] markers) {
		// One trigger can release several markers: Level1's switch at (18.7, 3.5) releases four at
		// once.
		Get<SingleInstanceSpawn>(Trigger("SingleInstanceSpawn", x, y, radius, typeof(SingleInstanceSpawn))).singleEnemySpawns = List(markers);
	}

	// A guide: walks its waypoints at the given speed; its player field, where it has one, is the player.
	static GameObject Actor(Type type, float x, float y, float speed) {
		// The type must be a CutsceneActor component, because speed is set through that type. The
		// player field is found by its public name; a type without that field gets no player. This
		// reads the static player, so Level must run first.
		GameObject go = Make(type.Name, x, y, "Friend", type, typeof(WaypointSystem), typeof(Animator), typeof(CircleCollider2D), typeof(SpriteRenderer));
		Get<CircleCollider2D>(go).radius = 0.4f;
		Get<CutsceneActor>(go).speed = speed;
		FieldInfo field = type.GetField("player");
		if (field != null)
			field.SetValue(Get<CutsceneActor>(go), player);
		return go;
	}

	// Moves the actor to a stage: when it arrives here itself, or, as a separate trigger, when anyone does.
	static void Notify(GameObject actor, int stage, float x, float y, bool separate) {
		// Separate triggers get a wider radius (0.6) than the actor's own arrival points (0.3).
		// The stage number goes into the name, and one stage can have several points, like
		// Level2's yellow stage 4.
		CutsceneActorNotify notify = Get<CutsceneActorNotify>(Trigger("Notify" + stage, x, y, separate ? 0.6f : 0.3f, typeof(CutsceneActorNotify)));
		notify.actor = actor;
		notify.stage = stage;
		notify.separateTrigger = separate;
	}

	/// <summary>
	/// Created at the origin with no collider. It is listed in doors lists, and its conditions
	/// count the listers: lastTalk in Level2 needs 2, one for each AdwareAI spawner.
	/// </summary>
	static GameObject NotifyDoor(GameObject actor, int stage, int conditions) {
		CutsceneActorNotifyDoor notify = Get<CutsceneActorNotifyDoor>(Make("NotifyDoor" + stage, 0, 0, null, typeof(CutsceneActorNotifyDoor)));
		notify.actor = actor;
		notify.stage = stage;
		notify.conditionsToUnlock = conditions;
		return notify.gameObject;
	}

	static void ArrowNotify(float x, float y, float targetX, float targetY) {
		Get<ObjectiveArrowNotify>(Trigger("ArrowNotify", x, y, 1, typeof(ObjectiveArrowNotify))).target = new Vector2(targetX, targetY);
	}

	static void Sounds() {
		GameObject go = Make("SoundEffects", 0, 0, null, typeof(SoundEffects));
		// Each public instance field declared on SoundEffects gets its own child AudioSource named
		// after the field. Inherited fields are skipped, and a field that does not take an
		// AudioSource makes SetValue throw.
		foreach (FieldInfo field in typeof(SoundEffects).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			field.SetValue(Get<SoundEffects>(go), Get<AudioSource>(Child(go, field.Name, 0, 0, typeof(AudioSource))));
	}

	static GameObject Prefab(string name, string tag, float radius, bool trigger, params Type[] types) {
		// The template is made inactive. A pool builds copies from it.
		GameObject go = Make(name, 0, 0, tag, types);
		go.AddComponent<CircleCollider2D>().radius = radius;
		Get<CircleCollider2D>(go).isTrigger = trigger;
		go.AddComponent<SpriteRenderer>();
		go.SetActive(false);
		return go;
	}

	static void Pool(Type type, GameObject prefab, int amount) {
		GenericPool pool = Get<GenericPool>(Make(type.Name, 0, 0, null, type));
		pool.pooledObject = prefab;
		pool.pooledAmount = amount;
		// Every pool here may grow past its starting amount.
		pool.willGrow = true;
	}

	static void Pools() {
		// One disc template carries all four disc scripts, so every pooled disc has each kind on
		// it.
		GameObject disc = Prefab("Disc", null, 0.25f, true, typeof(BasicDisc), typeof(PowerDisc), typeof(PoisonDisc), typeof(EnemyDisc));
		foreach (BasicDisc kind in disc.GetComponents<BasicDisc>()) {
			kind.speed = 10;
			kind.damage = 20;
			kind.discSprite = new Sprite(kind.GetType().Name);
		}
		// These values follow the shared loop, which would otherwise overwrite them for any kind
		// it reaches.
		Get<PowerDisc>(disc).speed = 15;
		Get<PowerDisc>(disc).damage = 35;
		Get<PoisonDisc>(disc).damage = 40;
		Get<PoisonDisc>(disc).timeInterval = 0.5f;
		Get<PoisonDisc>(disc).repititions = 5;
		Pool(typeof(DiscPool), disc, 20);
		Bomb bomb = Get<Bomb>(Prefab("Bomb", null, 0.4f, true, typeof(Bomb)));
		bomb.damage = 60;
		bomb.bombRadius = 2;
		bomb.playerBomb = new Sprite("bomb");
		Pool(typeof(BombPool), bomb.gameObject, 5);
		BootInfectorBomb enemyBomb = Get<BootInfectorBomb>(Prefab("EnemyBomb", null, 0.25f, true, typeof(BootInfectorBomb)));
		enemyBomb.speed = 6;
		enemyBomb.acceleration = -5;
		enemyBomb.damage = 15;
		enemyBomb.discSprite = new Sprite("moving bomb");
		enemyBomb.enemyBomb = new Sprite("armed bomb");
		Pool(typeof(EnemyBombPool), enemyBomb.gameObject, 10);
		// Both ball scripts share one template; WebnetBossAI.ShootEnergyBall turns every script
		// off and then turns BossEnergyBall back on.
		GameObject ball = Prefab("FireBall", null, 0.3f, true, typeof(BossEnergyBall), typeof(SpamBotFireBall));
		Get<BossEnergyBall>(ball).growSpeed = 0.2f;
		Get<BossEnergyBall>(ball).discSprite = new Sprite("energy ball");
		Get<SpamBotFireBall>(ball).growSpeed = 0.5f;
		Get<SpamBotFireBall>(ball).discSprite = new Sprite("fireball");
		Pool(typeof(FireBallPool), ball, 10);
		Pool(typeof(PulsePool), Prefab("Pulse", "Pulse", 1.2f, true, typeof(SurgePulse)), 5);
		// Made with Make, not Prefab, so the effect has no collider and has to be made inactive
		// here.
		GameObject effect = Make("Effect", 0, 0, null, typeof(EffectControl), typeof(Animator), typeof(SpriteRenderer));
		effect.SetActive(false);
		Pool(typeof(EffectsPool), effect, 20);
		// Not a trigger, so pooled enemies collide with solid objects. Each one has its own health
		// bar child.
		GameObject enemy = Prefab("Enemy", "Enemy", 0.4f, false, typeof(BasicEnemy), typeof(WaypointSystem), typeof(Rigidbody2D));
		Get<WaypointSystem>(enemy).timeLimit = true;
		Child(enemy, "HealthBar", 0, 0, typeof(EnemyHealthBar), typeof(SpriteRenderer));
		Pool(typeof(EnemyPool), enemy, 6);
	}

	// What every level holds: camera, sounds, pools, player, walls, arrow, talk icon and start message. The
	// tutorial has no start message: TutorialControl freezes the player itself and frees moving and shooting
	// one at a time, which the message's Space would undo.
	static void Level(string message, float x, float y, int x0, int y0, int x1, int y1, bool tutorial) {
		// The camera starts on the player's spawn point. Sounds and pools exist before the player
		// is created.
		cam = Make("Main Camera", x, y, null, typeof(Camera), typeof(AudioSource));
		Get<AudioSource>(cam).clip = new AudioClip("level music");
		Sounds();
		Pools();
		player = Make("Player", x, y, "Player", typeof(PlayerMove), typeof(PlayerShoot), tutorial ? typeof(PlayerStatsTutorial) : typeof(PlayerStats),
			typeof(Animator), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
		Get<PlayerMove>(player).follower = cam;
		Get<Rigidbody2D>(player).drag = 10;
		Get<CircleCollider2D>(player).radius = 0.4f;
		PlayerShoot shoot = Get<PlayerShoot>(player);
		shoot.basicDisc = new Texture("basic disc");
		shoot.powerDisc = new Texture("power disc");
		shoot.poisonDisc = new Texture("poison disc");
		shoot.shieldDisc = new Texture("shield disc");
		shoot.shockwaveDisc = new Texture("shockwave disc");
		shoot.bombDisc = new Texture("bomb disc");
		shoot.infinity = "∞";
		// A trigger child of radius 2.5; it starts inactive.
		shoot.shockwave = Child(player, "Shockwave", 0, 0, typeof(Shockwave), typeof(Animator), typeof(CircleCollider2D));
		Get<CircleCollider2D>(shoot.shockwave).isTrigger = true;
		Get<CircleCollider2D>(shoot.shockwave).radius = 2.5f;
		Get<Shockwave>(shoot.shockwave).existTime = 0.4f;
		Get<Shockwave>(shoot.shockwave).damage = 35;
		shoot.shockwave.SetActive(false);
		PlayerStats stats = Get<PlayerStats>(player);
		stats.healthBar = new Texture("energy bar");
		stats.dataBar = new Texture("data bar");
		stats.shieldIcon = new Texture("shield");
		stats.poisonedIcon = new Texture("poisoned");
		WallArrayMaker grid = Get<WallArrayMaker>(Make("WallArrayMaker", 0, 0, null, typeof(WallArrayMaker)));
		// The grid is a square whose side is the larger span plus one, shifted so the lowest
		// corner becomes (0, 0). Level1 spans x -14..29 and y -10..31, which gives size 44,
		// xOffset 14 and yOffset 10.
		grid.levelSizeX = grid.levelSizeY = Math.Max(x1 - x0, y1 - y0) + 1;
		grid.xOffset = -x0;
		grid.yOffset = -y0;
		Walls(x0, y0, x1, y1);
		ObjectiveArrow arrow = Get<ObjectiveArrow>(Make("ObjectiveArrow", x, y, null, typeof(ObjectiveArrow), typeof(SpriteRenderer)));
		// The target object starts on the player.
		arrow.targetLocation = Make("ObjectiveTarget", x, y, null);
		arrow.player = player;
		Make("TalkIcon", x, y, null, typeof(TalkIcon), typeof(SpriteRenderer));
		if (tutorial)
			return;
		LevelStartMessage start = Get<LevelStartMessage>(Make("LevelStartMessage", x, y, null, typeof(LevelStartMessage)));
		start.message = message;
		start.player = player;
	}

	static void Menus() {
		// Menus does not call Level, so it has no player, pools or wall grid, only GameControl,
		// the sounds and five menu particles.
		Make("Main Camera", 0, 0, null, typeof(Camera));
		GameControl control = Get<GameControl>(Make("GameControl", 0, 0, null, typeof(GameControl)));
		control.skin = new GUISkin();
		control.instructionGraphic = new Texture("instructions");
		control.initialHealth = 100;
		Sounds();
		for (int i = 0; i < 5; i++)
			Make("MenuParticle", 0, 0, null, typeof(MenuParticle), typeof(WaypointSystem), typeof(SpriteRenderer));
	}

	// A tutorial trigger that moves TutorialControl to a stage when the player steps in.
	static void Progress(GameObject tutorial, int stage, float x, float y) {
		TutorialUpdate update = Get<TutorialUpdate>(Trigger("TutorialUpdate" + stage, x, y, 1, typeof(TutorialUpdate)));
		update.tutorialControl = tutorial;
		update.tutorialProgress = stage;
	}

	static GameObject ProgressDoor(GameObject tutorial, int stage, int conditions) {
		// Created at the origin with no collider; its conditions count the triggers that list it,
		// like NotifyDoor for cutscenes.
		TutorialUpdateDoorTrigger door = Get<TutorialUpdateDoorTrigger>(Make("TutorialDoor" + stage, 0, 0, null, typeof(TutorialUpdateDoorTrigger)));
		door.tutorialControl = tutorial;
		door.tutorialProgress = stage;
		door.conditionsToUnlock = conditions;
		return door.gameObject;
	}

	static void Level1() {
		Level(null, -10.5f, 13.5f, -14, -10, 29, 31, true);
		// The player also gets waypoints and Level1Player at speed 2.5.
		player.AddComponent<WaypointSystem>();
		player.AddComponent<Level1Player>().speed = 2.5f;
		GameObject red = Actor(typeof(Level1Red), -4.7f, 13.2f, 3.5f);
		GameObject blue = Actor(typeof(Level1Blue), -9.6f, 14.1f, 2.5f);
		TutorialControl control = Get<TutorialControl>(Make("TutorialControl", 0, 0, null, typeof(TutorialControl)));
		GameObject tutorial = control.gameObject;
		control.player = player;
		control.red = red;
		control.blue = blue;
		// TutorialControl reaches the player through PlayerStatsTutorial and reaches Blue
		// directly, and it holds red and blue itself.
		Get<PlayerStatsTutorial>(player).tutorialControl = tutorial;
		Get<Level1Blue>(blue).tutorialControl = tutorial;
		Notify(blue, 1, -6.6f, 14.1f, false);
		Notify(blue, 3, -12f, 14.7f, false);
		Progress(tutorial, 12, 0.5f, 14.5f);
		// One switch both moves the tutorial to stage 13 and opens the door at (4.5, 19).
		Switch(4.5f, 14.5f, ProgressDoor(tutorial, 13, 1), Door(4.5f, 19, 1));
		Progress(tutorial, 14, 4.5f, 21.5f);
		// Both switches list the same two targets, each needing 2, so stage 15 and the gate follow
		// both presses.
		GameObject buttonsDone = ProgressDoor(tutorial, 15, 2);
		GameObject gate = Door(8.5f, 25.5f, 2);
		Switch(1.4f, 23.5f, buttonsDone, gate);
		Switch(1.4f, 26.5f, buttonsDone, gate);
		Progress(tutorial, 16, 11.8f, 25.5f);
		// Only the box at (17, 26) moves the tutorial, to stage 21; the other two are plain.
		TutorialBox box = Get<TutorialBox>(Tile("Box", 17, 26, "Box", typeof(TutorialBox)));
		box.tutorialControl = tutorial;
		box.tutorialProgress = 21;
		Tile("Box", 18, 26, "Box");
		Tile("Box", 18, 27, "Box");
		Switch(18.5f, 28.5f, ProgressDoor(tutorial, 22, 1));
		Progress(tutorial, 23, 15.5f, 18.5f);
		Switch(17, 16, ProgressDoor(tutorial, 24, 1));
		// The switch and the release trigger share the point (17, 16).
		Release(17, 16, 0.5f, Marker("TrainingByteAI", 15, 14, ProgressDoor(tutorial, 25, 1)));
		Progress(tutorial, 26, 22.5f, 14.5f);
		Boxes(25, 16);
		// Both bytes list both doors: stage 27 needs one of them, stage 28 needs both.
		GameObject firstByte = ProgressDoor(tutorial, 27, 1);
		GameObject bytes = ProgressDoor(tutorial, 28, 2);
		Release(22.5f, 14.5f, 1, Marker("TrainingByteAI", 21, 17.5f, firstByte, bytes),
			Marker("TrainingByteAI", 25, 12.5f, firstByte, bytes));
		Progress(tutorial, 29, 26.5f, 7.5f);
		GameObject bugs = ProgressDoor(tutorial, 31, 2);
		Release(26.5f, 7.5f, 1, Marker("SurgeAI", 23, 9, bugs), Marker("SurgeAI", 27.5f, 4.5f, bugs));
		Progress(tutorial, 32, 20, 3.5f);
		// Needs 4, one for each of the four markers released below.
		GameObject mixed = ProgressDoor(tutorial, 33, 4);
		Switch(18.7f, 3.5f);
		Release(18.7f, 3.5f, 0.5f, Marker("SurgeAI", 16, 5.5f, mixed), Marker("SurgeAI", 16, 1.5f, mixed),
			Marker("TrainingByteAI", 21, 1.5f, mixed), Marker("TrainingByteAI", 21, 5.5f, mixed));
		Progress(tutorial, 34, 15.5f, -3.5f);
		GameObject health = Powerup("Health", 14, -6);
		// The power pickup knows the health pickup through otherPowerupA.
		TutorialPowerup power = Powerup("Power Discs", 15.5f, -6).AddComponent<TutorialPowerup>();
		power.otherPowerupA = health;
		power.doors = List(ProgressDoor(tutorial, 35, 1));
		// TutorialControl holds these two doors itself instead of a switch listing them.
		control.doorAfterPowerUpA = Door(12, -7.5f, 1);
		control.doorAfterPowerUpB = Door(12, -6.5f, 1);
		// A spawner's own doors open when it is disarmed, its Spawner doors when its enemies are gone too.
		GameObject trainer = Spawner("TrainingByteAI", 2.5f, -7.5f, ProgressDoor(tutorial, 42, 1), Door(4.5f, -2, 1));
		Get<BasicEnemy>(trainer).doors = List(ProgressDoor(tutorial, 41, 1));
		Progress(tutorial, 43, 4.5f, -0.5f);
		Powerup("Poison Discs", 7.5f, 0.5f).AddComponent<TutorialPowerup>().doors = List(ProgressDoor(tutorial, 44, 1));
		GameObject bugSpawner = Spawner("SurgeAI", 6.5f, 5.75f, ProgressDoor(tutorial, 46, 1));
		Get<BasicEnemy>(bugSpawner).doors = List(ProgressDoor(tutorial, 45, 1));
		Progress(tutorial, 47, -2.5f, 3.5f);
		GameObject[] data = { Powerup("Money", -3.5f, 0.5f), Powerup("Money", -7, 0.5f), Powerup("Money", -10.5f, 0.5f) };
		GameObject allData = ProgressDoor(tutorial, 48, data.Length);
		// Each pickup names the other two: with three items, i=1 gets 2 and 0, and i=2 gets 0 and
		// 1. allData needs all three.
		for (int i = 0; i < data.Length; i++) {
			TutorialPowerup pickup = data[i].AddComponent<TutorialPowerup>();
			pickup.otherPowerupA = data[(i + 1) % data.Length];
			pickup.otherPowerupB = data[(i + 2) % data.Length];
			pickup.doors = List(allData);
		}
		Powerups(20, -3);
		// The tutorial exit: the port is at (-6.5, 12), with a second door beside it at (-5.5,
		// 11).
		control.doorAfterDataA = Exit(1, -6.5f, 11, 0, 1, 1);
		control.doorAfterDataB = Door(-5.5f, 11, 1);
	}

	static void Level2() {
		Level("Level 2: The Switch. Malware has overrun the Network Switch: clear it out, then head for the Firewall.", 21.5f, 7.5f, -10, 3, 29, 66, false);
		GameObject orange = Actor(typeof(Level2Orange), 27.5f, 7.8f, 3);
		// Separate triggers (stages 1, 4, 6) start a stage from a distance; the others are the
		// spots the actor walks to.
		Notify(orange, 1, 23, 7.5f, true);
		Notify(orange, 2, 24.5f, 7.8f, false);
		Notify(orange, 4, 18.5f, 7.5f, true);
		Notify(orange, 5, 16.5f, 7.8f, false);
		Notify(orange, 6, 14.5f, 56, true);
		Notify(orange, 7, 14.5f, 61.5f, false);
		GameObject yellow = Actor(typeof(Level2Yellow), 26.5f, 25.5f, 3);
		Notify(yellow, 1, 20.5f, 18.5f, true);
		Notify(yellow, 2, 14, 25.5f, true);
		Notify(yellow, 3, 20.5f, 32, true);
		Notify(yellow, 4, 20.5f, 20.5f, false);
		Notify(yellow, 4, 15.5f, 25.5f, false);
		Notify(yellow, 4, 20.5f, 30.5f, false);
		Boxes(24, 12);
		Powerups(22, 27);
		Switch(10.5f, 7.5f, Door(6.5f, 7.5f, 1));
		ArrowNotify(14.5f, 40, 14.5f, 56);
		GameObject lastTalk = NotifyDoor(orange, 8, 2);
		// Both spawners list lastTalk and this exit, each needing 2, so the last talk and the exit
		// follow both spawners.
		GameObject exit = Exit(2, -6.5f, 61.5f, -1, 0, 2);
		Spawner("AdwareAI", 3, 64, lastTalk, exit);
		Spawner("AdwareAI", 3, 59, lastTalk, exit);
	}

	static void Level3() {
		Level("Level 3: The Firewall. The Firewall has been breached: disarm the malware inside.", -11.5f, 1.5f, -45, -3, -8, 27, false);
		GameObject blue = Actor(typeof(Level3Blue), -14.2f, 6.5f, 3);
		Notify(blue, 1, -13, 1.5f, true);
		Notify(blue, 2, -14.1f, 1.5f, false);
		Notify(blue, 6, -15.5f, 0.05f, false);
		// Level3Blue holds the exit door in endLevel.
		Get<Level3Blue>(blue).endLevel = Exit(3, -15.5f, 1.5f, -1, 0, 1);
		GameObject purple = Actor(typeof(Level3Purple), -30, 15, 3);
		Notify(purple, 1, -28, 15, true);
		Boxes(-22, 3);
		Powerups(-25, 5);
		Switch(-20, 10, Door(-20, 13, 1));
		// The only spawner moves Blue to stage 5.
		Spawner("BootInfectorAI", -41.5f, 23.5f, NotifyDoor(blue, 5, 1));
	}

	static void Level4() {
		Level("Level 4: Laptop. A laptop with no anti-virus of its own needs your help.", 0, 22, -5, 18, 28, 45, false);
		GameObject red = Actor(typeof(Level4Red), 0, 31, 3);
		Notify(red, 1, 0, 24, true);
		Notify(red, 2, 0, 28, false);
		Boxes(4, 22);
		Powerups(5, 30);
		Switch(10, 35, Door(14, 35, 1));
		// The exit opens only through this spawner.
		Spawner("FragmenterAI", 19.5f, 39.5f, Exit(4, 23.5f, 39.5f, 1, 0, 1));
	}

	static void Level5() {
		Level("Level 5: Office-PC. Software personnel are held captive in the middle of the maze.", -4, 2, -8, -2, 26, 28, false);
		GameObject orange = Actor(typeof(Level5Orange), 0, 3.5f, 3);
		Notify(orange, 1, -2, 2, true);
		ArrowNotify(7.7f, 2, 14.5f, 2);
		GameObject yellow = Actor(typeof(Level5Yellow), 18, 6, 3);
		Notify(yellow, 1, 14.5f, 2, true);
		Notify(yellow, 2, 18, 2.8f, false);
		GameObject purple = Actor(typeof(Level5Purple), 18.75f, 24.7f, 3);
		Notify(purple, 2, 18.75f, 21.7f, false);
		// Level5Purple holds the exit door in endLevel.
		Get<Level5Purple>(purple).endLevel = Exit(5, 22, 21.7f, 1, 0, 1);
		// Needs 2, one for each of the two fragmenter markers released at (18.75, 17).
		GameObject rescued = NotifyDoor(purple, 1, 2);
		Release(18.75f, 17, 1, Marker("FragmenterAI", 16, 20.5f, rescued), Marker("FragmenterAI", 21.5f, 20.5f, rescued));
		Boxes(2, 6);
		Powerups(0, -0.5f);
		Switch(4, 8, Door(4, 11, 1));
		// This spawner lists no doors.
		Spawner("BootInfectorAI", 8, 14);
	}

	// The boss centre, its body with four fences around it, and four shooters that turn with it.
	static GameObject Boss(float x, float y, GameObject door) {
		// The centre is a trigger circle tagged "Enemy"; disarming it reaches the exit door
		// through BasicEnemy's doors.
		GameObject boss = Make("WebBotBoss", x, y, "Enemy", typeof(BasicEnemy), typeof(WebnetBossAI), typeof(SpriteRenderer));
		boss.AddComponent<CircleCollider2D>().isTrigger = true;
		Get<CircleCollider2D>(boss).radius = 0.6f;
		Get<BasicEnemy>(boss).doors = List(door);
		Child(boss, "HealthBar", 0, 0, typeof(EnemyHealthBar), typeof(SpriteRenderer));
		GameObject body = Child(boss, "BossBody", 0, 0, typeof(BossBody), typeof(CircleCollider2D));
		Get<BossBody>(body).bossCenter = boss;
		Get<CircleCollider2D>(body).radius = 2.2f;
		WebnetBossAI ai = Get<WebnetBossAI>(boss);
		for (int i = 0; i < 4; i++) {
			// With i from 0 to 3, (dx, dy) is top (0, 1), right (1, 0), bottom (0, -1) and left
			// (-1, 0).
			int dx = i == 1 ? 1 : i == 3 ? -1 : 0;
			int dy = i == 0 ? 1 : i == 2 ? -1 : 0;
			GameObject fence = Child(body, "Fence", dx * 1.5f, dy * 1.5f, typeof(BoxCollider2D), typeof(SpriteRenderer));
			// Fences are tagged "Wall"; WebnetBossAI.HitObject skips them through fences.Contains,
			// so a charge is not ended by its own fences.
			fence.tag = "Wall";
			// Top and bottom fences lie flat (3.4 by 0.4) and side fences stand upright, so
			// together they box in the centre.
			Get<BoxCollider2D>(fence).size = dx == 0 ? new Vector2(3.4f, 0.4f) : new Vector2(0.4f, 3.4f);
			ai.fences.Add(fence);
			GameObject shooter = Child(boss, "BossShooter", dx * 2, dy * 2, typeof(BossShooter));
			// Each shooter is turned by -90 * i degrees, so it faces away on its own side.
			shooter.transform.eulerAngles = new Vector3(0, 0, -90 * i);
			ai.shooters.Add(shooter);
		}
		// Made inactive only after every child is attached; the BossSpawner holds it.
		boss.SetActive(false);
		return boss;
	}

	static void Level6() {
		Level("Level 6: Web Server. The whole server is infested, and something big waits at its centre.", 22.5f, -2.5f, -3, -5, 33, 43, false);
		GameObject red = Actor(typeof(Level6Red), 16.5f, 1.5f, 3);
		Notify(red, 1, 22.5f, -0.5f, true);
		Notify(red, 2, 22.5f, 1.3f, false);
		Notify(red, 6, 19.5f, 7.5f, true);
		Notify(red, 7, 25.5f, 3.25f, false);
		GameObject blue = Actor(typeof(Level6Blue), 7.2f, 10, 3);
		Notify(blue, 1, 10, 7, true);
		Notify(blue, 2, 7.2f, 6.8f, false);
		GameObject orange = Actor(typeof(Level6Orange), 0, 38.5f, 3);
		Notify(orange, 1, 4.5f, 35.5f, true);
		Notify(orange, 2, 4.5f, 38.4f, false);
		Boxes(15, 5);
		Powerups(1, 2);
		Switch(12, 20, Door(12, 24, 1));
		Spawner("AdwareAI", 10.4f, 40.5f);
		// The inner arena has two entrance gaps at the bottom, (25, 8) and (26, 8), and one at the
		// top, (25, 22), which the exit door fills.
		Walls(19, 8, 32, 22, 25, 8, 26, 8, 25, 22);
		BossSpawner spawner = Get<BossSpawner>(Trigger("BossSpawner", 25.5f, 10, 0.8f, typeof(BossSpawner)));
		spawner.camera = cam;
		spawner.bossAudio = new AudioClip("boss music");
		spawner.volume = 1;
		// The exit door sits at (25, 22) with its port at (25, 23.5). The boss's doors list holds
		// that door, so disarming the boss opens it.
		spawner.boss = Boss(25.5f, 16, Exit(6, 25, 22, 0, 1.5f, 1));
		// These two walls fill the entrance gaps and start inactive; the BossSpawner holds them.
		spawner.wallA = Make("Wall", 25, 8, "Wall", typeof(BoxCollider2D));
		spawner.wallB = Make("Wall", 26, 8, "Wall", typeof(BoxCollider2D));
		spawner.wallA.SetActive(false);
		spawner.wallB.SetActive(false);
	}
}
