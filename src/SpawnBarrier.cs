using UnityEngine;

public class SpawnBarrier : MonoBehaviour {

	public GameObject barrier;
	/// <summary>
	/// passed is never set here, so the barrier is re-enabled on every player entry.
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
		}
	}

	void Update () {
	
	}
}
