/*
 * Tracks the player's health. Hurt subtracts damage and flashes the sprite red unless the
 * invincible flag set during a dodge is on, Update disables PlayerControl at zero or below, and
 * touching a Pickup restores health.
 */
using UnityEngine;
using System.Collections;

public class PlayerHealth : MonoBehaviour {

	public int startingHealth;
	public bool dead;
	public int health = 100;

	public bool invincible;

	private PlayerControl pc;

	private SpriteRenderer sr;

	// Use this for initialization
	void Start () {
		pc = GetComponent<PlayerControl>();
		sr = GetComponent<SpriteRenderer>();
		startingHealth = health;
		invincible = false;
		dead = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (health <= 0){
			dead = true;
			pc.enabled = false;
		}
	
	}

	void OnCollisionEnter(Collision col){
		if (col.collider.tag == "Pickup"){
			HealthPickup healthRestore = col.gameObject.GetComponent<HealthPickup>();

			// Healing is capped at startingHealth: health 90 plus restore 25 gives 100, not 115.
			if (health + healthRestore.restore > startingHealth){
				health = startingHealth;
			}else{
				health += healthRestore.restore;
			}

			Destroy (col.gameObject);
		}

	}
	
	public void Hurt (int damage){

		if (invincible == false){
			health -= damage;
			
			StartCoroutine(Hurting());
		}else{
			Debug.Log ("Tis but a scratch");
		}
	}
	IEnumerator Hurting(){
		
		sr.material.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		
		
		sr.material.color = Color.white;
	}
}
