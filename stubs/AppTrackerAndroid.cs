// Stand-in for the Leadbolt ad SDK (AppTracker). No ad is fetched or shown: each call is logged
// through Debug.Log and raises the event the SDK would.
using System;
using UnityEngine;

public class AppTrackerAndroid {
    public static event Action<string> onModuleClosedEvent;
    public static event Action<string, string, bool> onModuleFailedEvent;
    public static event Action<string> onModuleLoadedEvent;
    public static event Action<string> onModuleCachedEvent;

    public static void startSession(string appKey) {
        Debug.Log("AppTrackerAndroid.startSession " + appKey);
    }

    public static void loadModuleToCache(string placement) {
        Debug.Log("AppTrackerAndroid.loadModuleToCache " + placement);
        if (onModuleCachedEvent != null) onModuleCachedEvent(placement);
    }

    public static void loadModule(string placement) {
        Debug.Log("AppTrackerAndroid.loadModule " + placement);
        if (onModuleLoadedEvent != null) onModuleLoadedEvent(placement);
    }
}
