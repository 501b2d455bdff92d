using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

// Jobs 5 to 11: powers, weaknesses, enemy health, melee and ranged enemies, wake-up zones.
public class CombatTests {

	// Faces east from x, z: the body's cone and muzzle point along +x.
	static void FaceEast (float x, float z) {
		Place(x - 0.1f, z);
		Program.Hold("W+D", 1);
	}

	[Fact]
	public void LeftPowersHitTheFirstEnemyInReachWithOwnCooldowns () {
		Program.Start("Part4-1");
		EnemyHealth spawner = Get<EnemyHealth>("Spawner");
		spawner.health = 1000;
		Find("Grunt1").transform.position = new Vector3(8.7f, 0, -7);
		FaceEast(8.7f, -10);
		Program.Aim(15, -10);
		// Not while the radial menu is open.
		Program.Hold("Mouse2+Mouse0", 1);
		Program.Frames(1);
		Assert.Equal(1000, spawner.health);
		Program.Hold("Mouse0", 1);
		Assert.Equal(900, spawner.health);
		Program.Hold("Mouse0", 1);
		Assert.Equal(900, spawner.health);
		Program.Hold("Q", 1);
		Program.Hold("Mouse0", 1);
		Assert.Equal(840, spawner.health);
		// Flames: the spawner ahead, not Grunt1 at 90 degrees.
		Program.Hold("Q", 1);
		Program.Hold("Mouse0", 1);
		Assert.Equal(800, spawner.health);
		Assert.Equal(100, Get<EnemyHealth>("Grunt1").health);
		Program.Hold("Q", 1);
		Program.Hold("Mouse0", 1);
		// 150, and the first shock tick on a weakness to shock.
		Assert.Equal(647, spawner.health);
		Assert.True(spawner.electric);
	}

	[Fact]
	public void RightPowersShootBoltAndCharge () {
		Program.Start("Part4-1");
		FaceEast(36, 0);
		Program.Aim(50, 0);
		Program.Hold("Mouse1", 1);
		Program.Frames(50);
		Assert.Equal(10, Get<EnemyHealth>("Archer").health);

		// The bolt stops at the portal: Grunt2 behind it is spared.
		Find("Grunt1").transform.position = new Vector3(36, 0, 10);
		Find("Grunt2").transform.position = new Vector3(45, 0, 10);
		FaceEast(33, 10);
		Program.Hold("E", 1);
		Program.Aim(36, 10);
		Program.Hold("LeftShift", 1);
		Assert.Equal(50, Get<EnemyHealth>("Grunt1").health);
		Assert.Equal(100, Get<EnemyHealth>("Grunt2").health);
		Assert.True(Logged("We hit a wall"));

		Program.Hold("E", 1);
		Program.Hold("Mouse1", 1);
		Assert.Equal(20, Get<EnemyHealth>("Grunt1").health);
		Assert.Equal(100, Get<EnemyHealth>("Grunt2").health);

		// The firebomb bursts on Grunt1; Grunt2, 8 units on, is inside its radius.
		Get<EnemyHealth>("Grunt1").health = 100;
		Program.Hold("E", 1);
		Program.Aim(40, 10);
		Program.Hold("Mouse1", 1);
		Program.Frames(30);
		Assert.Equal(60, Get<EnemyHealth>("Grunt2").health);
		// 40, and the first tick of the burn.
		Assert.Equal(57, Get<EnemyHealth>("Grunt1").health);
	}

	[Fact]
	public void WeaknessesBurnShockAndFling () {
		Program.Start("Part1");
		EnemyHealth grunt1 = Get<EnemyHealth>("Grunt1");
		FaceEast(35.5f, 3);
		Program.Aim(45, 3);
		Program.Hold("Mouse1", 1);
		Program.Frames(40);
		Assert.True(grunt1.burning);
		Program.Frames(550);
		// 50 from the fireball, then 3 a second for 10 s.
		Assert.Equal(20, grunt1.health);
		Assert.False(grunt1.burning);

		EnemyHealth archer = Get<EnemyHealth>("Archer");
		Program.Hold("E", 1);
		// From inside its range sphere, so only its body is on the line.
		FaceEast(41.5f, 0);
		Program.Aim(46, 0);
		Program.Hold("Mouse1", 1);
		Program.Frames(1);
		Assert.True(archer.electric);
		Assert.True(Get<RangedEnemyMovement>("Archer").stunned);
		Program.Frames(250);
		// 50 from the bolt, then 1 a second for 4 s.
		Assert.Equal(6, archer.health);
		Assert.False(Get<RangedEnemyMovement>("Archer").stunned);

		Program.Hold("Q", 1);
		Punch(40, -3);
		Program.Frames(50);
		Assert.True(Get<BasicEnemyMovement>("Grunt2").stunned);
		Assert.True(Find("Grunt2").transform.position.x > 41);
	}

	[Fact]
	public void EnemiesFlashShowABarDieAndDropAPickup () {
		Program.Start("Part1");
		GameObject grunt = Find("Grunt1");
		Program.Hold("Q", 1);
		Punch(40, 3);
		Assert.Equal(Color.red, grunt.GetComponent<Renderer>().material.color);
		EnemyHealthBar bar = Engine.objects.Find(o => o.GetComponent<EnemyHealthBar>()?.eh == grunt.GetComponent<EnemyHealth>()).GetComponent<EnemyHealthBar>();
		Assert.Equal(40, bar.GetComponent<Slider>().value);
		Assert.Equal(Color.Lerp(Color.green, Color.red, 0.6f), bar.color.GetComponent<Image>().color);
		Vector3 above = Camera.main.WorldToScreenPoint(grunt.transform.position);
		Assert.Equal(above.y + 162, bar.transform.position.y, 1);
		Assert.Contains(bar, Find("PlayerUI").GetComponentsInChildren<EnemyHealthBar>());
		Program.Frames(30);
		Assert.Equal(Color.white, grunt.GetComponent<Renderer>().material.color);

		Program.Hold("Q", 1);
		Program.Hold("Mouse0", 1);
		Assert.True(grunt == null);
		Assert.True(bar == null);
		GameObject drop = Find("HealthPickup(Clone)");
		Assert.Equal(20, drop.GetComponent<HealthPickup>().restore);

		// The pickup adds its restore, capped at the starting health, and goes.
		PlayerHealth ph = Player().GetComponent<PlayerHealth>();
		ph.health = 60;
		Place(20, 10);
		Assert.Equal(85, ph.health);
		Assert.Null(Find("Pickup"));
		ph.health = 90;
		Place(40, 3);
		Assert.Equal(100, ph.health);
		Assert.True(drop == null);
	}

	[Fact]
	public void MeleeEnemiesChaseAndHitUntilThePlayerDies () {
		Program.Start("Part1");
		Place(30, 0);
		Program.Frames(150);
		Vector3 to = Find("Grunt1").transform.position - Player().transform.position;
		Assert.Equal(1.2f, to.magnitude, 1);
		PlayerHealth ph = Player().GetComponent<PlayerHealth>();
		Assert.Equal(100, ph.health);
		Program.Frames(150);
		Assert.Equal(80, ph.health);
		ph.health = 10;
		Program.Frames(150);
		Assert.True(ph.dead);
		Assert.False(Player().GetComponent<PlayerControl>().enabled);
		Program.Hold("W", 20);
		Assert.Equal(30, Player().transform.position.x, 2);
	}

	[Fact]
	public void RangedEnemiesCloseInBackOffAndShoot () {
		Program.Start("Part1");
		Place(30, 0);
		Get<EnemyHealth>("Grunt1").health = 0;
		Get<EnemyHealth>("Grunt2").health = 0;
		// From afar it comes to backOff (5) from the player.
		Program.Frames(200);
		Assert.InRange(Find("Archer").transform.position.x, 34.5f, 35.5f);
		Place(32, 0);
		Program.Frames(50);
		Assert.True(Find("Archer").transform.position.x > 36.5f);
		Program.Frames(200);
		Assert.Equal(90, Player().GetComponent<PlayerHealth>().health);
	}

	[Fact]
	public void WakeUpZonesWaitForThePlayer () {
		Program.Start("Part1");
		Find("Grunt2").transform.position = new Vector3(30, 0, -3);
		Program.Frames(50);
		Assert.False(Get<BasicEnemyMovement>("Grunt1").enabled);
		Assert.Equal(40, Find("Grunt1").transform.position.x);
		Place(30, 0);
		Program.Frames(50);
		Assert.True(Get<BasicEnemyMovement>("Grunt1").enabled);
		Assert.True(Get<EnemyRangedAttack>("Archer").enabled);
		Assert.True(Find("Grunt1").transform.position.x < 39);
	}
}
