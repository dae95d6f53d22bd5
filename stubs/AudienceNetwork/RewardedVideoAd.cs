// Stand-in for the Audience Network rewarded video ad and its reward data: no network, so LoadAd
// always reports "no fill" to the failure delegate that is set, and Show has nothing to show.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class RewardData
    {
        public string UserId;
        public string Currency;
    }

    public class RewardedVideoAd
    {
        string placementId;

        public Action RewardedVideoAdDidLoad;
        public Action<string> RewardedVideoAdDidFailWithError;
        public Action RewardedVideoAdDidSucceed;

        public RewardedVideoAd (string placementId) : this (placementId, null)
        {
        }

        public RewardedVideoAd (string placementId, RewardData rewardData)
        {
            this.placementId = placementId;
        }

        public void Register (GameObject gameObject)
        {
        }

        public void LoadAd ()
        {
            Console.WriteLine ("[Audience Network] rewarded video " + placementId + ": no fill");
            if (RewardedVideoAdDidFailWithError != null) {
                RewardedVideoAdDidFailWithError ("no fill");
            }
        }

        public bool Show ()
        {
            return false;
        }
    }
}
