/*
 * Keeps a group of enemies dormant until the player first enters this trigger. Start switches off
 * each listed enemy's movement, ranged attack, NavMeshAgent and any ActivateEnemies script on it.
 * The first Player entry switches the same components back on.
 */
using UnityEngine;

public class ActivateEnemies : MonoBehaviour {

	public GameObject[] enemies;
	private BasicEnemyMovement bem;
	private RangedEnemyMovement rem;
	
	/// <summary>
	/// Latches true after the first activation, so later entries by the player do nothing.
	/// </summary>
	private bool activated;

	void Start () {
		activated = false;
		// Each component is looked up and null-checked separately because an enemy may carry only
		// some of them.
		foreach (GameObject e in enemies) {
			if(e.GetComponent<BasicEnemyMovement>() != null) {
				e.GetComponent<BasicEnemyMovement>().enabled = false;
			}
			if(e.GetComponent<RangedEnemyMovement>() != null) 
			{
				e.GetComponent<RangedEnemyMovement>().enabled = false;
			}
			if(e.GetComponent<EnemyRangedAttack>() != null) {
				e.GetComponent<EnemyRangedAttack>().enabled = false;
			}
			if(e.GetComponent<NavMeshAgent>() != null) {
				e.GetComponent<NavMeshAgent>().enabled = false;
			}
			if(e.GetComponent<ActivateEnemies>() != null) {
				e.GetComponent<ActivateEnemies>().enabled = false;
			}
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && !activated) {
			// This loop mirrors Start, so any component added to one list must be added to the
			// other.
			foreach(GameObject e in enemies) {
				if(e.GetComponent<BasicEnemyMovement>() != null) {
					e.GetComponent<BasicEnemyMovement>().enabled = true;
				}
				if(e.GetComponent<RangedEnemyMovement>() != null) 
				{
					e.GetComponent<RangedEnemyMovement>().enabled = true;
				}
				if(e.GetComponent<EnemyRangedAttack>() != null) {
					e.GetComponent<EnemyRangedAttack>().enabled = true;
				}
				if(e.GetComponent<NavMeshAgent>() != null) {
					e.GetComponent<NavMeshAgent>().enabled = true;
				}
				if(e.GetComponent<ActivateEnemies>() != null) {
					e.GetComponent<ActivateEnemies>().enabled = true;
				}

			}
			activated = true;
		}
	}
}
