/*
 * While the player is inside a sphere trigger sized to range, this fires a projectile every
 * attackGap seconds. The shot spawns one unit above the enemy and flies flat toward the player at
 * speed. isFiring marks a window around each shot, and RangedEnemyMovement reads it to hold the
 * enemy still.
 */
using UnityEngine;

public class EnemyRangedAttack : MonoBehaviour {
	public GameObject target;
	public GameObject projectile;
	public int damage=10;
	public float attackGap=3.0f;
	public float range = 5.0f;

	public float speed = 3.0f;

	private float attackTimer;

	public bool isFiring;

	private bool inRange;

	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player");
		GetComponent<SphereCollider>().radius=range;
		inRange=false;
		isFiring = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (inRange) {
			attackTimer += Time.deltaTime;

			Vector3 dir = target.transform.position-transform.position;
			dir.Normalize();
			if (attackTimer >= attackGap) {
				GameObject spawnedP=Instantiate(projectile,transform.position+Vector3.up,Quaternion.LookRotation(dir)) as GameObject;
				EnemyProjectile ep = spawnedP.GetComponent<EnemyProjectile>();
				ep.destroyOnHit = true;
				ep.damage=damage;
				Vector3 vel = dir * speed;
				spawnedP.rigidbody.velocity = new Vector3(vel.x,0,vel.z);
				attackTimer=0;

			}
			// && binds tighter than ||. With attackGap 3, isFiring is true for timer values 2.5 to
			// 3 and 0 to 0.5, the half second on each side of a shot.
			if(attackTimer >= attackGap - 0.5f && attackTimer <= attackGap || attackTimer <= 0.5f){
				isFiring=true;
			}
			else{
				isFiring = false;
			}

		}
		else{
			isFiring=false;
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
