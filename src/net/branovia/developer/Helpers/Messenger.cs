/*
 * Provides a global event bus keyed by string. Listeners register parameterless callbacks under an
 * event name, and Broadcast invokes every callback combined under that name.
 */
using System.Collections.Generic;

namespace net.branovia.developer.Helpers
{
    public static class Messenger
    {
        private static readonly Dictionary<string, OnBroadcast> EventTable =
            new Dictionary<string, OnBroadcast>();


        public static void AddListener(string eventType, OnBroadcast callback)
        {
            if (!EventTable.ContainsKey(eventType))
            {
                EventTable.Add(eventType, null);
            }
            EventTable[eventType] += callback;
        }

        public static void RemoveListener(string eventType, OnBroadcast callback)
        {
            // Assumes the event was registered; an unknown name throws KeyNotFoundException. The
            // entry is dropped once its last callback is removed, so Broadcast's ContainsKey test
            // skips it.
            EventTable[eventType] -= callback;
            if (EventTable[eventType] == null)
            {
                EventTable.Remove(eventType);
            }
        }

        public static void Broadcast(string eventType)
        {
            if (EventTable.ContainsKey(eventType))
            {
                EventTable[eventType]();
            }
        }

        public delegate void OnBroadcast();
    }
}
