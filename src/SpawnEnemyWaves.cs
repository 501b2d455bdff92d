using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns one enemy at every spawn point each spawnTime seconds, or at once when wave is empty.
/// </summary>
public class SpawnEnemyWaves : MonoBehaviour {
	public Rigidbody[] toSpawn;
	public List<Rigidbody> wave;
	
	public Transform[] spawnPoints;
	
	public float spawnTime;
	public float spawnTimer;
	private bool invincible;
	
	// Use this for initialization
	void Start () {
		spawnTimer = 0;
		if(GetComponent<EnemyHealth>()!=null){
			invincible=false;
		}
		else invincible=true;
	}
	
	// Update is called once per frame
	void Update () {
		spawnTimer += Time.deltaTime;

		// wave never has entries removed, so after the first spawn only the timer triggers new
		// waves.
		if (spawnTimer >= spawnTime || wave.Count == 0) {
			foreach(Transform t in spawnPoints){
				Debug.Log("spawning");
				// Random.Range on ints excludes the maximum, so every prefab in toSpawn can come.
				Rigidbody spawned = Instantiate(toSpawn[Random.Range(0,toSpawn.Length)],t.position, t.rotation)as Rigidbody;
				wave.Add(spawned);
				// Weakness is 1 or 2 only (fire or shock), never 3 (fling).
				spawned.GetComponent<EnemyHealth>().weakness = Random.Range(1,3);
			}
			spawnTimer =0;
		}
	}
}
