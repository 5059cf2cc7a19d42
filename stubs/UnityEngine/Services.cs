/*
 * Stand-ins for the services the scripts call and that cannot be had here: Unity Ads
 * (Advertisement: an ad is always ready, and showing one prints it and reports Finished), Unity
 * Analytics (CustomEvent prints the event and its data) and the LocalNotification plug-in (prints
 * what is scheduled and after how long).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Advertisement: showing " + placementId);
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

public static class LocalNotification
{
    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
                                        bool sound, bool vibrate, bool lights, string bigIcon)
    {
        Console.WriteLine("LocalNotification #" + id + " in " + delay + " s: " + title + ": " + message);
    }
}
