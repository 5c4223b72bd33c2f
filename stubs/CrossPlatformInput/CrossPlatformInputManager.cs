// Stand-in for Unity Standard Assets' CrossPlatformInput: virtual axes. The host's stick sets them
// (SetAxis); PlayerLoop.Reset clears them.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static CrossPlatformInputManager() => PlayerLoop.Resetting += axes.Clear;

        /// <summary>0 for an axis never set.</summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;

        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
