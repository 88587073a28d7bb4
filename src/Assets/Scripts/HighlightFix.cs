using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Selectable))]   // Ensuring that we cannot add these scripts to anything that's not a Selectable, and auto-adding the Selectable component when adding this script
public class HighlightFix : MonoBehaviour, IPointerEnterHandler, IDeselectHandler  // Can use either IPointerEnterHandler or IPointerMoveHandler. If moving your mouse within the element counts as selecting it, for you, then you want the IPointerMoveHandler instead.
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Skipped while a selection is in progress, since the EventSystem rejects nested
        // SetSelectedGameObject calls.
        if (!EventSystem.current.alreadySelecting)
            EventSystem.current.SetSelectedGameObject(this.gameObject);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        this.GetComponent<Selectable>().OnPointerExit(null);   // Forcefully visualise the unhighlighted state if the user mouses over an object and then quickly moves to mouse to another UI element, preventing the visualised mouse-hover-state objects from looking messy.
    }
}
