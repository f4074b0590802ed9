// Stand-in for the engine's video-ads service (UnityEngine.Advertisements): no ad is shown; each
// call prints one "[ads]" line and is kept in the public static fields below. Every video ends
// Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static string gameId;
        public static List<string> shown = new List<string>();

        public static void Initialize(string gameId)
        {
            Advertisement.gameId = gameId;
            Console.WriteLine("[ads] initialize " + gameId);
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions options)
        {
            shown.Add(placementId);
            Console.WriteLine("[ads] show " + placementId + ": Finished");
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }

        public static class Banner
        {
            public static bool isShowing;

            public static void Show(string placementId)
            {
                isShowing = true;
                Console.WriteLine("[ads] banner show " + placementId);
            }

            public static void Hide()
            {
                isShowing = false;
                Console.WriteLine("[ads] banner hide");
            }
        }
    }
}
