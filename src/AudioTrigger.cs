/*
 * Plays this object's clip the first time the player enters its trigger and stops any other
 * playing source tagged Audio. A saved flag keyed by scene name and sourceID is set to 1 once the
 * clip ends, which keeps the clip silent afterwards.
 */
using UnityEngine;

public class AudioTrigger : MonoBehaviour {

	public int sourceID;
	string sourceReference;
	AudioSource source;
	public bool play;
	GameObject[] Audio;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		sourceReference = Application.loadedLevelName + "/" + sourceID;
		play = false;
		Audio = GameObject.FindGameObjectsWithTag ("Audio");



		if (PlayerPrefs.GetInt(sourceReference) != 1) {
			PlayerPrefs.SetInt (sourceReference, 0);
		}


	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player" && PlayerPrefs.GetInt (sourceReference) != 1) {
			source.Play ();
			play=true;

			StopAudio();
		}
	}

	// Update is called once per frame
	void Update () {
		// The flag is written only once play is set and the source has gone silent. So a clip
		// stopped early by another trigger's StopAudio still counts as played.
		if (play && !source.isPlaying) {
			PlayerPrefs.SetInt(sourceReference,1);
			play = false;
		}

		if (Input.GetKeyDown (KeyCode.Backspace)) {
			PlayerPrefs.DeleteAll();
			Debug.Log("reset");
		}
	}


	void StopAudio(){

		foreach (GameObject obj in Audio) {
			if (obj != this.gameObject && obj.audio.isPlaying){
				obj.audio.Stop();
			}
		}



	}
}
