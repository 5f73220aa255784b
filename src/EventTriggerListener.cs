/*
 * Routes pointer events on a GameObject to per-event callbacks. Get attaches the listener or
 * reuses the existing one, SetEventHandle stores one wrapped callback per event type, and the
 * pointer overrides invoke whichever callback is set. Each callback receives the object and the
 * event data, plus the arguments captured when it was registered.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 按钮事件监听：每种事件一个回调，回调时带上注册时的参数
/// </summary>
public class EventTriggerListener : EventTrigger
{
    OnTouchEventHandle onClick, onDown, onUp, onEnter, onExit;

    public static EventTriggerListener Get(GameObject go)
    {
        // Reusing the existing component means repeated Get calls on one object share a single set
        // of callback fields.
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
            listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    // 同一事件再注册会替换之前的回调；参数存在闭包里，回调只在委托字段中（克隆物体时不带走）
    public void SetEventHandle(EnumTouchEventType _type, OnTouchEventHandle _handle, params object[] _params)
    {
        // The wrapper ignores whatever extra arguments the caller passes and forwards the _params
        // captured here instead. Dispatch below passes none, so registration is the only source of
        // extra arguments.
        OnTouchEventHandle handle = (_listener, _args, p) => _handle(_listener, _args, _params);
        // An event type with no case leaves every field unchanged, so registering it has no
        // effect.
        switch (_type)
        {
            case EnumTouchEventType.OnClick: onClick = handle; break;
            case EnumTouchEventType.OnDown: onDown = handle; break;
            case EnumTouchEventType.OnUp: onUp = handle; break;
            case EnumTouchEventType.OnEnter: onEnter = handle; break;
            case EnumTouchEventType.OnExit: onExit = handle; break;
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Events with no registered callback are ignored.
        if (onClick != null) onClick(gameObject, eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject, eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject, eventData);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject, eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject, eventData);
    }
}
