// Stand-in for the Unity engine (not the engine itself): the UI components that the scripts use.
// Nothing is drawn; the host reads their values.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public int fontSize = 14;
	}

	public class Slider : Behaviour {
		public float value;
		public float maxValue = 1;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			List<Action> calls = new List<Action>();
			public void AddListener (Action call) { calls.Add(call); }
			public void Invoke () { foreach (Action call in calls) call(); }
		}
	}
}
