using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the barrier's PropHealth switched off until every listed enemy has been destroyed.
/// </summary>
public class ActivateBarrier : MonoBehaviour {

	public List<GameObject> enemies;

	private PropHealth ph;


	// Use this for initialization
	void Start () {
		ph = GetComponent<PropHealth> ();
		ph.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Iterates a copy so destroyed entries can be removed from the list mid-loop; Unity
		// reports destroyed objects as null.
		foreach (GameObject en in enemies.ToArray()){
			if(en==null){
				enemies.Remove(en);
			}
		}

		// With an empty list from the start, the prop becomes damageable on the first frame.
		if (enemies.Count == 0) {
				ph.enabled = true;
		}
	}
}
