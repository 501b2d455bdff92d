/*
 * Holds private fields for a player and a tutorials array.
 */
using UnityEngine;

public class SetPause : MonoBehaviour {

	GameObject player;
	GameObject[] tutorials;

	void Start () {
	}

	void Update () {
	}

}
