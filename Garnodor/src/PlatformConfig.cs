/*
 * Holds one platform's keys and tokens for the IronSource, AppLovin and Amazon ad networks and for
 * Adjust attribution, plus the tokens tied to ad and progress events. Every field is a serialized
 * public string, object or list, so Unity keeps the values in its serialized data and shows them
 * in the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Garnodor.UtilJson;

namespace Garnodor
{
    [Serializable]
    public class PlatformConfig
    {
        [SerializeField] public string PlatformKey;
        [SerializeField] public string IronSourceKey;


        /// <summary>
        /// Header only adds a labelled heading above the following fields in the inspector and has
        /// no effect at runtime.
        /// </summary>
        [Header("Applovin")]
        [SerializeField] public string ApplovinKey;
        [SerializeField] public string ApplovinKey_Interstitial;
        [SerializeField] public string ApplovinKey_Rewarded;
        [SerializeField] public string ApplovinKey_Banner;
        [SerializeField] public string ApplovinKey_AppOpen;

        [Header("Amazon")]
        [SerializeField] public string AmazonKey;
        [SerializeField] public string AmazonKey_Interstitial;
        [SerializeField] public string AmazonKey_Rewarded;
        [SerializeField] public string AmazonKey_Banner;

        [Header("Adjust")]
        [SerializeField] public string AdjustToken;
        [SerializeField] public string AdjustToken_Purchase;

        /// <summary>
        /// Each repeated event carries both an Adjust token and a Firebase token, stored together
        /// in one RepeatedEventTokenInfo.
        /// </summary>
        [SerializeField] public RepeatedEventTokenInfo RepeatedInterstitialEvent;
        [SerializeField] public RepeatedEventTokenInfo RepeatedRewardedEvent;

        /// <summary>
        /// These lists hold one EventTokenInfo entry per event, split into separate lists by ad
        /// type, click versus watch, levels and retention.
        /// </summary>
        [SerializeField] public List<EventTokenInfo> ClickInterstitialEvents;
        [SerializeField] public List<EventTokenInfo> WatchInterstitialEvents;
        [SerializeField] public List<EventTokenInfo> ClickRewardedEvents;
        [SerializeField] public List<EventTokenInfo> WatchRewardedEvents;
        [SerializeField] public List<EventTokenInfo> LevelAchievedEvents;
        [SerializeField] public List<EventTokenInfo> RetentionEvents;
    }
}
