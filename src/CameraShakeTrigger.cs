/*
 * Copies this trigger's shake and shakeAmount into the CameraShake on the CameraTarget object
 * whenever the player enters.
 */
using UnityEngine;

public class CameraShakeTrigger : MonoBehaviour {
	private CameraShake cs;
	public float shake = 2.0F;
	public float shakeAmount = 0.5f;

	void Start () {
		cs = GameObject.FindGameObjectWithTag("CameraTarget").GetComponent<CameraShake>();
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			Debug.Log("shaking");
			cs.shake = shake;
			cs.shakeAmount = shakeAmount;
		}
	}

	void Update () {
	
	}
}
