using UnityEngine;

/// <summary>
/// Items stay hidden until boss health reaches limit, then are re-enabled every frame.
/// </summary>
public class BossActivateEnemies : MonoBehaviour {

	public GameObject[] itemsToActivate;

	public int index; //the index of the health
	public int limit; //the lower limit that the index can go to

	private BossHealth bh;

	// Use this for initialization
	void Start () {
		foreach(GameObject ita in itemsToActivate) {
			ita.SetActive(false);
		}

		bh = GetComponent<BossHealth>();
	}

	// Update is called once per frame
	void Update () {
		if(index <= limit) {
			foreach(GameObject ita in itemsToActivate) {
				ita.SetActive(true);
			}
		}
	}
}
