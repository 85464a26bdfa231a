// Stand-in for the ControlFreak2 input kit's CF2Input: keys with Unity's meaning. A tap is down
// (GetKeyDown and GetKey) for one frame and up (GetKeyUp) in the next; a released key is not held.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly Dictionary<KeyCode, int> tapped = new Dictionary<KeyCode, int>();

        /// <summary>The host taps a key (or the game's on-screen button for it): down in the next frame.</summary>
        public static void Tap(KeyCode key) { tapped[key] = Time.frameCount + 1; }

        public static bool GetKeyDown(KeyCode key) { return tapped.TryGetValue(key, out int frame) && frame == Time.frameCount; }
        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
        public static bool GetKeyUp(KeyCode key) { return tapped.TryGetValue(key, out int frame) && frame == Time.frameCount - 1; }
    }
}
