// Stand-in for Unity Analytics (UnityEngine.Analytics): CustomEvent prints the event with its
// fields, e.g. "Analytics SceneLoad: scene=MainMenu, level=2". Nothing is sent anywhere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + ": " + string.Join(", ", eventData.Select(f => f.Key + "=" + f.Value)));
        }
    }
}
