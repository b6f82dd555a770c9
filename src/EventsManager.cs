/*
 * Holds one multicast delegate per event name; listeners are combined into it, and PlayEvent calls
 * them all in the order added, passing the sender.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named game events and their listeners.
/// </summary>
public class EventsManager
{
    public static readonly EventsManager Instance = new EventsManager();

    private readonly Dictionary<string, Action<Component>> m_listeners = new Dictionary<string, Action<Component>>();

    public void AddListener(string eventName, Action<Component> listener)
    {
        Action<Component> listeners;
        m_listeners.TryGetValue(eventName, out listeners);
        // TryGetValue leaves null for a new name, and null plus a listener is that listener;
        // adding one twice calls it twice.
        m_listeners[eventName] = listeners + listener;
    }

    public void RemoveListener(string eventName, Action<Component> listener)
    {
        Action<Component> listeners;
        if (m_listeners.TryGetValue(eventName, out listeners))
        {
            // Removing the last listener leaves null stored, which PlayEvent skips.
            m_listeners[eventName] = listeners - listener;
        }
    }

    public void PlayEvent(string eventName, Component sender)
    {
        Action<Component> listeners;
        if (m_listeners.TryGetValue(eventName, out listeners) && listeners != null)
        {
            listeners(sender);
        }
    }
}
