/*
 * On touching any non-trigger collider, damages every Enemy-tagged collider within radius and then
 * destroys itself; otherwise it expires after 3 s. When damageType equals a target's weakness it
 * flags an effect. For enemies 1 means burning, 2 electric and 3 flung, while boss types only take
 * burning.
 */
using UnityEngine;

public class ExplosiveProjectile : MonoBehaviour {
	
	public int damage;
	public int damageType;
	public int radius;

	
	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, 3.0f);
	}
	
	//Called when something comes within the Trigger space
	void OnTriggerEnter(Collider other){
		//triggers don't get triggered, so if it's a trigger don't do anything
		if (!other.isTrigger) {

			Collider[] hitColliders = Physics.OverlapSphere (transform.position, radius);
			foreach(Collider hit in hitColliders){
				// Only colliders tagged Enemy count, so props, objectives and bosses must carry
				// that tag to be hit.
				if(hit.tag == "Enemy" && !hit.isTrigger){
					if(hit.GetComponent<EnemyHealth>()!= null){
						EnemyHealth eh = hit.GetComponent<EnemyHealth>();
						// Health is lowered directly rather than through Hurt, so enemies,
						// objectives and bosses do not flash from explosions. Props go through
						// Hurt instead.
						eh.health -= damage;
						ElementalDamage(damageType, eh);
					}

					if(hit.GetComponent<PropHealth>()!=null && hit.GetComponent<PropHealth>().enabled){
						hit.GetComponent<PropHealth>().Hurt(damage);
					}
				
					if(hit.GetComponent<BossObjectiveHealth>()!=null){
						BossObjectiveHealth boh = hit.GetComponent<BossObjectiveHealth>();
						boh.health -= damage;
						BossObjectiveElementalDamage(damageType, boh);
					}

					if(hit.GetComponent<BossHealth>()!=null){
						BossHealth bh= hit.GetComponent<BossHealth>();
						bh.health -= damage;
						BossElementalDamage(damageType, bh);
					}
				}
			
			}
			//Destroy the object this script is attached to
			Destroy (this.gameObject);
		}
	}

	void ElementalDamage(int damageType, EnemyHealth eh){
		if (damageType == eh.weakness) {
			Debug.Log ("He's weak");
			if(damageType == 1) {
				eh.burning = true;
			}
			else if(damageType == 2) {
				eh.electric = true;
			}
			else if(damageType == 3) {
				eh.flung = true;
			}
		}
	}

	void BossObjectiveElementalDamage(int damageType, BossObjectiveHealth boh){
		if (damageType == boh.weakness) {
			Debug.Log ("He's weak");
			if(damageType == 1) {
				boh.burning = true;
			}

		}
	}
	void BossElementalDamage(int damageType, BossHealth bh){
		if (damageType == bh.weakness) {
			Debug.Log ("He's weak");
			if(damageType == 1) {
				bh.burning = true;
			}
			
		}
	}
}
