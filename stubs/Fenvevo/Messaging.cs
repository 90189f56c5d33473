// Stand-in for the Fenvevo SDK's messaging service (Fenvevo.Core.Services.Messaging), which no registry serves:
// named global events that handlers subscribe to and that the discovery raises.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenvevo.Core.Services.Messaging
{
    public delegate void GlobalEventHandler(object sender, GlobalEventArgs e);

    public class GlobalEventArgs : EventArgs
    {
        private readonly Hashtable properties;

        public GlobalEventArgs(Hashtable properties)
        {
            this.properties = properties;
        }

        public Hashtable GetProperties()
        {
            return properties;
        }
    }

    public class EventManager
    {
        private readonly Dictionary<string, GlobalEventHandler> handlers = new Dictionary<string, GlobalEventHandler>();

        public void AddHandler(string eventName, GlobalEventHandler handler)
        {
            lock (handlers)
            {
                GlobalEventHandler current;
                handlers.TryGetValue(eventName, out current);
                handlers[eventName] = current + handler;
            }
        }

        public void RemoveHandler(string eventName, GlobalEventHandler handler)
        {
            lock (handlers)
            {
                GlobalEventHandler current;
                if (handlers.TryGetValue(eventName, out current))
                {
                    handlers[eventName] = current - handler;
                }
            }
        }

        public void RaiseEvent(string eventName, object sender, GlobalEventArgs e)
        {
            GlobalEventHandler handler;
            lock (handlers)
            {
                handlers.TryGetValue(eventName, out handler);
            }
            handler?.Invoke(sender, e);
        }
    }

    public static class EventManagerFactory
    {
        private static readonly EventManager Manager = new EventManager();

        public static EventManager GetEventManager()
        {
            return Manager;
        }
    }
}
