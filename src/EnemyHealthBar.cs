/*
 * Sizes a slider from screen fractions, then each frame shows the linked enemy's health and tints
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour {

	private RectTransform rt;
	private Slider slider;

	public EnemyHealth eh;

	public GameObject color;

	public float xPos;
	public float yPos;
	public float xScale;
	public float yScale;

	void Start () {
		rt = GetComponent<RectTransform>();
		slider = GetComponent<Slider>();
		rt.sizeDelta = new Vector2(Screen.width * xScale, Screen.height * yScale);
		// The enemy's health at start becomes the slider's full value.
		slider.maxValue = eh.health;
	}

	void Update () {
		rt.position = new Vector3(xPos, yPos, 0);
		slider.value = eh.health;
		// The tint assumes a 100-point scale: 100 health is green, 50 is an even mix, 0 is red.
		color.GetComponent<Image>().color = Color.Lerp(Color.green, Color.red, (1 - eh.health * 0.01f));

		// On death the fill is made transparent and the bar destroys itself.
		if(eh.dead) {
			color.GetComponent<Image>().color = new Color(1, 1, 1, 0);
			Destroy(this.gameObject);
		}
	}
}
