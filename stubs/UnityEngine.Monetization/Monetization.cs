// Stand-in for Unity's Monetization SDK (rewarded video ads), no ad network: only what the game's
// UnityAdsPlacement calls. The rewarded video is ready and reports it was watched to the end;
// a test may make it unavailable (TestReady = false) or skipped/failed (TestResult).
using System;

namespace UnityEngine.Monetization
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public static class Monetization
    {
        public static bool TestReady = true;
        public static ShowResult TestResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            Console.WriteLine("[Monetization] Initialize " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady(string placementId)
        {
            return TestReady;
        }

        public static PlacementContent GetPlacementContent(string placementId)
        {
            if (!TestReady)
                return null;
            return new ShowAdPlacementContent(placementId);
        }
    }

    public class PlacementContent
    {
        protected readonly string placementId;

        public PlacementContent(string placementId)
        {
            this.placementId = placementId;
        }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public ShowAdPlacementContent(string placementId) : base(placementId)
        {
        }

        /// <summary>
        /// The video "plays" at once: the callback gets TestResult before Show returns.
        /// </summary>
        public void Show(ShowAdFinishCallback callback)
        {
            ShowResult result = Monetization.TestResult;
            Console.WriteLine("[Monetization] " + placementId + " shown: " + result);
            if (callback != null)
                callback(result);
        }
    }
}
