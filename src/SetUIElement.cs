/*
 * Sizes and places a UI element as fractions of the screen. For a Text element, it also rescales
 * the font to the screen width every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetUIElement : MonoBehaviour {
	private RectTransform rt;
	private Slider slider;
	private Text t;

	int hasComp; //0 for none, 1 for slider, 2 for text

	public float xPos;
	public float yPos;
	public float xScale;
	public float yScale;

	void Start () {
		rt = GetComponent<RectTransform>();

		if(GetComponent<Text>() != null) {
			hasComp = 2;
			t = GetComponent<Text>();
		}

		rt.sizeDelta = new Vector2(Screen.width * xScale, Screen.height * yScale);
	}
	
	void Update () {
		float adjustedWidth = Screen.width * xPos;
		float adjustedHeight = Screen.height * yPos;
		// xPos and yPos are fractions, so 0.5 and 0.5 put the element's pivot at screen centre.
		rt.position = new Vector3(adjustedWidth, adjustedHeight, 0);


		if(hasComp == 2) {
			// At 0.04, a 1280-pixel-wide screen gives a 51-point font.
			TextHelper.textSize(t, 0.04f);
		}
	}
}
