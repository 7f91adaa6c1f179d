// Stand-in for the Unity engine's UI, not the UI itself: buttons are clicked by the host, and
// texts and images are only held.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		public Color32 color = new Color32(0, 0, 0, 255);
	}

	public class Image : Component {
		public Sprite sprite;
		public Color32 color = new Color32(255, 255, 255, 255);
	}

	public class Button : Component {
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public sealed class ButtonClickedEvent {
			readonly List<Action> calls = new List<Action>();

			public void AddListener(Action call) {
				calls.Add(call);
			}

			/// <summary>
			/// Host side: a tap on the button.
			/// </summary>
			public void Invoke() {
				foreach (Action call in calls.ToList()) {
					call();
				}
			}
		}
	}
}
