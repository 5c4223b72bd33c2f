using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// Sends EasyMonetizer's ad and game events to Unity Analytics. Each method sends exactly one
    /// custom event, with its arguments as the event's fields.
    /// </summary>
    public class EM_UnityAnalytics : MonoBehaviour
    {
        public void IconAdShown(string name, string platform)
        {
            SendAdEvent("IconAdShown", name, platform);
        }

        public void InterstitialAdShown(string name, string platform)
        {
            SendAdEvent("InterstitialAdShown", name, platform);
        }

        public void IconAdClicked(string name, string platform)
        {
            SendAdEvent("IconAdClicked", name, platform);
        }

        public void InterstitialAdClicked(string name, string platform)
        {
            SendAdEvent("InterstitialAdClicked", name, platform);
        }

        public void SceneLoadEvent(string scene)
        {
            Analytics.CustomEvent("SceneLoad", new Dictionary<string, object> { { "scene", scene } });
        }

        public void SceneLoadEvent(string scene, int level)
        {
            Analytics.CustomEvent("SceneLoad", new Dictionary<string, object> { { "scene", scene }, { "level", level } });
        }

        /// <summary>
        /// EasyMonetizer passes the level index already turned into text.
        /// </summary>
        public void LevelCompleteEvent(string level)
        {
            Analytics.CustomEvent("LevelComplete", new Dictionary<string, object> { { "level", level } });
        }

        public void LevelFailedEvent(string level)
        {
            Analytics.CustomEvent("LevelFailed", new Dictionary<string, object> { { "level", level } });
        }

        /// <summary>
        /// The four Raven ad events share one shape: the ad's name and the platform it ran on.
        /// </summary>
        private void SendAdEvent(string eventName, string name, string platform)
        {
            Analytics.CustomEvent(eventName, new Dictionary<string, object> { { "name", name }, { "platform", platform } });
        }
    }
}
