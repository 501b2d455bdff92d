/*
 * Holds a boss's health, flashes its material on each hit, and applies timed fire and electric
 * damage while other code keeps those flags set. At zero health it shows the nextLevel object
 * hidden in Start and destroys the boss.
 */
using UnityEngine;
using System.Collections;

public class BossHealth : MonoBehaviour {

	public GameObject nextLevel;

	public int health;
	public int startingHealth;
	public Color[] states;
	public int weakness;
	public bool burning;
	public bool electric;
	public bool dead;
	
	Renderer mr;
	
	float deltaTime;
	float fireTime;
	int fireDamage;
	float electricTime;
	int electricDamage;
	
	float lastFireDamage=-10.0f;
	float delay=1.0f;
	float lastElectricDamage = -10.0f;
	
	// Use this for initialization
	void Start () {
		mr = GetComponent<Renderer>();
		// states[0] is the hit colour, and slot 1 is overwritten with the material's own colour so
		// Hurting can restore it. The array needs at least two entries.
		states [1] = mr.material.color;
		dead = false;
		startingHealth = health;
		// Tick sizes and durations scale with starting health and use integer division for damage.
		// For example, health 300 gives 30 s of burning at 10 per tick and 20 s of shocks at 7 per
		// tick.
		fireTime = startingHealth / 10.0f;
		fireDamage = startingHealth / 30;
		electricTime = startingHealth / 15.0f;
		electricDamage = startingHealth / 40;

		if (nextLevel != null){
			nextLevel.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (burning) {
			OnFire ();
		}

		if (electric) {
			Electrocuted ();
		}

		if (health <= 0) {
			if(rigidbody != null){
				rigidbody.isKinematic = true;
			}
			if(nextLevel!=null){
				nextLevel.SetActive(true);
			}
			dead = true;
			Destroy (this.gameObject);
			this.enabled = false;
		}
	}

	public void Hurt(int damage){
		Debug.Log ("hurt " + damage);
		health -= damage;
		StartCoroutine (Hurting ());
	}

	IEnumerator Hurting ()
	{
		mr.material.color = states[0];
		yield return new WaitForSeconds(0.5f);
		mr.material.color = states[1];
		
		
	}

	public void OnFire(){
		// deltaTime is one clock shared with Electrocuted. When both flags are set, each frame
		// adds time twice, and whichever effect ends first zeroes the clock for the other.
		deltaTime += Time.deltaTime;
		if (deltaTime <= fireTime) {
			if(deltaTime > delay + lastFireDamage){
				Hurt(fireDamage);
				Debug.Log(this.gameObject.name + " is burning");
				lastFireDamage = deltaTime;
			}
		}

		else {
			// lastFireDamage is reset too, so a later burn ticks like the first.
			deltaTime=0;
			lastFireDamage = -10.0f;
			burning = false;
		}
	}

	public void Electrocuted(){
		deltaTime += Time.deltaTime;

		if (deltaTime <= electricTime) {
			if(deltaTime > delay + lastElectricDamage){
				Hurt(electricDamage);
				Debug.Log(this.gameObject.name + " is SHOCKED at this predicament");
				lastElectricDamage = deltaTime;
			}
		} 
		
		else {
			deltaTime=0;
			lastElectricDamage = -10.0f;
			electric = false;
		}
	}

	IEnumerator Delay(float time){
		yield return new WaitForSeconds (time);

	}
}
