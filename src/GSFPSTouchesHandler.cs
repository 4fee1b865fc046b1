/*
 * Forwards drag gestures on the UI element it sits on as screen positions. Begin, move and end
 * drags each raise their own static event, so any listener can react without a reference to this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class GSFPSTouchesHandler : EventTrigger {

    private int fingerID;

    public delegate void TouchDelegate(Vector2 touch);
    public static event TouchDelegate onTouchBeginEvent;
    public static event TouchDelegate onTouchMovEvent;
    public static event TouchDelegate onTouchEndEvent;

    public override void OnBeginDrag(PointerEventData data)
    {
        // With no subscriber the event is null and the drag is ignored.
        if (onTouchBeginEvent != null)
            onTouchBeginEvent(data.position);
    }
    public override void OnDrag(PointerEventData data)
    {
        if (onTouchMovEvent != null)
            onTouchMovEvent(data.position);
    }
    public override void OnEndDrag(PointerEventData data)
    {
        if (onTouchEndEvent != null)
            onTouchEndEvent(data.position);
    }
}
