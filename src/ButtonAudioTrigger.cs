/*
 * Plays this object's clip when the player presses F while inside its trigger, stopping other
 * sources tagged Audio. The per-scene flag is saved as 1 at the moment of playing, so the clip
 * starts only once until prefs are cleared.
 */
using UnityEngine;

public class ButtonAudioTrigger : MonoBehaviour {
	
	public int sourceID;
	string sourceReference;
	AudioSource source;
	bool canPlay;
	public bool play;
	GameObject[] Audio;
	
	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		sourceReference = Application.loadedLevelName + "/" + sourceID;
		canPlay=false;
		Audio = GameObject.FindGameObjectsWithTag ("Audio");
		
		if (PlayerPrefs.GetInt(sourceReference) != 1) {
			PlayerPrefs.SetInt (sourceReference, 0);
		}
	}
	
	void Update(){
		if (canPlay && Input.GetKeyDown(KeyCode.F) && PlayerPrefs.GetInt (sourceReference) != 1) {
			source.Play ();
			play=true;
			StopAudio();
			// Saving in the same frame means pressing F again mid-clip cannot restart it.
			PlayerPrefs.SetInt(sourceReference,1);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			canPlay=true;		
		}
	}

	void OnTriggerExit(Collider other){
		if (other.tag == "Player") {
			canPlay=false;		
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
