// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): no network. Each
// LogEvent is recorded in FirebaseAnalytics.Events and printed.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLevelEnd = "level_end";
        public const string ParameterLevel = "level";

        /// <summary>
        /// One logged event; the parameter is null for an event logged by name only.
        /// </summary>
        public class LoggedEvent
        {
            public string Name;
            public string ParameterName;
            public object ParameterValue;

            public override string ToString()
            {
                return ParameterName == null ? Name : Name + " " + ParameterName + "=" + ParameterValue;
            }
        }

        /// <summary>
        /// Every logged event, oldest first.
        /// </summary>
        public static readonly List<LoggedEvent> Events = new List<LoggedEvent>();

        public static void LogEvent(string name)
        {
            Record(name, null, null);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Record(name, parameterName, parameterValue);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Record(name, parameterName, parameterValue);
        }

        private static void Record(string name, string parameterName, object parameterValue)
        {
            LoggedEvent loggedEvent = new LoggedEvent { Name = name, ParameterName = parameterName, ParameterValue = parameterValue };
            Events.Add(loggedEvent);
            Console.WriteLine("[FirebaseAnalytics] " + loggedEvent);
        }
    }
}
