/*
 * xUnit checks of player control through the example's scenes: movement and its rush zones,
 * dodging, pausing, power cycling, menus and portals. Each test loads a scene and presses keys
 * through Program. It then checks the player's transform, components and logged lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs 1 to 4 and 17, through the example's scenes.
public class PlayerTests {

	[Fact]
	public void MoveFollowsTheTurnedKeysAndRushZones () {
		Program.Start("Part1");
		// W moves along the world diagonal: 50 frames give (5, 0, 5), Direction 1 and the sprite
		// Player0.
		Program.Hold("W", 50);
		Vector3 p = Player().transform.position;
		Assert.Equal(5, p.x, 2);
		Assert.Equal(0, p.y, 2);
		Assert.Equal(5, p.z, 2);
		Assert.Equal(1, Player().GetComponent<Animator>().GetInteger("Direction"));
		Assert.Equal("Player0", Player().GetComponent<SpriteRenderer>().sprite.name);
		// Adding D keeps z at 5 and moves only x, from 5 to 10, with Direction 5.
		Program.Hold("W+D", 50);
		Assert.Equal(10, Player().transform.position.x, 2);
		Assert.Equal(5, Player().transform.position.z, 2);
		Assert.Equal(5, Player().GetComponent<Animator>().GetInteger("Direction"));
		// Facing north east turns the body to 270 degrees: its forward points along -x.
		Assert.Equal(-1, Player().transform.TransformDirection(Vector3.forward).x, 3);

		// From (-4, 0, -10), moving with S+A enters a zone that raises moveMag to 7.5; 80 frames
		// later it is back to 5.
		Player().transform.position = new Vector3(-4, 0, -10);
		Program.Hold("S+A", 20);
		Assert.Equal(7.5f, Player().GetComponent<PlayerControl>().moveMag);
		Program.Hold("S+A", 80);
		Assert.Equal(5f, Player().GetComponent<PlayerControl>().moveMag);
	}

	[Fact]
	public void DodgeIsInvincibleThenShiftsByTheLastVelocity () {
		Program.Start("Part1");
		Program.Hold("W+D+Space", 10);
		PlayerHealth ph = Player().GetComponent<PlayerHealth>();
		Assert.True(ph.invincible);
		// While invincible, a hit is only logged and health stays at 100.
		ph.Hurt(30);
		Assert.True(Logged("Tis but a scratch"));
		Assert.Equal(100, ph.health);
		Program.Hold("W+D", 16);
		// 26 frames at 5 a second, then the shift of 5 × dodgeMag 1.
		Assert.Equal(7.6f, Player().transform.position.x, 2);
		Assert.False(ph.invincible);
	}

	[Fact]
	public void EscapePausesAndContinueOrEscapeResumes () {
		Program.Start("Part1");
		Program.Hold("Escape", 1);
		Assert.True(Find("PauseScreen").activeSelf);
		Assert.False(Find("PlayerUI").activeSelf);
		// While paused, W does not move the player; after Continue, 10 frames of W give x 1.
		Program.Hold("W", 20);
		Assert.Equal(0, Player().transform.position.x, 3);
		Assert.True(Program.Click("Continue"));
		Program.Hold("W", 10);
		Assert.Equal(1, Player().transform.position.x, 2);
		Assert.True(Find("PlayerUI").activeSelf);
		Program.Hold("Escape", 1);
		// A second Escape unpauses, the same as Continue.
		Program.Hold("Escape", 1);
		Assert.False(Player().GetComponent<PlayerControl>().pause);
	}

	/// <summary>
	/// Presses the key once for each entry and records the label after each press.
	/// </summary>
	static string[] Cycle (string key, int times, Text text) {
		string[] seen = new string[times];
		for (int i = 0; i < times; i++) {
			Program.Hold(key, 1);
			seen[i] = text.text;
		}
		return seen;
	}

	[Theory]
	[InlineData("Part1", "Push,Fire Hands", "Lightning Bolt,Fireball")]
	[InlineData("Part3-2", "Push,Flames,Fire Hands", "Lightning Bolt,Ground Charge,Fireball")]
	[InlineData("Part4-1", "Push,Flames,Lightning Slash,Fire Hands", "Lightning Bolt,Ground Charge,Firebomb,Fireball")]
	public void PowersCycleAsTheLevelAllows (string level, string left, string right) {
		Program.Start(level);
		PlayerAttack pa = Player().GetComponent<PlayerAttack>();
		Assert.Equal("Fire Hands", pa.leftPower.text);
		// Pressing as many times as a level has powers goes all the way round, so each list ends
		// on the starting power.
		Assert.Equal(left, string.Join(",", Cycle("Q", left.Split(',').Length, pa.leftPower)));
		Assert.Equal(right, string.Join(",", Cycle("E", right.Split(',').Length, pa.rightPower)));
	}

	[Fact]
	public void MenusAndPortalsLoadLevels () {
		Program.Start("MainMenu");
		PlayerPrefs.SetInt("Part1/1", 1);
		Program.Click("Options");
		Assert.True(Logged("Coming soon"));
		Program.Click("Start");
		Program.Frames(2);
		Assert.Equal("Part1", Application.loadedLevelName);
		// Start loads Part1 and resets the Part1/1 mark set just before.
		Assert.Equal(0, PlayerPrefs.GetInt("Part1/1"));
		Assert.NotNull(Player());

		// The portal at (40, 10) takes F only while the player is inside.
		Program.Hold("F", 1);
		Place(40, 10);
		Program.Hold("F", 1);
		Program.Frames(1);
		Assert.Equal("Part3-1", Application.loadedLevelName);

		// Quit on the pause screen returns to MainMenu; Quit on the menu sets Engine.quit.
		Program.Hold("Escape", 1);
		Program.Click("Quit");
		Program.Frames(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Program.Click("Quit");
		Assert.True(Engine.quit);
	}
}
