using UnityEngine;

/// <summary>
/// Enemy shot; it hurts the player and despawns after 5 s at most.
/// </summary>
public class EnemyProjectile : MonoBehaviour {

	public int damage;
	public string damageType;
	
	public bool destroyOnHit;
	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, 5.0f);
	}
	
	//Called when something comes within the Trigger space
	void OnTriggerEnter(Collider other){
		//triggers don't get triggered, so if it's a trigger don't do anything

		if (!other.isTrigger && other.tag != "Enemy") {
			if(other.tag == "Player"){
				other.GetComponent<PlayerHealth>().Hurt(damage);
				if(destroyOnHit)
					Destroy (this.gameObject);
			}
			else
				Destroy(this.gameObject);
	}
  }
}
