using UnityEngine;
using UnityEngine.UI;

public class TextHelper : MonoBehaviour {

	//0.04 pointMod is good for sizing
	public static void textSize(Text field, float pointMod) {
		// Example: pointMod 0.04 on a 1920-wide screen gives 76 point text.
		field.fontSize = (int)(Screen.width * pointMod);
	}
}
