/*
 * Keeps the barrier in its first child active until every listed objective has been destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectiveTrigger : MonoBehaviour {

	public List<GameObject> objectives;
	private GameObject barrier;

	void Start () {
		barrier = transform.GetChild(0).gameObject;
		barrier.SetActive(true);
	}

	void Update () {
		// Iterates a copy so that removing destroyed entries doesn't disturb the loop.
		foreach(GameObject o in objectives.ToArray()) {
			if(o == null) {
				objectives.Remove(o);
			}
		}
		if(objectives.Count == 0) {
			barrier.SetActive(false);
		}
	}
}
