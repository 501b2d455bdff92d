using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Destroys this barrier once every listed boss objective reports dead.
/// </summary>
public class DeactivateBarrier : MonoBehaviour {
	
	public List<BossObjectiveHealth> objectives;
	
	private PropHealth ph;
	
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Iterates a copy so entries can be removed during the loop.
		foreach (BossObjectiveHealth en in objectives.ToArray()){
			if(en.dead){
				objectives.Remove(en);
			}
		}
		
		if (objectives.Count == 0) {
			Destroy(this.gameObject);
		}
	}
}
