// Stand-in for the Unity Analytics service: records the SDK's start and each custom event.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
    public static class UnityAnalytics
    {
        public static readonly List<string> Log = new List<string>();

        public static void StartSDK(string appId) { Log.Add("start " + appId); }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Log.Add(customEventName + " " + string.Join(" ", eventData.Select(e => e.Key + "=" + e.Value)));
        }
    }
}
