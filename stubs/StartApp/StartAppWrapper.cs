/*
 * Stand-in for the StartApp ad plug-in, an ad service that is not rebuilt: each call logs a line.
 */
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() { Debug.Log("StartApp init"); }
        public static void loadAd() { Debug.Log("StartApp loadAd"); }
        public static void showAd() { Debug.Log("StartApp showAd"); }

        /// <summary>False: no exit ad was shown.</summary>
        public static bool onBackPressed(string gameObjectName) { return false; }
    }
}
