// Stand-in for the messenger script (Messenger<T>, Messenger<T,U>): listeners kept per event name; Broadcast with no listener does nothing.
using System;
using System.Collections.Generic;

internal static class MessengerTable
{
    // Keyed by the listener's type and the event name.
    internal static readonly Dictionary<(Type, string), Delegate> listeners = new Dictionary<(Type, string), Delegate>();

    internal static void Add(string eventType, Delegate handler)
    {
        Delegate old;
        listeners.TryGetValue((handler.GetType(), eventType), out old);
        listeners[(handler.GetType(), eventType)] = Delegate.Combine(old, handler);
    }

    internal static void Remove(string eventType, Delegate handler)
    {
        Delegate old;
        if (!listeners.TryGetValue((handler.GetType(), eventType), out old)) return;
        Delegate rest = Delegate.Remove(old, handler);
        if (rest == null) listeners.Remove((handler.GetType(), eventType));
        else listeners[(handler.GetType(), eventType)] = rest;
    }

    internal static T Get<T>(string eventType) where T : Delegate
    {
        Delegate d;
        return listeners.TryGetValue((typeof(T), eventType), out d) ? (T)d : null;
    }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Action<T> handler) { MessengerTable.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Action<T> handler) { MessengerTable.Remove(eventType, handler); }

    public static void Broadcast(string eventType, T arg)
    {
        Action<T> d = MessengerTable.Get<Action<T>>(eventType);
        if (d != null) d(arg);
    }
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Action<T, U> handler) { MessengerTable.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Action<T, U> handler) { MessengerTable.Remove(eventType, handler); }

    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        Action<T, U> d = MessengerTable.Get<Action<T, U>>(eventType);
        if (d != null) d(arg1, arg2);
    }
}
