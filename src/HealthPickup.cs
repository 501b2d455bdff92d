using UnityEngine;

public class HealthPickup : MonoBehaviour {

	/// <summary>
	/// Added to the player's health on contact, capped at its starting health.
	/// </summary>
	public int restore;
	
	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().material.color = Color.blue;
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
}
