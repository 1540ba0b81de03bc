using System;
using System.Collections.Generic;

/// <summary>
/// Event bus keyed by uint ids. Listeners with a higher priority run first, equal priorities in
/// the order added. Each id carries one signature, so a listener of another signature is skipped.
/// A broadcast runs over a copy: a listener added meanwhile waits for the next broadcast, and one
/// removed meanwhile is not called.
/// </summary>
public static class Messenger
{
    private class Listener
    {
        public Delegate Handler;
        public uint Priority;
    }

    private static Dictionary<uint, List<Listener>> m_listeners = new Dictionary<uint, List<Listener>>();

    // permanent is accepted as callers pass it; nothing clears listeners, so every listener stays
    // until it is removed.
    public static void AddListener(uint id, Callback handler, bool permanent = false, uint priority = 0)
    {
        Add(id, handler, priority);
    }

    public static void AddListener<T>(uint id, Callback<T> handler, bool permanent = false, uint priority = 0)
    {
        Add(id, handler, priority);
    }

    public static void AddListener<T, U>(uint id, Callback<T, U> handler, bool permanent = false, uint priority = 0)
    {
        Add(id, handler, priority);
    }

    public static void RemoveListener(uint id, Callback handler)
    {
        Remove(id, handler);
    }

    public static void RemoveListener<T>(uint id, Callback<T> handler)
    {
        Remove(id, handler);
    }

    public static void RemoveListener<T, U>(uint id, Callback<T, U> handler)
    {
        Remove(id, handler);
    }

    public static void Broadcast(uint id)
    {
        foreach (Listener l in GetListeners(id))
        {
            Callback cb = l.Handler as Callback;
            if (cb != null && m_listeners[id].Contains(l)) cb();
        }
    }

    public static void Broadcast<T>(uint id, T arg1)
    {
        foreach (Listener l in GetListeners(id))
        {
            Callback<T> cb = l.Handler as Callback<T>;
            if (cb != null && m_listeners[id].Contains(l)) cb(arg1);
        }
    }

    public static void Broadcast<T, U>(uint id, T arg1, U arg2)
    {
        foreach (Listener l in GetListeners(id))
        {
            Callback<T, U> cb = l.Handler as Callback<T, U>;
            if (cb != null && m_listeners[id].Contains(l)) cb(arg1, arg2);
        }
    }

    private static void Add(uint id, Delegate handler, uint priority)
    {
        List<Listener> list;
        if (!m_listeners.TryGetValue(id, out list))
        {
            list = new List<Listener>();
            m_listeners.Add(id, list);
        }
        // After every listener of the same or a higher priority.
        int index = 0;
        while (index < list.Count && list[index].Priority >= priority)
        {
            index++;
        }
        list.Insert(index, new Listener { Handler = handler, Priority = priority });
    }

    /// <summary>
    /// Removes the first listener equal to handler; an absent one is ignored.
    /// </summary>
    private static void Remove(uint id, Delegate handler)
    {
        List<Listener> list;
        if (m_listeners.TryGetValue(id, out list))
        {
            int index = list.FindIndex(l => l.Handler.Equals(handler));
            if (index >= 0) list.RemoveAt(index);
        }
    }

    private static Listener[] GetListeners(uint id)
    {
        List<Listener> list;
        return m_listeners.TryGetValue(id, out list) ? list.ToArray() : new Listener[0];
    }
}
