// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): the values the scripts set, nothing drawn.
namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction calls;

		public void AddListener(UnityAction call) {
			calls += call;
		}

		public void Invoke() {
			if (calls != null) {
				calls();
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component {
		public Color color = Color.white;
	}

	public class Button : Component {
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
