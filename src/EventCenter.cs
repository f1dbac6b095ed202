/*
 * Keeps one static table from each event type to a single combined delegate that holds all of its
 * listeners. Every AddListener overload goes through one check, that the new callback has the same
 * delegate type as the one already stored, and then combines it in. Each Broadcast casts the
 * stored delegate to the Action type its own arguments imply and invokes it. A missing entry gives
 * null and nothing is called. When the last listener is removed, the entry is dropped, so the
 * event can later take a different signature.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Message hub between scripts: listeners register for an EventsType and receive its broadcasts, with
/// up to five arguments. One event carries one signature; a broadcast with no listener does nothing.
/// </summary>
public class EventCenter
{
    /// <summary>
    /// Static, so the registrations outlive any scene and stay until each listener removes itself.
    /// </summary>
    private static Dictionary<EventsType, Delegate> m_EventTable = new Dictionary<EventsType, Delegate>();

    private static void OnListenerAdding(EventsType eventType, Delegate callBack)
    {
        Delegate d;
        // When the event has no entry, d stays null, and Delegate.Combine(null, callBack) returns
        // callBack itself, so the first listener needs no special case.
        m_EventTable.TryGetValue(eventType, out d);
        // The types are compared exactly. Once an Action<string> is stored under an event, adding
        // an Action<bool> to that event throws before the table changes.
        if (d != null && d.GetType() != callBack.GetType())
        {
            throw new Exception(string.Format("事件{0}已有{1}类型的监听，不能添加{2}类型的监听", eventType, d.GetType(), callBack.GetType()));
        }
        // Combine appends to the invocation list without checking for duplicates, so a method
        // added twice runs twice on each broadcast.
        m_EventTable[eventType] = Delegate.Combine(d, callBack);
    }

    private static void OnListenerRemoving(EventsType eventType, Delegate callBack)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // Delegate.Remove takes out the last matching occurrence and returns null when nothing
            // is left. Removing a callback that was never added leaves d unchanged.
            d = Delegate.Remove(d, callBack);
            if (d == null)
            {
                // Dropping the entry rather than storing null lets a later AddListener use any
                // signature.
                m_EventTable.Remove(eventType);
            }
            else
            {
                m_EventTable[eventType] = d;
            }
        }
    }

    private static T GetListener<T>(EventsType eventType) where T : class
    {
        Delegate d;
        m_EventTable.TryGetValue(eventType, out d);
        // The cast goes through object, so a null entry comes back as null. A stored delegate of
        // another type, such as a Broadcast<int> aimed at an Action<string> listener, throws
        // InvalidCastException here.
        return (T)(object)d;
    }

    public static void AddListener(EventsType eventType, Action callBack) { OnListenerAdding(eventType, callBack); }
    public static void AddListener<T>(EventsType eventType, Action<T> callBack) { OnListenerAdding(eventType, callBack); }
    public static void AddListener<T, X>(EventsType eventType, Action<T, X> callBack) { OnListenerAdding(eventType, callBack); }
    public static void AddListener<T, X, Y>(EventsType eventType, Action<T, X, Y> callBack) { OnListenerAdding(eventType, callBack); }
    public static void AddListener<T, X, Y, Z>(EventsType eventType, Action<T, X, Y, Z> callBack) { OnListenerAdding(eventType, callBack); }
    public static void AddListener<T, X, Y, Z, W>(EventsType eventType, Action<T, X, Y, Z, W> callBack) { OnListenerAdding(eventType, callBack); }

    public static void RemoveListener(EventsType eventType, Action callBack) { OnListenerRemoving(eventType, callBack); }
    public static void RemoveListener<T>(EventsType eventType, Action<T> callBack) { OnListenerRemoving(eventType, callBack); }
    public static void RemoveListener<T, X>(EventsType eventType, Action<T, X> callBack) { OnListenerRemoving(eventType, callBack); }
    public static void RemoveListener<T, X, Y>(EventsType eventType, Action<T, X, Y> callBack) { OnListenerRemoving(eventType, callBack); }
    public static void RemoveListener<T, X, Y, Z>(EventsType eventType, Action<T, X, Y, Z> callBack) { OnListenerRemoving(eventType, callBack); }
    public static void RemoveListener<T, X, Y, Z, W>(EventsType eventType, Action<T, X, Y, Z, W> callBack) { OnListenerRemoving(eventType, callBack); }

    /// <summary>
    /// Invocation is synchronous and in the order the listeners were added. An exception thrown by
    /// one listener stops the ones after it and reaches the caller.
    /// </summary>
    public static void Broadcast(EventsType eventType) { GetListener<Action>(eventType)?.Invoke(); }
    public static void Broadcast<T>(EventsType eventType, T arg) { GetListener<Action<T>>(eventType)?.Invoke(arg); }
    public static void Broadcast<T, X>(EventsType eventType, T arg1, X arg2) { GetListener<Action<T, X>>(eventType)?.Invoke(arg1, arg2); }
    public static void Broadcast<T, X, Y>(EventsType eventType, T arg1, X arg2, Y arg3) { GetListener<Action<T, X, Y>>(eventType)?.Invoke(arg1, arg2, arg3); }
    public static void Broadcast<T, X, Y, Z>(EventsType eventType, T arg1, X arg2, Y arg3, Z arg4) { GetListener<Action<T, X, Y, Z>>(eventType)?.Invoke(arg1, arg2, arg3, arg4); }
    public static void Broadcast<T, X, Y, Z, W>(EventsType eventType, T arg1, X arg2, Y arg3, Z arg4, W arg5) { GetListener<Action<T, X, Y, Z, W>>(eventType)?.Invoke(arg1, arg2, arg3, arg4, arg5); }
}
