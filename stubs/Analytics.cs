// Stand-in for the engine's analytics service (UnityEngine.Analytics): nothing is sent; each call
// prints one "[analytics]" line and the events are kept in the public static list below.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        static bool s_enabled;
        public static List<(string name, IDictionary<string, object> data)> events = new List<(string name, IDictionary<string, object> data)>();

        public static bool enabled
        {
            get { return s_enabled; }
            set
            {
                s_enabled = value;
                Console.WriteLine("[analytics] enabled " + value);
            }
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add((customEventName, eventData));
            Console.WriteLine("[analytics] " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
