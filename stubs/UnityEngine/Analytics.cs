// Stand-in for UnityEngine.Analytics (AnalyticsEvent, AnalyticsResult) and the Unity.Analytics.StandardEvents namespace: events are recorded in memory, nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok = 0, NotInitialized = 1, AnalyticsDisabled = 2, TooManyItems = 3, SizeLimitReached = 4, TooManyRequests = 5, InvalidData = 6, UnsupportedPlatform = 7 }

    public static class AnalyticsEvent
    {
        // Every event sent, in order: its name and a copy of its data.
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> sent = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null)
        {
            if (string.IsNullOrEmpty(eventName)) return AnalyticsResult.InvalidData;
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            sent.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, data));
            return AnalyticsResult.Ok;
        }
    }
}

namespace Unity.Analytics.StandardEvents
{
    // src imports this namespace but calls nothing from it; this keeps the namespace present.
    static class NamespaceMarker { }
}
