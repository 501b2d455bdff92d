/*
 * Plays this object's clip as soon as index is at or below limit, stopping other sources tagged
 * Audio; index is only read here. The per-scene flag is saved in the same frame, so the clip plays
 * once until prefs are cleared.
 */
using UnityEngine;

public class LimitTrigger : MonoBehaviour {

	public int index;
	public int limit;
	public int sourceID;
	string sourceReference;
	AudioSource source;
	GameObject[] Audio;
	public bool play;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		sourceReference = Application.loadedLevelName + "/" + sourceID;
		Audio = GameObject.FindGameObjectsWithTag ("Audio");
		
		if (PlayerPrefs.GetInt (sourceReference) != 1) {
			PlayerPrefs.SetInt (sourceReference, 0);
		}
	}

	void Update(){

		if (index <= limit && PlayerPrefs.GetInt (sourceReference) != 1) {
			source.Play ();
			play=true;
			StopAudio();
			PlayerPrefs.SetInt(sourceReference,1);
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
