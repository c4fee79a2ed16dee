using System;

/// <summary>
/// Events used in this game
/// </summary>
public static class events
{
    /// <summary>
    /// Handlers are called with a null sender and null arguments.
    /// </summary>
    public static event EventHandler ShowAd;

    /// <summary>
    /// Fires when an ad is to be shown.
    /// </summary>
    public static void FireShowAd()
    {
        UnityEngine.Debug.Log("Showing Ad......");
        // With no subscriber, this call only writes the log line.
        if (ShowAd != null)
        {
            ShowAd(null, null);
        }
    }
}
