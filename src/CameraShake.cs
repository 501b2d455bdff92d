/*
 * Jitters the main camera's local x and y by up to shakeAmount while shake is positive, then snaps
 * it back to posMem. shake drops by deltaTime times decreaseFactor. With factor 1, each P press
 * adds 2 s of shaking and makes it 0.5 stronger.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	public float shake;
	public float shakeAmount = 0.5f;
	public float decreaseFactor = 1.0f;
	public float shakeDecreaseFactor = 0.1f;
	Vector3 posMem = new Vector3(0, 0, -20);
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (shake > 0){
			Camera.main.transform.localPosition = new Vector3(Random.insideUnitSphere.x * shakeAmount, Random.insideUnitSphere.y * shakeAmount, posMem.z);
			shake -= Time.deltaTime * decreaseFactor;
		}
		else {
			shake = 0f;
			Camera.main.transform.localPosition = posMem;


		}

		if (Input.GetKeyDown (KeyCode.P)) {
			shake = shake + 2.0f;
			shakeAmount = shakeAmount + 0.5f;
		}
	}
}
