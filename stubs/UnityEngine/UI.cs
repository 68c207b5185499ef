// Stand-in for the Unity engine's UI (UnityEngine.UI): what is drawn is only kept, never shown. Not the engine.
namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color;
	}

	public class Text : Behaviour {
		public string text = "";
	}
}
