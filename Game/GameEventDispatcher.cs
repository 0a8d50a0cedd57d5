using System;
using System.Collections.Generic;

/// <summary>
/// The game's event bus: handlers are kept by event name and called with the sender and the
/// event, in the order they were added. A handler added twice under one name is kept once.
/// </summary>
public static class GameEventDispatcher
{
    static readonly Dictionary<string, List<Action<object, GameEvent>>> listeners =
        new Dictionary<string, List<Action<object, GameEvent>>>();

    public static void addListener(string name, Action<object, GameEvent> handler)
    {
        List<Action<object, GameEvent>> list;
        if (!listeners.TryGetValue(name, out list))
        {
            list = new List<Action<object, GameEvent>>();
            listeners.Add(name, list);
        }
        if (!list.Contains(handler))
            list.Add(handler);
    }

    public static void removeListener(string name, Action<object, GameEvent> handler)
    {
        List<Action<object, GameEvent>> list;
        if (listeners.TryGetValue(name, out list))
            list.Remove(handler);
    }

    /// <summary>
    /// Calls every handler of the event's name. The handlers are copied first, so one that adds or
    /// removes handlers while it runs changes the next dispatch, not this one.
    /// </summary>
    public static void dispatcherEvent(object sender, GameEvent evt)
    {
        List<Action<object, GameEvent>> list;
        if (!listeners.TryGetValue(evt.eventName, out list))
            return;
        foreach (Action<object, GameEvent> handler in list.ToArray())
            handler(sender, evt);
    }
}
