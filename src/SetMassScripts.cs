/*
 * Logs each object tagged World once at start.
 */
using UnityEngine;

public class SetMassScripts : MonoBehaviour {

	public Material transparent;

	private GameObject[] walls;
	
	void Start () {
		walls = GameObject.FindGameObjectsWithTag("World");
		foreach(GameObject w in walls) {
			Debug.Log(w);
		}
	}
	
	void Update () {
	
	}
}
