/*
 * Scrolls the content only while the middle mouse button is held, moving it by the drag delta and
 * clamping the normalized position into 0..1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MiddleScrollRect : ScrollRect
{
    public override void OnDrag(PointerEventData eventData)
    {
        Debug.Log("Goal");
        if (Input.GetMouseButton(2))
        {
            content.localPosition += new Vector3(eventData.delta.x, eventData.delta.y);
            normalizedPosition = new Vector2(Mathf.Clamp(normalizedPosition.x, 0, 1), Mathf.Clamp(normalizedPosition.y, 0, 1));
        }
    }
}
