/*
 * Hovering the pointer over a star sends its Grade to ChangeStar on this object and its parents.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StarClickHandler : MonoBehaviour, IPointerEnterHandler {

    public int Grade;

    public void OnPointerEnter(PointerEventData eventData)
    {
        SendMessageUpwards("ChangeStar", Grade);
    }
}
