/*
 * Copies the current health of a health component on the same object into the linked
 * LimitTrigger's index every frame.
 */
using UnityEngine;

public class HealthLimitCompanion : MonoBehaviour {

	public LimitTrigger lt;

	private EnemyHealth eh;
	private BossHealth bh;
	private BossObjectiveHealth boh;
	private PropHealth ph;

	private bool hasEH;
	private bool hasBH;
	private bool hasBOH;
	private bool hasPH;

	// Use this for initialization
	void Start () {
		hasEH = false;
		hasBH = false;
		hasBOH = false;
		hasPH = false;

		if(GetComponent<EnemyHealth>() != null){
			eh = GetComponent<EnemyHealth>();
			hasEH = true;
		}
		if(GetComponent<BossObjectiveHealth>() != null){
			boh = GetComponent<BossObjectiveHealth>();
			hasBOH = true;
		}
		if(GetComponent<BossHealth>() != null){
			bh = GetComponent<BossHealth>();
			hasBH = true;
		}
		if(GetComponent<PropHealth>() != null){
			ph = GetComponent<PropHealth>();
			hasPH = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// When several health components are present, only the first in this order is used:
		// EnemyHealth, BossHealth, BossObjectiveHealth, PropHealth.
		if(hasEH == true){
			lt.index = eh.health;
		}else if(hasBH == true){
			lt.index = bh.health;
		}else if(hasBOH == true){
			lt.index = boh.health;
		}else if(hasPH == true){
			lt.index = ph.health;
		}
	}
}
