using System.Collections.Generic;

/// <summary>
/// Routes events by enum value. Subscriptions live on the scene's instance, so a level load starts
/// with none.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    private readonly Dictionary<System.Enum, List<EventDelegate>> _handlers =
        new Dictionary<System.Enum, List<EventDelegate>>();

    public static void Subscribe(System.Enum eventId, EventDelegate handler)
    {
        List<EventDelegate> list;
        if (!instance._handlers.TryGetValue(eventId, out list))
        {
            list = new List<EventDelegate>();
            instance._handlers[eventId] = list;
        }
        list.Add(handler);
    }

    /// <summary>
    /// Creates no instance, so objects torn down with the scene may unsubscribe freely.
    /// </summary>
    public static void Unsubscribe(System.Enum eventId, EventDelegate handler)
    {
        List<EventDelegate> list;
        if (HasInstance() && _instance._handlers.TryGetValue(eventId, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// Calls handlers in subscription order over a copy, so a handler may subscribe or unsubscribe.
    /// With no instance there are no subscribers, so none is created.
    /// </summary>
    public static void Invoke(System.Enum eventId, params object[] args)
    {
        List<EventDelegate> list;
        if (HasInstance() && _instance._handlers.TryGetValue(eventId, out list))
        {
            foreach (EventDelegate handler in list.ToArray())
            {
                handler(args);
            }
        }
    }
}
