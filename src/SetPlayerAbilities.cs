/*
 * Sets the player's attack levels from the loaded scene name in Awake, before any Start runs.
 */
using UnityEngine;

public class SetPlayerAbilities : MonoBehaviour {

	GameObject player;
	PlayerAttack pa;

	// Use this for initialization
	void Awake () {
		player = GameObject.FindGameObjectWithTag("Player");
		pa = player.GetComponent<PlayerAttack>();
		// Part3 scenes grant level 2, Part4 scenes grant levels 2 and 3, and every other scene
		// clears both.
		if(Application.loadedLevelName == "Part3-1" || Application.loadedLevelName == "Part3-2") {
			pa.level2 = true;
		} else if (Application.loadedLevelName == "Part4-1" || Application.loadedLevelName == "Part4-2") {
			pa.level2 = true;
			pa.level3 = true;
		} else {
			pa.level2 = false;
			pa.level3 = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
