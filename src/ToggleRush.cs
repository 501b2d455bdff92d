/*
 * When the player enters, sets its move magnitude to 7.5 if onOff is true, otherwise to 5.
 */
using UnityEngine;

public class ToggleRush : MonoBehaviour {
	
	public bool onOff; //turn rush off or on

	void Start () {
	}

	void Update () {
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player") {
			PlayerControl pc = other.GetComponent<PlayerControl>();
			if(onOff) {
				pc.moveMag = 7.5f;
			} else {
				pc.moveMag = 5;
			}
		}
	}
}
