using UnityEngine;

public class SpawnBarrier : MonoBehaviour {

	public GameObject barrier;
	/// <summary>
	/// Set on the first player entry, so the barrier rises only once.
	/// </summary>
	private bool passed;

	/// <summary>
	/// Hidden at load until the player reaches the trigger.
	/// </summary>
	void Start () {
		barrier.SetActive(false);
	}

	void OnTriggerEnter(Collider other) {
		//once the player crosses, the barrier is triggered
		if(other.tag == "Player" && !passed) {
			barrier.SetActive(true);
			passed = true;
		}
	}

	void Update () {
	
	}
}
