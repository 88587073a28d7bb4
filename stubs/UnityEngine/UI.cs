// Stand-in for the Unity engine, not the engine: the event system's selection and the UI components' values, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }
        public bool alreadySelecting { get; private set; }

        void OnEnable() { current = this; }

        public void SetSelectedGameObject(GameObject selected)
        {
            // A nested call returns silently in this stub, whereas Unity logs an error, and the
            // new selection gets no select event here, unlike Unity, which sends one.
            if (alreadySelecting || selected == currentSelectedGameObject) return;
            alreadySelecting = true;
            GameObject previous = currentSelectedGameObject;
            if (previous != null && previous.activeInHierarchy)
                foreach (IDeselectHandler handler in previous.GetComponents<IDeselectHandler>())
                    if (!(handler is Behaviour b) || b.enabled) handler.OnDeselect(new BaseEventData(this));
            currentSelectedGameObject = selected;
            alreadySelecting = false;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = value < 0f ? 0f : value > 1f ? 1f : value; } }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Empty in this stub, whereas Unity's Selectable uses pointer exit to update its highlight
        /// state.
        /// </summary>
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }

    public class Slider : Selectable
    {
        float min, max = 1f, current;

        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = value < min ? min : value > max ? max : value; } }
    }

    public class ScrollRect : UIBehaviour { }
}
