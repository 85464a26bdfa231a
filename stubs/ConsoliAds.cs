// Stand-in for the ConsoliAds ad service. A rewarded video that was loaded and is then shown counts
// as watched and raises onRewardedVideoAdCompletedEvent, to handlers whose object is still alive;
// one shown without a load is not watched. Interstitials are written out.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;
    readonly HashSet<int> loaded = new HashSet<int>();

    public void LoadRewarded(int sceneIndex) { loaded.Add(sceneIndex); }

    public void ShowRewardedVideo(int sceneIndex)
    {
        if (!loaded.Remove(sceneIndex))
        {
            Debug.Log("ads: rewarded video " + sceneIndex + " not loaded");
            return;
        }
        Debug.Log("ads: rewarded video " + sceneIndex + " watched");
        if (onRewardedVideoAdCompletedEvent == null) return;
        foreach (Action handler in onRewardedVideoAdCompletedEvent.GetInvocationList())
            if (!(handler.Target is UnityEngine.Object owner) || owner) handler();
    }

    public void ShowInterstitial(int sceneIndex) { Debug.Log("ads: interstitial " + sceneIndex); }
}
