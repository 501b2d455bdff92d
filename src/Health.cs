/*
 * Abstract health base: Start copies health into startingHealth, Update marks dead once health
 * reaches zero or below, and Hurt subtracts damage and tints the renderer red for half a second.
 */
using UnityEngine;
using System.Collections;

public abstract class Health : MonoBehaviour {
	
	public bool dead;
	public int health = 100;
	public int startingHealth;
	private Renderer mr;
	
	
	// Use this for initialization
	void Start () {
		dead = false;
		startingHealth = health;
		mr = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (health <= 0){
			dead = true;
		}
	}
	
	public void Hurt (int damage){
		
		Debug.Log ("You are hurt!");
		
		health -= damage;
		
		StartCoroutine(Hurting());
		
		
	}
	IEnumerator Hurting(){
		
		mr.material.color = Color.red;
		yield return new WaitForSeconds(0.5f);
		
		
		mr.material.color = Color.white;
	}
}
