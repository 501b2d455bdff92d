/*
 * Drives a projectile that lives at most five seconds. When it touches a non-trigger collider
 * tagged Enemy, it hurts each enemy, prop, boss objective or boss health component it finds. It
 * then sets elemental effects where its damage type matches that target's weakness. Any other
 * non-trigger collider destroys it.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public int damage;
	public int damageType;
	public bool destroyOnHit;

	void Start () {
		Destroy(this.gameObject, 5);
	}

	void OnTriggerEnter(Collider other) {
		// Trigger volumes are ignored, so the shot passes through them.
		if (!other.isTrigger) {
			if (other.tag == "Enemy") {
				if(other.GetComponent<EnemyHealth>() != null)
				{
					other.GetComponent<EnemyHealth>().Hurt(damage);
					ElementalDamage(damageType, other.GetComponent<EnemyHealth>());
				}
				if(other.GetComponent<PropHealth>() != null && other.GetComponent<PropHealth>().enabled)
				{
					other.GetComponent<PropHealth>().Hurt(damage);
				}
				if(other.GetComponent<BossObjectiveHealth>() != null)
				{
					other.GetComponent<BossObjectiveHealth>().Hurt(damage);
					BossObjectiveElementalDamage(damageType, other.GetComponent<BossObjectiveHealth>());
				}
				// The boss takes damage only while its BossObjectiveManager's opening flag is set.
				if(other.GetComponent<BossHealth>() != null && other.GetComponent<BossObjectiveManager>().opening)
				{
					other.GetComponent<BossHealth>().Hurt(damage);
					BossElementalDamage(damageType, other.GetComponent<BossHealth>());
				}

				// Without destroyOnHit the projectile keeps flying and can hit further enemies
				// until its timer ends.
				if(destroyOnHit)
					Destroy(this.gameObject);

			} else {
				Destroy(this.gameObject);
			}
		}
	}

	/// <summary>
	/// On a matching weakness, type 1 sets burning and type 2 sets electric; any other matching
	/// type only logs.
	/// </summary>
	void ElementalDamage(int damageType, EnemyHealth eh) {
		//if the projectile is the same type as the enemy weakness
		if(damageType == eh.weakness) {
			Debug.Log("He's weak");
			if(damageType == 1) {
				eh.burning = true;
			} else if(damageType == 2) {
				eh.electric = true;
			}
		}
	}

	void BossObjectiveElementalDamage(int damageType, BossObjectiveHealth boh) {
		//if the projectile is the same type as the enemy weakness
		if(damageType == boh.weakness) {
			Debug.Log("He's weak");
			if(damageType == 1) {
				boh.burning = true;
			} else if(damageType == 2) {
				boh.electric = true;
			}
		}
	}

	void BossElementalDamage(int damageType, BossHealth bh) {
		//if the projectile is the same type as the enemy weakness
		if(damageType == bh.weakness) {
			Debug.Log("He's weak");
			if(damageType == 1) {
				bh.burning = true;
			} else if(damageType == 2) {
				bh.electric = true;
			}
		}
	}
}
