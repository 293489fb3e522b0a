// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the UI components hold
// what the scripts set; pointer events reach the scripts when the host calls their handlers.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
	public class Image : Behaviour {
		public Sprite sprite;
		public bool preserveAspect;
	}
	public class RawImage : Behaviour {
		public Texture texture;
	}
	public class Slider : Behaviour {
		public float value;
	}
	public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}
	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}
	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}
	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}
	public class EventTrigger : MonoBehaviour { }
}
