using UnityEngine;


public class Fire : MonoBehaviour {

	private bool onPlayerEnter;

	private float delay = 1.0f;

	private float deltaTime;
	/// <summary>
	/// Starts far below zero so the very first frame of each contact already deals damage.
	/// </summary>
	private float lastDamage = -10f;

	private PlayerHealth ph;

	void Start () {
		renderer.material.color = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
		if (onPlayerEnter == true){
	
			deltaTime += Time.deltaTime;
			
			// Integer division: a starting health of 100 deals 3 per tick, with one tick per
			// second of contact.
			int damage = ph.startingHealth / 30;
			if (deltaTime > delay + lastDamage)
			{
				ph.Hurt(damage);
				lastDamage = deltaTime;
			}
			
		}else{
			
			deltaTime = 0;
			lastDamage = -10f;
		
		}
	}

	void OnTriggerEnter (Collider other){
		if (other.tag == "Player") {
			onPlayerEnter = true;
			ph = other.GetComponent<PlayerHealth>();

		}
	}
	void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			onPlayerEnter = false;
			
		}
	}
}
