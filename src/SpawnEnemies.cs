using UnityEngine;



/// <summary>
/// Spawns one toSpawn every spawnTime seconds until its own EnemyHealth dies.
/// </summary>
public class SpawnEnemies : MonoBehaviour {

	public Rigidbody toSpawn;
	public Transform spawnPos;

	public float spawnTime;
	public float spawnTimer;

	EnemyHealth eh;
	// Use this for initialization
	void Start () {
		spawnTimer = 0;
		eh = GetComponent<EnemyHealth>();
	}
	
	// Update is called once per frame
	void Update () {
		spawnTimer += Time.deltaTime;
		// The timer keeps running after death, but spawns stop.
		if (spawnTimer >= spawnTime  && !eh.dead) {
			Instantiate(toSpawn,spawnPos.position, transform.rotation);
			spawnTimer =0;
		}
	}


}
