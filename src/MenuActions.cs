/*
 * Main-menu button handlers: start the first level after clearing saved preferences, or quit.
 */
using UnityEngine;

public class MenuActions : MonoBehaviour {

	public void StartGame() {
		Application.LoadLevel("Part1");
		PlayerPrefs.DeleteAll();
	}

	public void Options() {
		Debug.Log("Coming soon");
	}

	public void Quit() {
		Application.Quit();
	}
}
