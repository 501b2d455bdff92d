/*
 * Plays this object's clip once, when the count of listed enemies still alive equals trigger, and
 * stops other sources tagged Audio. Destroyed enemies compare equal to null and are pruned each
 * frame. The loop walks a copy so removing from the list is allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumericalAudioTrigger : MonoBehaviour {

	public List<GameObject> enemies;

	public int sourceID;
	string sourceReference;
	AudioSource source;
	public int trigger;
	public bool play;
	GameObject[] Audio;

	// Use this for initialization
	void Start () {
		source = GetComponent<AudioSource> ();
		sourceReference = Application.loadedLevelName + "/" + sourceID;
		Audio = GameObject.FindGameObjectsWithTag ("Audio");
		
		if (PlayerPrefs.GetInt(sourceReference) != 1) {
			PlayerPrefs.SetInt (sourceReference, 0);
		}
	}

	void Update(){
		foreach (GameObject en in enemies.ToArray()){
			if(en==null){
				enemies.Remove(en);
			}
		}
		// The saved flag keeps the clip from playing again.
		if (enemies.Count == trigger && PlayerPrefs.GetInt (sourceReference) != 1) {
			// For example, trigger 2 with five listed enemies plays once the third one is
			// destroyed.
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
