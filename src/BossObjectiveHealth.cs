/*
 * Health for a boss objective: it takes hits, flashes its material, and runs timed fire and
 * electric damage while those flags are set. Unlike the other health scripts it never destroys
 * itself. Reaching zero only sets dead, which BossObjectiveManager reads and can undo by restoring
 * health.
 */
using UnityEngine;
using System.Collections;

public class BossObjectiveHealth : MonoBehaviour {

	public int health;
	public int startingHealth;
	public Color[] states;
	public int weakness;
	public bool burning;
	public bool electric;
	public bool dead;
	
	Renderer mr;
	BasicEnemyMovement bem;
	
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
		dead = false;
		mr = GetComponent<Renderer>();
		states [1] = mr.material.color;
		startingHealth = health;
		fireTime = startingHealth / 10.0f;
		fireDamage = startingHealth / 30;
		// Electric effects here are short. Health 200 shocks for 4 s at 5 per tick, while burning
		// lasts 20 s at 6 per tick.
		electricTime = startingHealth / 50.0f;
		electricDamage = startingHealth / 40;
	}
	
	// Update is called once per frame
	void Update () {
		if (burning) {
			OnFire ();
		}
		
		if (electric) {
			Electrocuted ();
		}
		
		// This is the only place dead is set, and it is re-set every frame while health stays at
		// or below zero. Raising health does not clear it.
		if (health <= 0) {
			dead = true;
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
		deltaTime += Time.deltaTime;
		if (deltaTime <= fireTime) {
			if(deltaTime > delay + lastFireDamage){
				Hurt(fireDamage);
				Debug.Log(this.gameObject.name + " is burning");
				lastFireDamage = deltaTime;
			}
		}
		
		else {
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
