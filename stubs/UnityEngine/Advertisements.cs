// Stand-in for Unity Ads. No ad network is reached: no ad is ever ready and Show reports Failed,
// unless a test's own call sets the result to deliver.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        /// <summary>Only the tests may set this (internal, visible to them alone).</summary>
        internal static ShowResult? testResult;

        public static bool IsReady(string placementId) => testResult != null;

        public static void Show(string placementId, ShowOptions options) =>
            options?.resultCallback?.Invoke(testResult ?? ShowResult.Failed);
    }
}
