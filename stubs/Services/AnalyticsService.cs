// Stand-in for the analytics service: records the events it is sent.
using System.Collections.Generic;

namespace Analytics
{
    public static class AnalyticsService
    {
        public class Event
        {
            public string name;
            public Dictionary<string, object> parameters;
        }

        public static List<Event> loggedEvents = new List<Event>();

        public static void LogEvent(string _name, Dictionary<string, object> _parameters)
        {
            loggedEvents.Add(new Event { name = _name, parameters = _parameters });
        }
    }
}
