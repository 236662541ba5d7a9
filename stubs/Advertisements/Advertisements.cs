// Stand-in for the ad network (UnityEngine.Advertisements) that AngryBeesAds shows ads through. It
// shows nothing: it logs and records each placement shown, and reports a shown video as watched.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public sealed class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Every placement shown, and "banner hidden", in order.</summary>
        public static readonly List<string> shown = new List<string>();

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            shown.Add(placementId);
            Debug.Log("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }

        public static class Banner
        {
            public static void Hide(bool destroy = false)
            {
                shown.Add("banner hidden");
                Debug.Log("Banner hidden");
            }
        }
    }
}
