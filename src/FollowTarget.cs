using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// This runs in LateUpdate, so the target's movement for this frame is already applied.
		transform.position = target.transform.position;
	
	}
}
