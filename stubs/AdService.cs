// Stand-in for the ad service: it shows no ad, logs the request, records it and reports it closed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdService
{
    /// <summary>The placements asked for, in order.</summary>
    public static readonly List<string> Shown = new List<string>();

    public static void Show(string placement, Action onClosed)
    {
        Shown.Add(placement);
        Debug.Log("[ad] " + placement + ": no ad shown, closed");
        onClosed?.Invoke();
    }
}
