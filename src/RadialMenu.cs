/*
 * Lays the menu's child buttons evenly on a circle around the screen centre. While the middle
 * mouse button is held, it turns the cursor's angle from the centre into a button index.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadialMenu : MonoBehaviour {
	
	public bool menuActive;
		
	public GameObject menu;
	
	public float radius = 75;
	
	public float buttonScaleX = 0.4f;
	public float buttonScaleY = 0.3f;
	
	private Button[] buttons;
	
	private Vector2 screenCenter;
	private Vector2 mouseAngle;

	private float angle;
	
	private int index;
	
	void Start () {
		buttons = menu.GetComponentsInChildren<Button>();
		int buttonAmount = buttons.Length;
		// Float division, so the slices match the buttons; no buttons divides by zero.
		angle = 360f/ buttonAmount;
		screenCenter = new Vector2(Screen.width/2 ,Screen.height/2);
		for(int i = 0; i < buttonAmount; i++)
		{
			// Button i sits at i/n of a full turn counterclockwise from the right; with 4 buttons
			// and radius 75, button 1 lands 75 pixels above centre.
			float angleRotVal = 2*Mathf.PI/buttonAmount * i;
			int xPos = (int)(screenCenter.x + radius * Mathf.Cos(angleRotVal));
			int yPos = (int)(screenCenter.y + radius * Mathf.Sin(angleRotVal));
			buttons[i].GetComponent<RectTransform>().position = new Vector3(xPos, yPos, 0);
		}
	}
	
	void Update () {
		if(Input.GetMouseButton(2)) {
			menu.SetActive(true);
			menuActive = true;
			mouseAngle = new Vector2(Input.mousePosition.x - screenCenter.x, Input.mousePosition.y - screenCenter.y);
			float tempAngle = Mathf.Atan2(mouseAngle.y, mouseAngle.x)*Mathf.Rad2Deg;
			// Shifting by half a slice centres slice 0 on the right. With 4 buttons, -30 degrees
			// becomes 15 and gives index 0, while 80 becomes 125 and gives 1.
			tempAngle += angle/2; //starts to the right
			if(tempAngle < 0)
				tempAngle +=360;
			index = (int)(tempAngle/angle);

			//This is for whenever you want to change attacks
			if(Input.GetKeyDown(KeyCode.Alpha1)) {
				Debug.Log("You changed attack 1 to: " + index);
			}

			if(Input.GetKeyDown(KeyCode.Alpha2)) {
				Debug.Log("You changed attack 2 to: " + index);
			}
		} else {
			menu.SetActive(false);
			menuActive = false;
			mouseAngle = Vector2.zero;	
		}

		// Checked outside the held branch because GetMouseButton is already false on the release
		// frame, so the index from the last held frame is reported.
		if(Input.GetMouseButtonUp(2)) {
			Debug.Log("You have selected: " + index);
		}
	}
}
