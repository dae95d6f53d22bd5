// Stand-in for the Audience Network interstitial ad: no network, so LoadAd always reports
// "no fill" to the failure delegate that is set, and Show has nothing to show.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd
    {
        string placementId;

        public Action InterstitialAdDidLoad;
        public Action<string> InterstitialAdDidFailWithError;
        public Action InterstitialAdWillLogImpression;
        public Action InterstitialAdDidClick;

        public InterstitialAd (string placementId)
        {
            this.placementId = placementId;
        }

        public void Register (GameObject gameObject)
        {
        }

        public void LoadAd ()
        {
            Console.WriteLine ("[Audience Network] interstitial " + placementId + ": no fill");
            if (InterstitialAdDidFailWithError != null) {
                InterstitialAdDidFailWithError ("no fill");
            }
        }

        public bool Show ()
        {
            return false;
        }
    }
}
