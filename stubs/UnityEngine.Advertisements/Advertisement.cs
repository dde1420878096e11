// Stand-in for Unity Ads: no ad is ever ready or shown by itself; only a test's SetNextAd makes one ready.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static ShowResult? next;
        static string nextPlacement;

        static Advertisement() => Engine.OnReset += () => { listeners.Clear(); next = null; nextPlacement = null; };

        /// <summary>Test hook: makes the next ad ready (for this placement, or any when null) and tells the listeners
        /// it is ready; showing it calls OnUnityAdsDidStart, then OnUnityAdsDidFinish with this result.</summary>
        public static void SetNextAd(ShowResult result, string placementId = null)
        {
            next = result;
            nextPlacement = placementId;
            if (placementId != null) Tell(l => l.OnUnityAdsReady(placementId));
        }

        public static void Initialize(string gameId, bool testMode)
        {
            if (next != null && nextPlacement != null) Tell(l => l.OnUnityAdsReady(nextPlacement));
        }

        public static void AddListener(IUnityAdsListener listener) { if (!listeners.Contains(listener)) listeners.Add(listener); }
        public static void RemoveListener(IUnityAdsListener listener) => listeners.Remove(listener);
        public static bool IsReady(string placementId) => next != null && (nextPlacement == null || nextPlacement == placementId);

        public static void Show(string placementId)
        {
            if (!IsReady(placementId)) { Tell(l => l.OnUnityAdsDidFinish(placementId, ShowResult.Failed)); return; }
            var result = next.Value;
            next = null; nextPlacement = null;
            Tell(l => l.OnUnityAdsDidStart(placementId));
            Tell(l => l.OnUnityAdsDidFinish(placementId, result));
        }

        // Listeners that are destroyed Unity objects are skipped.
        static void Tell(System.Action<IUnityAdsListener> call)
        {
            foreach (var l in listeners.ToList())
                if (!(l is Object o) || o != null) call(l);
        }
    }
}
