using UnityEngine;
using System.Collections;

/// <summary>
/// Fire, shock and fling strength all scale from the health the prop starts with.
/// </summary>
public class PropHealth : MonoBehaviour {

	/*
	 * 
	 *Attached to props 
	 */

	public int health;
	public int startingHealth;
	public Color[] states;
	public int weakness;

	public bool burning;
	public bool electric;
	public bool flung;

	public bool dead;
	
	/// <summary>
	/// Starting at -10 lets the first tick land on the first frame once deltaTime passes delay -
	/// 10.
	/// </summary>
	private float lastFireDamage = -10f;
	private float delay = 1f; //starts damage at 1 seconds
	private float lastElectricDamage = -10f;

	private Renderer mr;

	private float deltaTime; //time of effect
	private float fireTime; //max fire effect time
	private int fireDamage; //damage of fire per second
	
	private float electricTime; //max electrocution time
	private int electricDamage; //electricity damage per second

	private float flingForce; //force to fling object away	
	private float flingStunTime; //stun time after fling
	
	private bool flingOnce = true; //ensures the fling only happens once

	/// <summary>
	/// Example: startingHealth 300 gives 30 s of fire at 10 per tick and 20 s of shock at 7 per
	/// tick; integer division drops these to 0 below 30 or 40 health.
	/// </summary>
	void Awake() {
		startingHealth = health;
		mr = GetComponent<Renderer>();
		dead = false;

		burning = false;
		electric = false;

		fireTime = startingHealth/10f;
		fireDamage = startingHealth/30;
		electricTime = startingHealth/15f;
		electricDamage = startingHealth/40;
		flingForce = startingHealth/10f;
		flingStunTime = startingHealth/15f;
	}

	void Update() {
		//check for burning
		if(burning) {
			OnFire();
		}
		//check for electricity
		if(electric) {
			Electrocuted();
		}
		//set dead bools if dead
		if(health <= 0) {
			if(rigidbody != null) {
				rigidbody.isKinematic = true;
			}
			dead = true;
			Destroy(this.gameObject);
			this.enabled = false;
		}
	}

	public void Hurt(int damage) {
		Debug.Log("hurt " + damage);
		health -= damage;
		StartCoroutine(Hurting());
	}
	
	IEnumerator Hurting() {
		mr.material.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		mr.material.color = Color.white;
	}
	
	/// <summary>
	/// deltaTime is shared with Electrocuted, so burning and shock at once advance one timer twice
	/// per frame.
	/// </summary>
	public void OnFire() {
		deltaTime += Time.deltaTime;
		if(deltaTime <= fireTime) {
			// One tick per second of effect time, measured from the last tick.
			if(deltaTime > delay + lastFireDamage) {
				Hurt(fireDamage);
				Debug.Log(gameObject.name + " is burning");
				lastFireDamage = deltaTime;
			}
		}
		//Resets the timer
		else {
			deltaTime = 0;
			lastFireDamage = -10f;
			burning = false;
		}
	}
	
	public void Electrocuted() {
		deltaTime += Time.deltaTime;
		if(deltaTime <= electricTime) {
			if(deltaTime > delay + lastElectricDamage) {
				Hurt(electricDamage);
				Debug.Log(gameObject.name + " is SHOCKED at this predicament");
				lastElectricDamage = deltaTime;
			}
		}
		//Resets the timer
		else {
			deltaTime = 0;
			lastElectricDamage = -10f;
			electric = false;
		}
	}
	
	/// <summary>
	/// The impulse points away from the player and scales with distance, since throwDir is not
	/// normalized.
	/// </summary>
	public void Flung() {
		if(flingOnce) {
			
			Vector3 playerPos = GameObject.FindGameObjectWithTag ("Player").transform.position;
			Vector3 throwDir = transform.position - playerPos;
			rigidbody.AddForce(throwDir * flingForce, ForceMode.Impulse);
		}
		deltaTime += Time.deltaTime;
		if(deltaTime > 0) {
			flingOnce = false;
		}
	}
}
