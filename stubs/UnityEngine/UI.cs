// Stand-in for the Unity engine, not Unity's own code: the UI pieces the scripts use (Image,
// Slider) and the pointer events that a click or a touch sends them.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
