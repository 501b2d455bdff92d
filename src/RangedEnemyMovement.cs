using UnityEngine;

/// <summary>
/// Keeps its distance: it backs away when within backOff, otherwise it heads for a point offset
/// from the player.
/// </summary>
public class RangedEnemyMovement : MonoBehaviour {

	NavMeshAgent moveAgent;
	
	GameObject player;
	
	EnemyHealth eh;
	EnemyRangedAttack era;

	public float backOff = 5.0f;

	public bool stunned;

	// Use this for initialization
	void Start () {
		moveAgent = GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag("Player");
		eh = GetComponent<EnemyHealth>();
		era = GetComponent<EnemyRangedAttack>();
		moveAgent.updateRotation = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (!eh.dead && !era.isFiring && !stunned) {
			Vector3 awayFromPlayer = transform.position - player.transform.position;
			if(awayFromPlayer.magnitude <= backOff){
				// Moves one more offset-length further away from the player.
				moveAgent.SetDestination (transform.position + awayFromPlayer);
			}
			else{
				// Aims at the point backOff from the player on its own side.
				moveAgent.SetDestination (player.transform.position + awayFromPlayer * (backOff / awayFromPlayer.magnitude) );
			}
		}
		else {
			// Kills any physics drift while firing, stunned or dead.
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
}
