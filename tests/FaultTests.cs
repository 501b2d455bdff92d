/*
 * Each test loads the Part1 scene with Program.Start, then drives it with Program.Frames,
 * Program.Hold, Input.mousePosition and the Scene helpers Find, Get, Place and Punch, and checks
 * object state, log lines and Engine.errors. The TicksAgain helper holds the pattern shared by the
 * status checks: set a status, let it run out, set it again, and expect exactly one tick of damage
 * two frames later.
 */
using UnityEngine;
using Xunit;
using static Scene;

// The mended faults: each of these failed before its mend.
public class FaultTests {

	[Fact]
	public void WavesCanBringEveryPrefab () {
		Program.Start("Part1");
		// A spawn time of 0.02 s makes the spawner fire many times within 20 frames, so the check
		// only needs a Brute clone to exist somewhere among Engine.objects.
		Get<SpawnEnemyWaves>("WaveSpawner").spawnTime = 0.02f;
		Program.Frames(20);
		Assert.Contains(Engine.objects, o => o.name == "Brute(Clone)");
	}

	[Fact]
	public void RadialSlicesMatchTheButtons () {
		Program.Start("Part1");
		// 27 degrees below the right-hand axis: the last of the 7 buttons.
		Input.mousePosition = new Vector3(960 + 100 * Mathf.Cos(-0.471f), 540 + 100 * Mathf.Sin(-0.471f), 0);
		// The point is 100 pixels from 960, 540 at -0.471 rad. With 7 buttons each slice spans 360
		// / 7, about 51.4 degrees.
		Program.Hold("Mouse2", 5);
		// The extra frame lets the selection be logged before the log is checked.
		Program.Frames(1);
		Assert.True(Logged("You have selected: 6"));
	}

	[Fact]
	public void NumericalTriggerPlaysOnce () {
		Program.Start("Part1");
		// With both grunts at zero health the trigger fires, and the voice is playing within 3
		// frames.
		Get<EnemyHealth>("Grunt1").health = 0;
		Get<EnemyHealth>("Grunt2").health = 0;
		Program.Frames(3);
		AudioSource voice = Find("VoiceOver3").audio;
		Assert.True(voice.isPlaying);
		// 110 frames on, the voice must be silent, which shows the trigger did not start it a
		// second time.
		Program.Frames(110);
		Assert.False(voice.isPlaying);
	}

	[Fact]
	public void SpawnBarrierRisesOnlyOnTheFirstCrossing () {
		Program.Start("Part1");
		GameObject gate = Find("Gate");
		// The gate starts hidden and shows on the first move to 32, 0. After the test hides it and
		// the player steps back and crosses again, it has to stay hidden.
		Assert.False(gate.activeSelf);
		Place(32, 0);
		Assert.True(gate.activeSelf);
		gate.SetActive(false);
		Place(20, 0);
		Place(32, 0);
		Assert.False(gate.activeSelf);
	}

	[Fact]
	public void BossItemsShowWhenTheCopiedHealthIsLow () {
		Program.Start("Part1");
		// Boss items stay hidden at full health, even after 5 frames; only dropping the health to
		// 150 shows Add1 within 2 frames, and no error may be logged.
		Assert.False(Find("Add1").activeSelf);
		Program.Frames(5);
		Assert.False(Find("Add1").activeSelf);
		Get<BossHealth>("Boss").health = 150;
		Program.Frames(2);
		Assert.True(Find("Add1").activeSelf);
		Assert.Equal(0, Engine.errors);
	}

	// Sets a status, runs the frames, sets it again: its first tick takes tick off.
	static void TicksAgain (System.Action set, System.Func<int> health, int frames, int tick) {
		set();
		// For example, with tick 2, a health of 100 read after the first run must be 98 two frames
		// after the status is set again.
		Program.Frames(frames);
		int before = health();
		set();
		Program.Frames(2);
		Assert.Equal(before - tick, health());
	}

	[Fact]
	public void StatusesAndFireWorkAgain () {
		Program.Start("Part1");
		EnemyHealth grunt = Get<EnemyHealth>("Grunt1");
		grunt.burning = true;
		Program.Frames(510);
		Assert.False(grunt.burning);
		// Burning ran for 510 frames and has ended, so setting it again must cost one tick of 3 at
		// once.
		int health = grunt.health;
		grunt.burning = true;
		Program.Frames(2);
		Assert.Equal(health - 3, grunt.health);
		Program.Frames(510);

		TicksAgain(() => grunt.electric = true, () => grunt.health, 340, 2);
		Program.Frames(340);

		// Being flung clears itself within 340 frames, and an electric status set afterwards is
		// still on 50 frames later.
		grunt.flung = true;
		Program.Frames(340);
		Assert.False(grunt.flung);
		grunt.electric = true;
		Program.Frames(50);
		Assert.True(grunt.electric);

		BossObjectiveHealth weak = Get<BossObjectiveHealth>("WeakPoint1");
		TicksAgain(() => weak.electric = true, () => weak.health, 60, 1);

		BossHealth boss = Get<BossHealth>("Boss");
		// Boss health is raised to 1000 so that the long burn cannot kill the boss before the
		// second tick is read.
		boss.health = 1000;
		TicksAgain(() => boss.burning = true, () => boss.health, 1510, 10);

		PropHealth pylon = Get<PropHealth>("Pylon1");
		TicksAgain(() => pylon.electric = true, () => pylon.health, 170, 1);
		Program.Frames(170);
		TicksAgain(() => pylon.burning = true, () => pylon.health, 260, 1);

		PlayerHealth ph = Player().GetComponent<PlayerHealth>();
		// Stepping out to 20, 0 between the two visits to 30, 10 makes the second visit a fresh
		// entry.
		Place(30, 10);
		Place(20, 0);
		Place(30, 10);
		Assert.Equal(94, ph.health);
	}

	[Fact]
	public void PunchesSetStatuses () {
		Program.Start("Part1");
		EnemyHealth grunt1 = Get<EnemyHealth>("Grunt1");
		// Health is raised to 250 so that the punch and its first burn tick leave the grunt alive:
		// 250 - 100 - 3 = 147.
		grunt1.health = 250;
		Punch(40, 3);
		// 100, and the first tick of the burn.
		Assert.Equal(147, grunt1.health);
		Assert.True(grunt1.burning);

		// Q moves to the next power, whose punch flings Grunt2 east past x = 40.5.
		Program.Hold("Q", 1);
		Punch(40, -3);
		Program.Frames(5);
		Assert.True(Get<EnemyHealth>("Grunt2").flung);
		Assert.True(Find("Grunt2").transform.position.x > 40.5f);
	}

	[Fact]
	public void PropFlashesRedThenWhite () {
		Program.Start("Part1");
		Renderer pylon = Get<Renderer>("Pylon1");
		// Hurt turns the renderer red at once, and 26 frames later it must be white again with no
		// errors logged.
		Get<PropHealth>("Pylon1").Hurt(10);
		Assert.Equal(Color.red, pylon.material.color);
		Program.Frames(26);
		Assert.Equal(Color.white, pylon.material.color);
		Assert.Equal(0, Engine.errors);
	}
}
