/*
 * Hits the player-tagged target for damage every attackGap seconds while it is inside this
 * object's trigger. The timer pauses rather than resets on exit, so time already built up counts
 * toward the next hit.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {
	public GameObject target;
	public int damage=10;
	public float attackGap=3.0f;

	private float attackTimer;

	private bool inRange;

	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (inRange) {
			attackTimer += Time.deltaTime;
			if (attackTimer >= attackGap) {
				target.GetComponent<PlayerHealth>().Hurt(damage);
				attackTimer=0;
			}
		}

	}



	void OnTriggerEnter(Collider other){
		if(other.gameObject == target){
			inRange=true;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject == target){
			inRange=false;
		}
	}

}
