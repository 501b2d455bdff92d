/*
 * Sizes the player's health bar once from screen fractions. Each frame it places the bar at
 * fractions of the screen and fills it with the Player's current health.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetHealthUI : MonoBehaviour {

	private RectTransform rt;
	private Slider slider;

	private PlayerHealth ph;

	public GameObject color;

	public float xPos;
	public float yPos;
	public float xScale;
	public float yScale;
	
	void Start () {
		rt = GetComponent<RectTransform>();
		ph = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
		slider = GetComponent<Slider>();
		rt.sizeDelta = new Vector2(Screen.width * xScale, Screen.height * yScale);
		// The player's health at start is taken as the bar's full value.
		slider.maxValue = ph.health;
	}
	
	void Update () {
		float adjustedWidth = Screen.width * xPos;
		float adjustedHeight = Screen.height * yPos;
		rt.position = new Vector3(adjustedWidth, adjustedHeight, 0);
		slider.value = ph.health;
		// The tint uses the same 100-point scale as EnemyHealthBar: 75 health is a quarter of the
		// way to red.
		color.GetComponent<Image>().color = Color.Lerp(Color.green, Color.red, (1 - ph.health * 0.01f));
		// On death only the fill is hidden; the bar itself stays.
		if(ph.dead) {
			color.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		}
	}
}
