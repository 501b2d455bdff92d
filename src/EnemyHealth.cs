/*
 * Runs a regular enemy's health, its on-screen health bar, hit flashes, and the burning, electric
 * and flung effects that other code switches on through flags. Each frame it places the bar above
 * the enemy's screen point and runs the active effects. On death it drops a pickup restoring a
 * fifth of starting health and destroys itself. Electric and fling effects stun whichever movement
 * component is present.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyHealth : MonoBehaviour {

	public GameObject healthBar;
	public GameObject healthDrop;
	GameObject healthBarInst;
	GameObject healthDropInst;
	private float offSet;
	private EnemyHealthBar ehb;
	public Color[] states;
	public int health;
	private int startingHealth; 
	public int weakness;
	public bool burning;
	public bool electric;
	public bool flung;
	public bool dead;

	Renderer mr;
	BasicEnemyMovement bem;
	RangedEnemyMovement rem;

	float deltaTime;
	float fireTime;
	int fireDamage;
	float electricTime;
	int electricDamage;
	float flingForce;
	float flingStunTime;

	float lastFireDamage=-10.0f;
	float delay=1.0f;
	float lastElectricDamage = -10.0f;
	bool flingOnce=true;

	// Use this for initialization
	protected void Awake () {
		startingHealth = health;

		if (GetComponent<BasicEnemyMovement> () != null) {
			bem=GetComponent<BasicEnemyMovement>();
		}

		if (GetComponent<RangedEnemyMovement> () != null) {
			rem=GetComponent<RangedEnemyMovement>();
		}

		dead = false;
		burning = false;
		electric = false;
		mr = GetComponent<Renderer>();
		// Slot 1 is overwritten with the material's colour so Hurting can restore it. states needs
		// at least two entries.
		states [1] = mr.material.color;
		healthBarInst = Instantiate(healthBar) as GameObject;
		healthBarInst.transform.SetParent (GameObject.FindGameObjectWithTag ("PlayerUI").transform);
		ehb = healthBarInst.GetComponent<EnemyHealthBar>();
		ehb.eh = this;
		ehb.xScale = 0.2f;
		ehb.yScale = 0.05f;
		// The bar sits 15% of the screen height above the enemy's projected position.
		offSet = Screen.height * 0.15f;
		fireTime = startingHealth / 10.0f;
		fireDamage = startingHealth / 30;
		electricTime = startingHealth / 15.0f;
		electricDamage = startingHealth / 40;
		// Example: health 150 gives 15 s of burning at 5 per tick and 10 s of shocks at 3 per
		// tick. It also gives a fling impulse of 15 times the offset from the player and a 10 s
		// fling stun.
		flingForce = startingHealth / 10.0f;
		flingStunTime = startingHealth / 15.0f;
	}
	
	// Update is called once per frame
	protected void Update () {
		Vector3 pos = Camera.main.WorldToScreenPoint (transform.position);
		ehb.xPos = pos.x;
		ehb.yPos = pos.y + offSet;

		if (burning) {
			OnFire ();
		}

		if (electric) {
			Electrocuted ();
		}

		if (flung) {
			Flung ();
		}

		if (health <= 0) {
			if(bem!=null){
				bem.enabled=false;
			}
			if(rigidbody != null){
				rigidbody.isKinematic = true;
			}
			healthDropInst = Instantiate (healthDrop, transform.position, transform.rotation)as GameObject;
			// Health 150 yields a pickup restoring 30.
			healthDropInst.GetComponent<HealthPickup>().restore=startingHealth/5;
			dead=true;
			Destroy (this.gameObject);
			this.enabled=false;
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
		// deltaTime is a single clock shared by burning, electric and fling. Overlapping effects
		// advance it together, and the first to expire zeroes it for the others.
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
			if(bem!=null){
				bem.stunned=true;
			}
			if(rem!=null){
				rem.stunned=true;
			}
			// lastElectricDamage starts at -10, so the first tick lands on the first frame and
			// later ticks follow once a second.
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
			if(bem!=null){
				bem.stunned=false;
			}
			if(rem!=null){
				rem.stunned=false;
			}
		}
	}

	public void Flung(){
		if (flingOnce) {
			Vector3 playerPos = GameObject.FindGameObjectWithTag ("Player").transform.position;
			Vector3 awayFromPlayer = this.transform.position - playerPos;
			// The offset is not normalized, so an enemy farther from the player is pushed harder.
			rigidbody.AddForce (awayFromPlayer * flingForce, ForceMode.Impulse);
		}
		deltaTime += Time.deltaTime;
		// flingOnce blocks a second impulse on later frames until the fling ends.
		if(deltaTime>0.0f)
			flingOnce = false;

		if (deltaTime <= flingStunTime) {
			if(bem!=null){
				bem.stunned=true;
			}
			if(rem!=null){
				rem.stunned=true;
			}

		} 
		
		else {
			flung=false;
			deltaTime=0;
			flingOnce = true;
			if(bem!=null){
				bem.stunned=false;
			}
			if(rem!=null){
				rem.stunned=false;
			}
		}
	}

	IEnumerator Delay(float time){
		yield return new WaitForSeconds (time);

	}
}
