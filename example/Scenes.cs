/*
 * Builds every scene in code. Register maps MainMenu to its own builder and every level name to
 * the one Level builder, so the five levels share a layout. Their only difference is where the
 * portals lead, which Next works out from the loaded level name. Level first makes templates that
 * Engine.Prefab takes out of the scene for Instantiate to copy, then builds the HUD, pause screen,
 * player, camera rig, walls, and a row of objects from west to east. The helpers each create one
 * object through Obj and return it, so calls nest. All values are set before the next Engine.Step
 * calls the scripts' Awake and Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// The host's part that the editor's scene files would hold: every scene built in code, with the
// values that the scripts read from the inspector. The map is in the README.
public static class Scenes {

	/// <summary>
	/// This order is the portal chain that Next follows.
	/// </summary>
	public static readonly string[] levels = { "Part1", "Part3-1", "Part3-2", "Part4-1", "Part4-2" };

	/// <summary>
	/// Set again on each Level build. Enemy reads barPrefab and pickupPrefab, so Prefabs assigns
	/// those before it creates the enemy templates.
	/// </summary>
	static GameObject barPrefab, pickupPrefab, dummyPrefab, impPrefab, brutePrefab;

	public static void Register () {
		Engine.scenes["MainMenu"] = MainMenu;
		foreach (string level in levels) Engine.scenes[level] = Level;
	}

	// The level after this one, for the portals.
	static string Next () {
		// From the menu, IndexOf gives -1, so Next is "Part1". "Part3-1" gives 1, so Next is
		// "Part3-2". From "Part4-2", 5 is not below 5, so the chain returns to "MainMenu".
		int i = System.Array.IndexOf(levels, Application.loadedLevelName);
		return i + 1 < levels.Length ? levels[i + 1] : "MainMenu";
	}

	static GameObject Obj (string name, float x, float z, string tag = "Untagged", GameObject parent = null) {
		GameObject go = new GameObject(name);
		go.tag = tag;
		// Every object starts on the ground plane at y 0.
		go.transform.position = new Vector3(x, 0, z);
		if (parent != null) go.transform.SetParent(parent.transform);
		return go;
	}

	// Boxes for the ground and the walls; spheres for the rest.
	static GameObject Box (GameObject go, float x, float y, float z) {
		go.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
		return go;
	}

	static GameObject Sphere (GameObject go, float radius, bool trigger) {
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = radius;
		s.isTrigger = trigger;
		return go;
	}

	static GameObject UI (string name, GameObject parent, string tag = "Untagged") {
		GameObject go = Obj(name, 0, 0, tag, parent);
		// UI objects get a RectTransform, the type Screenshot casts the health bar's transform to.
		go.AddComponent<RectTransform>();
		return go;
	}

	static GameObject Button (string name, GameObject parent, System.Action onClick) {
		GameObject go = UI(name, parent);
		Button b = go.AddComponent<Button>();
		// A null onClick gives a button with no listener, as for the radial slots.
		if (onClick != null) b.onClick.AddListener(onClick);
		return go;
	}

	static void Voice (GameObject go) {
		go.tag = "Audio";
		// In the stub, a clip of length 2 keeps isPlaying true for 2 s after Play, which is 100
		// frames at 0.02 s.
		go.AddComponent<AudioSource>().clip = new AudioClip { name = go.name, length = 2 };
	}

	/// <summary>
	/// A new array on each call, so no two objects share one.
	/// </summary>
	static Color[] States () { return new[] { Color.red, Color.white }; }

	// A solid enemy: the spawners' prefabs, and the base of the others.
	static GameObject Enemy (string name, float x, float z, int health, int weakness, float range = 0) {
		GameObject go = Obj(name, x, z, "Enemy");
		// A ranged attack's trigger must be the first sphere.
		if (range > 0) Sphere(go, range, true);
		Sphere(go, 1, false);
		// Drag stops a flung enemy after a few units.
		go.AddComponent<Rigidbody>().drag = 2;
		go.AddComponent<Renderer>();
		// Every enemy, including the spawners' templates, drops the shared bar and pickup
		// templates.
		EnemyHealth eh = go.AddComponent<EnemyHealth>();
		eh.health = health;
		eh.weakness = weakness;
		eh.states = States();
		eh.healthBar = barPrefab;
		eh.healthDrop = pickupPrefab;
		return go;
	}

	static NavMeshAgent Agent (GameObject go, float stop) {
		NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
		// The agent stops this far from its destination.
		agent.stoppingDistance = stop;
		return agent;
	}

	static GameObject Melee (string name, float x, float z, int weakness) {
		// Melee enemies have 100 health and stop 1.2 units short.
		GameObject go = Enemy(name, x, z, 100, weakness);
		Agent(go, 1.2f);
		go.AddComponent<BasicEnemyMovement>();
		// The reach is a trigger of its own, so that hits land on the body.
		Sphere(Obj("Reach", x, z, "Enemy", go), 1.5f, true).AddComponent<EnemyAttack>();
		return go;
	}

	static GameObject Ranged (string name, float x, float z, int weakness, GameObject shot) {
		// Ranged enemies have 60 health, a range trigger of radius 5 and stop distance 0.
		GameObject go = Enemy(name, x, z, 60, weakness, 5);
		Agent(go, 0);
		go.AddComponent<EnemyRangedAttack>().projectile = shot;
		go.AddComponent<RangedEnemyMovement>();
		return go;
	}

	static GameObject Prop (string name, float x, float z, int health, bool wall) {
		GameObject go = Obj(name, x, z, "Enemy");
		// Walls get a 1 by 2 by 6 box; other props get a solid sphere of radius 1. Both are tagged
		// Enemy.
		if (wall) Box(go, 1, 2, 6);
		else Sphere(go, 1, false);
		go.AddComponent<Renderer>();
		PropHealth ph = go.AddComponent<PropHealth>();
		ph.health = health;
		ph.states = States();
		return go;
	}

	static GameObject WeakPoint (string name, float x, float z) {
		GameObject go = Sphere(Obj(name, x, z, "Enemy"), 1, false);
		go.AddComponent<Renderer>();
		BossObjectiveHealth boh = go.AddComponent<BossObjectiveHealth>();
		// Every weak point has 50 health and weakness 2.
		boh.health = 50;
		boh.weakness = 2;
		boh.states = States();
		return go;
	}

	static GameObject Portal (string name, float x, float z) {
		GameObject go = Sphere(Obj(name, x, z), 1.5f, true);
		// Next runs while the level is being built, so the portal leads to the level after the one
		// loading now.
		go.AddComponent<LoadLevelbyName>().LevelName = Next();
		return go;
	}

	static GameObject Shot (string name, float radius) {
		// Uses new GameObject rather than Obj, so no tag or position is set; Level turns these
		// into templates.
		GameObject go = Sphere(new GameObject(name), radius, true);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Renderer>();
		return go;
	}

	static void MainMenu () {
		GameObject menu = UI("Menu", null);
		MenuActions ma = menu.AddComponent<MenuActions>();
		// Each button calls the MenuActions on this same menu object.
		Button("Start", menu, ma.StartGame);
		Button("Options", menu, ma.Options);
		Button("Quit", menu, ma.Quit);
	}

	static void Prefabs () {
		barPrefab = UI("EnemyHealthBar", null);
		barPrefab.AddComponent<Slider>();
		// The bar's Fill child carries the Image that EnemyHealthBar.color refers to.
		// Engine.Prefab also takes that child out of the scene.
		barPrefab.AddComponent<EnemyHealthBar>().color = UI("Fill", barPrefab);
		barPrefab.GetComponent<EnemyHealthBar>().color.AddComponent<Image>();
		Engine.Prefab(barPrefab);

		pickupPrefab = Sphere(Obj("HealthPickup", 0, 0, "Pickup"), 0.5f, false);
		pickupPrefab.AddComponent<Renderer>();
		pickupPrefab.AddComponent<HealthPickup>();
		Engine.Prefab(pickupPrefab);

		// The three enemy templates differ only in name, health and weakness: 100/1, 60/2 and
		// 150/1.
		dummyPrefab = Engine.Prefab(Enemy("Grunt", 0, 0, 100, 1));
		impPrefab = Engine.Prefab(Enemy("Imp", 0, 0, 60, 2));
		brutePrefab = Engine.Prefab(Enemy("Brute", 0, 0, 150, 1));
	}

	static void Level () {
		Prefabs();
		// Projectile templates: the player's Fireball and Firebomb, and the archer's EnemyShot.
		GameObject fireball = Engine.Prefab(Shot("Fireball", 0.2f));
		fireball.AddComponent<Projectile>();
		GameObject firebomb = Engine.Prefab(Shot("Firebomb", 0.2f));
		firebomb.AddComponent<ExplosiveProjectile>();
		GameObject enemyShot = Engine.Prefab(Shot("EnemyShot", 0.2f));
		enemyShot.AddComponent<EnemyProjectile>();

		// The HUD.
		GameObject ui = UI("PlayerUI", null, "PlayerUI");
		GameObject radial = UI("Radial", ui);
		radial.AddComponent<SetUIProportions>().xScale = 0.3f;
		radial.GetComponent<SetUIProportions>().yScale = 0.3f;
		// Seven slot buttons with no listeners.
		for (int i = 0; i < 7; i++) Button("Slot" + i, radial, null);
		ui.AddComponent<RadialMenu>().menu = radial;
		// The two power texts sit at x 0.1 and 0.9 with the same y and size.
		Text left = PowerText("LeftPower", ui, 0.1f);
		Text right = PowerText("RightPower", ui, 0.9f);
		GameObject bar = UI("HealthBar", ui);
		bar.AddComponent<Slider>();
		SetHealthUI hui = bar.AddComponent<SetHealthUI>();
		hui.color = UI("Fill", bar);
		hui.color.AddComponent<Image>();
		hui.xPos = 0.5f;
		hui.yPos = 0.95f;
		hui.xScale = 0.3f;
		hui.yScale = 0.03f;

		// A pause screen tagged Pause, whose buttons call its own PauseMenuActions.
		GameObject pause = UI("PauseScreen", null, "Pause");
		PauseMenuActions pma = pause.AddComponent<PauseMenuActions>();
		Button("Continue", pause, pma.Continue);
		Button("Quit", pause, pma.Quit);

		// The player.
		GameObject player = Sphere(Obj("Player", 0, 0, "Player"), 1, false);
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animator>();
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<PlayerHealth>().health = 100;
		PlayerControl pc = player.AddComponent<PlayerControl>();
		pc.dodgeMag = 1;
		// Eight sprites named Player0 to Player7; Screenshot prints the current one after
		// "facing".
		pc.directions = new Sprite[8];
		for (int i = 0; i < 8; i++) pc.directions[i] = new Sprite { name = "Player" + i };
		PlayerAttack pa = player.AddComponent<PlayerAttack>();
		// Both basic attack slots share the Fireball template.
		pa.basicProjectile = pa.basicProjectile2 = fireball.rigidbody;
		pa.explosiveProjectile = firebomb.rigidbody;
		pa.leftPower = left;
		pa.rightPower = right;
		pa.speed = 12;
		// In front of the body, whose forward points behind it.
		pa.muzzle = Obj("Muzzle", 0, -1.5f, "Untagged", player).transform;

		// The camera hangs 20 units back along the target's local axis as a child of the followed
		// target, so it moves with it. Screenshot prints both its world position and local offset.
		GameObject target = Obj("CameraTarget", 0, 0, "CameraTarget");
		target.transform.rotation = Quaternion.Euler(90, 45, 0);
		target.AddComponent<FollowTarget>().target = player;
		target.AddComponent<CameraShake>();
		GameObject cam = Obj("Main Camera", 0, 0, "MainCamera", target);
		cam.transform.localPosition = new Vector3(0, 0, -20);
		cam.transform.localRotation = Quaternion.identity;
		// In the stub, half the view is 10 units high and 10 × 1920 / 1080 ≈ 17.8 units wide.
		cam.AddComponent<Camera>().orthographicSize = 10;

		// A wide ground box sits below y 0. Walls stand at x -20 and z ±25, and nothing closes the
		// east side.
		Box(Obj("Ground", 0, 0, "World"), 300, 1, 300).transform.position = new Vector3(0, -2.5f, 0);
		Box(Obj("WestWall", -20, 0, "World"), 1, 4, 60);
		Box(Obj("NorthWall", 40, 25, "World"), 120, 4, 1);
		Box(Obj("SouthWall", 40, -25, "World"), 120, 4, 1);

		GameObject level = Obj("Level", 0, 0);
		level.AddComponent<SetMassScripts>();
		level.AddComponent<SetPause>();
		level.AddComponent<SetPlayerAbilities>();

		// South west: the rush zones.
		Sphere(Obj("RushOn", -6, -10), 2, true).AddComponent<ToggleRush>().onOff = true;
		Sphere(Obj("RushOff", -12, -10), 2, true).AddComponent<ToggleRush>();

		// North row, z = 10.
		GameObject shake = Sphere(Obj("ShakeZone", -10, 10), 1.5f, true);
		shake.AddComponent<CameraShakeTrigger>();
		GameObject vo1 = Sphere(Obj("VoiceOver1", 0, 10), 2, true);
		Voice(vo1);
		vo1.AddComponent<AudioTrigger>().sourceID = 1;
		GameObject vo2 = Sphere(Obj("VoiceOver2", 10, 10), 2, true);
		Voice(vo2);
		vo2.AddComponent<ButtonAudioTrigger>().sourceID = 2;
		GameObject pickup = Sphere(Obj("Pickup", 20, 10, "Pickup"), 0.5f, false);
		pickup.AddComponent<Renderer>();
		pickup.AddComponent<HealthPickup>().restore = 25;
		GameObject fire = Sphere(Obj("Fire", 30, 10), 1.5f, true);
		fire.AddComponent<Renderer>();
		fire.AddComponent<Fire>();
		Portal("Portal", 40, 10);

		// South row, z = -10.
		GameObject spawner = Enemy("Spawner", 10, -10, 150, 2);
		SpawnEnemies se = spawner.AddComponent<SpawnEnemies>();
		se.toSpawn = dummyPrefab.rigidbody;
		se.spawnPos = Obj("SpawnPoint", 10, -14, "Untagged", spawner).transform;
		se.spawnTime = 10;
		GameObject waves = Obj("WaveSpawner", 20, -10);
		SpawnEnemyWaves sew = waves.AddComponent<SpawnEnemyWaves>();
		// Waves draw from all three templates at two child points 4 units south of the spawner.
		sew.toSpawn = new[] { impPrefab.rigidbody, dummyPrefab.rigidbody, brutePrefab.rigidbody };
		sew.wave = new List<Rigidbody>();
		sew.spawnPoints = new[] { Obj("WavePoint1", 18, -14, "Untagged", waves).transform, Obj("WavePoint2", 22, -14, "Untagged", waves).transform };
		sew.spawnTime = 15;

		// East: the fight, the barriers and the boss.
		GameObject grunt1 = Melee("Grunt1", 40, 3, 1);
		GameObject grunt2 = Melee("Grunt2", 40, -3, 3);
		GameObject archer = Ranged("Archer", 46, 0, 2, enemyShot);
		GameObject[] pack = { grunt1, grunt2, archer };
		Sphere(Obj("WakeZone", 31, 0), 3, true).AddComponent<ActivateEnemies>().enemies = pack;
		// The Gate box at x 28 is given to the trigger at x 34. Gate is one of the markers
		// Screenshot reports.
		GameObject gate = Box(Obj("Gate", 28, 0), 1, 4, 10);
		Sphere(Obj("GateTrigger", 34, 0), 3, true).AddComponent<SpawnBarrier>().barrier = gate;
		// VoiceOver3 has no collider; it is driven by the same pack list.
		GameObject vo3 = Obj("VoiceOver3", 36, 0);
		Voice(vo3);
		NumericalAudioTrigger nat = vo3.AddComponent<NumericalAudioTrigger>();
		nat.sourceID = 3;
		nat.trigger = 1;
		nat.enemies = new List<GameObject>(pack);
		// The Barricade is a damageable wall at x 52 that also watches the pack.
		Prop("Barricade", 52, 0, 100, true).AddComponent<ActivateBarrier>().enemies = new List<GameObject>(pack);
		GameObject objectives = Obj("ObjectiveGate", 60, 0);
		Box(Obj("Barrier", 60, 0, "Untagged", objectives), 1, 4, 10);
		// The Barrier child at x 60 belongs to ObjectiveGate, whose objectives are the two pylon
		// props at x 56.
		objectives.AddComponent<ObjectiveTrigger>().objectives = new List<GameObject> { Prop("Pylon1", 56, 4, 50, false), Prop("Pylon2", 56, -4, 50, false) };

		GameObject wp1 = WeakPoint("WeakPoint1", 70, 5), wp2 = WeakPoint("WeakPoint2", 70, -5);
		// BossDoor at x 64 is given the weak points' health components; BossObjectiveManager
		// receives the same two objects.
		Box(Obj("BossDoor", 64, 0), 1, 4, 10).AddComponent<DeactivateBarrier>().objectives = new List<BossObjectiveHealth> { wp1.GetComponent<BossObjectiveHealth>(), wp2.GetComponent<BossObjectiveHealth>() };
		GameObject vo4 = Obj("VoiceOver4", 76, 0);
		Voice(vo4);
		// The boss reaches this trigger through HealthLimitCompanion.
		LimitTrigger lt = vo4.AddComponent<LimitTrigger>();
		lt.sourceID = 4;
		lt.limit = 200;
		lt.index = 300;
		GameObject adds = Obj("BossAdds", 80, 0);
		BossActivateEnemies bae = adds.AddComponent<BossActivateEnemies>();
		bae.itemsToActivate = new[] { Enemy("Add1", 80, 5, 60, 1), Enemy("Add2", 80, -5, 60, 2) };
		// The adds start inactive, so Engine.Step runs none of their Awake or Start until they are
		// switched on.
		foreach (GameObject item in bae.itemsToActivate) item.SetActive(false);
		bae.limit = 150;
		bae.index = 300;
		GameObject boss = Sphere(Obj("Boss", 76, 0, "Enemy"), 1.5f, false);
		boss.AddComponent<Renderer>();
		BossHealth bh = boss.AddComponent<BossHealth>();
		bh.health = 300;
		bh.weakness = 1;
		bh.states = States();
		// The exit portal, a marker in Screenshot, leads to the same level as the north portal.
		bh.nextLevel = Portal("ExitPortal", 84, 0);
		boss.AddComponent<BossObjectiveManager>().objectives = new List<GameObject> { wp1, wp2 };
		boss.AddComponent<BossActivateCompanion>().bae = bae;
		boss.AddComponent<HealthLimitCompanion>().lt = lt;
	}

	static Text PowerText (string name, GameObject ui, float x) {
		GameObject go = UI(name, ui);
		Text t = go.AddComponent<Text>();
		SetUIElement se = go.AddComponent<SetUIElement>();
		// The power texts share y 0.1 and size 0.2 by 0.05; only x differs.
		se.xPos = x;
		se.yPos = 0.1f;
		se.xScale = 0.2f;
		se.yScale = 0.05f;
		return t;
	}
}
