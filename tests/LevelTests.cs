/*
 * xUnit checks of level mechanics: barriers, the boss, spawners, voice-overs, camera, fire
 * hazards, the HUD and the start-up log. Each test loads a level with Program.Start and drives it
 * with key holds and frame steps. It then reads the results back through the Scene helpers and the
 * shared Engine object list and log. Tests sometimes set a health field straight to zero, which
 * skips the attacks and isolates what happens after a death.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

// Jobs 12 to 16 and 18 to 20: barriers, the boss, spawners, voice-overs, camera, fire, HUD, start.
public class LevelTests {

	[Fact]
	public void BarriersOpenAsTheirObjectivesFall () {
		Program.Start("Part1");
		Assert.True(Find("Barrier").activeSelf);
		// The two objectives at (56, 4) and (56, -4) are hit with different left powers, with Q
		// switching between them; the barrier reads inactive only after one more frame.
		Punch(56, 4);
		Program.Hold("Q", 1);
		Punch(56, -4);
		Program.Frames(1);
		Assert.False(Find("Barrier").activeSelf);

		PropHealth barricade = Get<PropHealth>("Barricade");
		// While Grunt1, Grunt2 and Archer live, a punch leaves the barricade at 100; after they
		// die it takes 60 (100 to 40), and the next hit destroys it.
		Punch(52, 0);
		Assert.Equal(100, barricade.health);
		foreach (string name in new[] { "Grunt1", "Grunt2", "Archer" }) Get<EnemyHealth>(name).health = 0;
		Program.Frames(2);
		Assert.True(barricade.enabled);
		Program.Frames(80);
		Punch(52, 0);
		Assert.Equal(40, barricade.health);
		Program.Frames(80);
		Punch(52, 0);
		Program.Frames(1);
		// Unity's overloaded == reports a destroyed component as null; Assert.Null would check the
		// real reference and fail.
		Assert.True(barricade == null);

		Get<BossObjectiveHealth>("WeakPoint1").health = 0;
		Program.Frames(2);
		// The door stays while one weak point is still up, and goes only when both are down.
		Assert.NotNull(Find("BossDoor"));
		Get<BossObjectiveHealth>("WeakPoint2").health = 0;
		Program.Frames(2);
		Assert.Null(Find("BossDoor"));
	}

	[Fact]
	public void BossIsHurtOnlyWhileItsWeakPointsAreDown () {
		Program.Start("Part3-1");
		BossHealth boss = Get<BossHealth>("Boss");
		// Moves the boss so that Punch(75, 20) lands on it.
		Find("Boss").transform.position = new Vector3(76, 0, 20);
		Program.Hold("Q", 1);
		// With both weak points up, the boss stays at 300.
		Punch(75, 20);
		Assert.Equal(300, boss.health);
		// Nor by Flames, whose cone is the player's back: -z, as it has not turned.
		Program.Hold("Q", 1);
		Place(76, 22);
		Program.Hold("Mouse0", 1);
		Assert.Equal(300, boss.health);
		// Two more Q presses bring the left power round to the one Punch expects.
		Program.Hold("Q", 1);
		Program.Hold("Q", 1);
		Assert.False(Find("ExitPortal").activeSelf);

		// Knocking out the weak points at (69.5, ±5) sets opening, and during it a punch takes 60
		// (300 to 240).
		Program.Frames(80);
		Punch(69.5f, 5);
		Program.Frames(80);
		Punch(69.5f, -5);
		Program.Frames(80);
		Assert.True(Get<BossObjectiveManager>("Boss").opening);
		Punch(75, 20);
		Assert.Equal(240, boss.health);

		// After 250 frames the opening has closed, WeakPoint1 is back at 50, and punches no longer
		// hurt.
		Program.Frames(250);
		Assert.False(Get<BossObjectiveManager>("Boss").opening);
		Assert.Equal(50, Get<BossObjectiveHealth>("WeakPoint1").health);
		Punch(75, 20);
		Assert.Equal(240, boss.health);

		boss.health = 0;
		Program.Frames(2);
		Assert.True(Find("ExitPortal").activeSelf);
	}

	static int CountAt (float x, float z) {
		// Counts only spawned "(Clone)" enemies within 0.1 of the point, so enemies placed in the
		// scene at start are not counted.
		return Engine.objects.FindAll(o => o.name.EndsWith("(Clone)") && o.GetComponent<EnemyHealth>() != null
			&& (o.transform.position - new Vector3(x, 0, z)).magnitude < 0.1f).Count;
	}

	[Fact]
	public void SpawnersMakeEnemiesOnTime () {
		Program.Start("Part1");
		// The spawners at (18, -14) and (22, -14) have already made one each on start; (10, -14)
		// gives its first after 499 frames; (18, -14) gives its second at 750.
		Assert.Equal(1, CountAt(18, -14));
		Assert.Equal(1, CountAt(22, -14));
		Program.Frames(499);
		Assert.Equal(1, CountAt(10, -14));
		Program.Frames(251);
		Assert.Equal(2, CountAt(18, -14));
		foreach (SpawnEnemyWaves w in Find("WaveSpawner").GetComponentsInChildren<SpawnEnemyWaves>()) {
			Assert.All(w.wave, e => Assert.InRange(e.GetComponent<EnemyHealth>().weakness, 1, 2));
		}
		// Once Spawner is dead, 300 more frames add nothing at (10, -14).
		Get<EnemyHealth>("Spawner").health = 0;
		Program.Frames(300);
		Assert.Equal(1, CountAt(10, -14));
	}

	[Fact]
	public void VoiceOversPlayOnceAndBackspaceForgets () {
		Program.Start("Part1");
		AudioSource vo1 = Find("VoiceOver1").audio, vo2 = Find("VoiceOver2").audio;
		// An enemy at (0, 10) does not trigger VoiceOver1; only the player does.
		Find("Grunt1").transform.position = new Vector3(0, 0, 10);
		Program.Frames(2);
		Assert.False(vo1.isPlaying);
		Place(0, 10);
		Assert.True(vo1.isPlaying);
		// Starting a clip does not mark it heard: Part1/1 stays 0 until it has played through.
		Assert.Equal(0, PlayerPrefs.GetInt("Part1/1"));
		Place(10, 10);
		Program.Hold("F", 1);
		Assert.True(vo2.isPlaying);
		Assert.False(vo1.isPlaying);
		// A clip started with F is marked at once, and a second F does not replay it until
		// Backspace clears the marks.
		Assert.Equal(1, PlayerPrefs.GetInt("Part1/2"));
		Program.Frames(100);
		Program.Hold("F", 1);
		Assert.False(vo2.isPlaying);
		Program.Hold("Backspace", 1);
		Assert.True(Logged("reset"));
		Program.Hold("F", 1);
		Assert.True(vo2.isPlaying);

		// Heard through once, it stays heard.
		Place(0, 10);
		Program.Frames(110);
		Assert.Equal(1, PlayerPrefs.GetInt("Part1/1"));
		Place(5, 0);
		Place(0, 10);
		Assert.False(vo1.isPlaying);
		Program.Hold("Backspace", 1);
		Place(5, 0);
		Place(0, 10);
		Assert.True(vo1.isPlaying);

		// Dropping the boss to 200 starts VoiceOver4 and stops VoiceOver1.
		Get<BossHealth>("Boss").health = 200;
		Program.Frames(2);
		Assert.True(Find("VoiceOver4").audio.isPlaying);
		Assert.False(vo1.isPlaying);
	}

	[Fact]
	public void CameraFollowsAndShakes () {
		Program.Start("Part1");
		Program.Hold("W", 20);
		Assert.Equal(Player().transform.position, Find("CameraTarget").transform.position);
		Transform cam = Camera.main.transform;
		Program.Hold("P", 1);
		Program.Frames(1);
		// The third argument is decimal precision, so shake only has to round to 2.0.
		Assert.Equal(2, Get<CameraShake>("CameraTarget").shake, 1);
		Assert.NotEqual(0, cam.localPosition.x);
		Program.Frames(105);
		// After 105 frames the shake has ended and the camera is back at its rest offset.
		Assert.Equal(new Vector3(0, 0, -20), cam.localPosition);
		Place(-10, 10);
		// Standing at (-10, 10) starts the same shake without P.
		Assert.Equal(2, Get<CameraShake>("CameraTarget").shake, 1);
	}

	[Fact]
	public void FireHurtsOnceASecondWhileInside () {
		Program.Start("Part1");
		Assert.Equal(Color.red, Find("Fire").GetComponent<Renderer>().material.color);
		Place(30, 10);
		PlayerHealth ph = Player().GetComponent<PlayerHealth>();
		// Entering the fire takes 3 at once and 3 more after 60 frames; leaving stops the damage.
		Assert.Equal(97, ph.health);
		Program.Frames(60);
		Assert.Equal(94, ph.health);
		Place(20, 0);
		Program.Frames(60);
		Assert.Equal(94, ph.health);
	}

	[Fact]
	public void HudSizesItselfFromTheScreen () {
		Program.Start("Part1");
		GameObject bar = Find("HealthBar");
		// Position and size are absolute screen pixels, checked against the values the HUD works
		// out from the screen.
		Assert.Equal(new Vector3(960, 1026, 0), bar.transform.position);
		Assert.Equal(576, ((RectTransform)bar.transform).sizeDelta.x, 1);
		Player().GetComponent<PlayerHealth>().health = 70;
		Program.Frames(1);
		Assert.Equal(70, bar.GetComponent<Slider>().value);
		GameObject left = Find("LeftPower");
		Assert.Equal(76, left.GetComponent<Text>().fontSize);
		Assert.Equal(192, left.transform.position.x, 1);
		Assert.Equal(324, ((RectTransform)Find("Radial").transform).sizeDelta.y, 1);

		Assert.False(Find("Radial").activeSelf);
		Input.mousePosition = new Vector3(960, 700, 0);
		// Holding the middle button opens the radial; the frame after it closes, the choice is
		// logged and the radial hides.
		Program.Hold("Mouse2", 3);
		Assert.True(Find("Radial").activeSelf);
		Assert.Equal(new Vector3(1035, 540, 0), Find("Slot0").transform.position);
		Program.Frames(1);
		Assert.True(Logged("You have selected: 2"));
		Assert.False(Find("Radial").activeSelf);
	}

	[Fact]
	public void LevelStartLogsTheWorld () {
		Program.Start("Part1");
		Assert.True(Logged("Ground (UnityEngine.GameObject)"));
		// Four log lines name Ground or end in a Wall object, and start-up logs no errors.
		Assert.Equal(4, Engine.log.FindAll(l => l.EndsWith("Wall (UnityEngine.GameObject)") || l.StartsWith("Ground")).Count);
		Assert.Equal(0, Engine.errors);
	}
}
