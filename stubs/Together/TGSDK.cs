// Stand-in for the Yomob TGSDK ad plug-in: no ad is ever shown by itself; only a test's SetNextAd makes one ready.
using System;
using UnityEngine.StandIn;

namespace Together
{
    public class TGSDK
    {
        static bool ready;
        static bool award;
        static string readyScene;
        public static Action<string, string, bool> AdCloseCallback;

        static TGSDK() => Engine.OnReset += () => { ready = false; readyScene = null; AdCloseCallback = null; };

        /// <summary>Test hook: makes the next ad (for this scene, or any scene when null) ready; showing it closes with this award.</summary>
        public static void SetNextAd(bool award, string scene = null)
        {
            ready = true;
            TGSDK.award = award;
            readyScene = scene;
        }

        public static bool CouldShowAd(string scene) => ready && (readyScene == null || readyScene == scene);

        public static void ShowAd(string scene)
        {
            if (!CouldShowAd(scene)) return;
            ready = false;
            AdCloseCallback?.Invoke(scene, "stand-in", award);
        }
    }
}
