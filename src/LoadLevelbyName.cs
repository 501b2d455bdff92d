using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads LevelName when the player presses F while inside the trigger.
/// </summary>
public class LoadLevelbyName: MonoBehaviour {

	public string LevelName;
	public int levelIndex;
	public Vector3 loadPos;

	public string Tag;
	private GameObject player;

	//for display purposes
	private Text text;

	//bool insures the player has to stand near the portal and not just accidentally run into it
	private bool canTravel;

	void Start () {
		Tag = gameObject.tag;
		player = GameObject.FindGameObjectWithTag("Player");
		canTravel = false;
	}

	/// <summary>
	/// Set each physics step while inside, so F works only in range.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if(other.tag == "Player") {
			canTravel = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.tag == "Player") {
			canTravel = false;
		}
	}

	void Update () {
		if(canTravel && Input.GetKeyDown(KeyCode.F)) {
			Debug.DrawRay(player.transform.position, player.transform.TransformDirection(Vector3.right), Color.green);
			Application.LoadLevel(LevelName);
			// Runs after the load request, moving the player to loadPos.
			player.transform.position = loadPos;
		}
	}
}
