using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Jobs 1 to 4: the player in the example's level.
public class PlayerTests {

	static GameObject Player () { return GameObject.FindGameObjectWithTag("Player"); }

	[Fact]
	public void MoveFollowsTheTurnedKeys () {
		Program.Start("Part1");
		Input.Press(KeyCode.W);
		Program.Frames(50);
		Vector3 p = Player().transform.position;
		Assert.Equal(5, p.x, 2);
		Assert.Equal(0, p.y, 2);
		Assert.Equal(5, p.z, 2);
		Assert.Equal(1, Player().GetComponent<Animator>().GetInteger("Direction"));
		Input.Press(KeyCode.D);
		Program.Frames(50);
		Assert.Equal(10, Player().transform.position.x, 2);
		Assert.Equal(5, Player().transform.position.z, 2);
	}
}
