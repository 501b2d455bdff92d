using UnityEngine;

/// <summary>
/// Chases the player with a NavMeshAgent unless dead or stunned.
/// </summary>
public class BasicEnemyMovement : MonoBehaviour {

	public bool stunned;

	NavMeshAgent moveAgent;

	GameObject player;

	EnemyHealth eh;
	// Use this for initialization
	void Start () {
		moveAgent = GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player");
		eh = GetComponent<EnemyHealth>();
		// The agent moves the enemy but does not turn it.
		moveAgent.updateRotation = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!eh.dead && !stunned) {
			// The destination is reset every frame, so the path follows a moving player.
			moveAgent.SetDestination (player.transform.position);
		}
	}


}
