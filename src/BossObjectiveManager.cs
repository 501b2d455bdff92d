/*
 * Watches a list of boss objectives, and while all of them are dead it counts up a timer. After
 * downTime seconds it revives every objective at full health and zeroes the timer. opening is true
 * on each frame in which all objectives are dead.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossObjectiveManager : MonoBehaviour {

	public List<GameObject> objectives;

	float deadDeltaTime;

	public bool opening;
	public float downTime=5.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		bool deadObjs=true;
		opening = true;
		foreach (GameObject go in objectives) {
			if(!go.GetComponent<BossObjectiveHealth>().dead){
				deadObjs=false;
				opening=false;
			}
		}

		if (deadObjs) {
			deadDeltaTime+= Time.deltaTime;
			if(deadDeltaTime >= downTime){
				foreach (GameObject go in objectives){
					go.GetComponent<BossObjectiveHealth>().dead = false;
					// dead must be cleared explicitly, since BossObjectiveHealth only ever sets it
					// to true.
					go.GetComponent<BossObjectiveHealth>().health = go.GetComponent<BossObjectiveHealth>().startingHealth;
				}
				deadDeltaTime=0.0f;
			}

		}

	}
}
