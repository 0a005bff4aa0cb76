using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Message loop of the main thread: every handler registered for an id gets the message, either at
/// once (SendMessage) or, when posted from any thread, at the next Update.
/// </summary>
public class MainLoop
{
    Dictionary<int, List<Delegate>> m_handlers = new Dictionary<int, List<Delegate>>();
    ConcurrentQueue<BaseEvent> m_posted = new ConcurrentQueue<BaseEvent>();

    /// <summary>
    /// The handler takes the message: a RecvProtoEvent for protocol ids, the event class for
    /// event ids.
    /// </summary>
    public void RegisterMessage(int id, Delegate handler)
    {
        if (!m_handlers.ContainsKey(id))
        {
            m_handlers[id] = new List<Delegate>();
        }
        m_handlers[id].Add(handler);
    }

    public void RemoveMessage(int id)
    {
        m_handlers.Remove(id);
    }

    /// <summary>
    /// Removes one handler of an id; the others stay.
    /// </summary>
    public void RemoveMessage(int id, Delegate handler)
    {
        if (m_handlers.ContainsKey(id))
        {
            m_handlers[id].Remove(handler);
        }
    }

    public void SendMessage(BaseEvent ev)
    {
        if (!m_handlers.ContainsKey(ev.id))
        {
            return;
        }
        foreach (Delegate handler in m_handlers[ev.id].ToArray())
        {
            try
            {
                handler.DynamicInvoke(ev);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }

    public void PostMessage(BaseEvent ev)
    {
        m_posted.Enqueue(ev);
    }

    public void Update()
    {
        BaseEvent ev;
        while (m_posted.TryDequeue(out ev))
        {
            SendMessage(ev);
        }
    }
}
