/*
 * Sets this element's size once at start as screen fractions; for example, 0.25 of 1920 is 480
 * pixels wide.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUIProportions : MonoBehaviour {

	private RectTransform rt;

	public float xScale;
	public float yScale;

	void Start () {
		rt = GetComponent<RectTransform>();

		rt.sizeDelta = new Vector2(Screen.width * xScale, Screen.height * yScale);
	}
	
	void Update () {
	}
}
