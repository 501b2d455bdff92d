/*
 * Pause-menu buttons: Continue clears the player's pause flag, and Quit loads the main menu.
 */
using UnityEngine;

public class PauseMenuActions : MonoBehaviour {

	public void Continue() {
		PlayerControl pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		pc.pause = false;
	}
	
	public void Quit() {
		Application.LoadLevel("MainMenu");
	}
}
