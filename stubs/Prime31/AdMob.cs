// Stand-in for the AdMob ads plugin, with no network: by default it has no fill, so nothing is
// ever ready and every request raises its failed event. FOR TESTS ONLY: a test may set
// AdMob.testFill to give it a fill; then requests raise their received events, the ads are ready,
// and a shown rewarded ad raises the rewarded event on the next frame, when its video would end.
// Nothing in the game or the player sets it.
using System;
using UnityEngine;

namespace Prime31
{
    public static class AdMob
    {
        public static bool testFill;

        static bool interstitialReady;
        static bool rewardBasedAdReady;

        public static event Action receivedAdEvent;
        public static event Action<string> failedToReceiveAdEvent;
        public static event Action interstitialReceivedAdEvent;
        public static event Action<string> interstitialFailedToReceiveAdEvent;
        public static event Action rewardBasedAdReceivedEvent;
        public static event Action<string> rewardBasedAdFailedEvent;
        public static event Action<string, float> rewardBasedAdRewardedUserEvent;

        public static void createBanner (string androidAdUnitId, string iosAdUnitId)
        {
            Console.WriteLine ("[AdMob] banner " + androidAdUnitId + (testFill ? ": shown" : ": no fill"));
            if (testFill) {
                if (receivedAdEvent != null) receivedAdEvent ();
            } else {
                if (failedToReceiveAdEvent != null) failedToReceiveAdEvent ("no fill");
            }
        }

        public static void destroyBanner ()
        {
            Console.WriteLine ("[AdMob] banner removed");
        }

        public static void requestInterstitial (string androidAdUnitId, string iosAdUnitId)
        {
            Console.WriteLine ("[AdMob] interstitial " + androidAdUnitId + (testFill ? ": received" : ": no fill"));
            interstitialReady = testFill;
            if (testFill) {
                if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent ();
            } else {
                if (interstitialFailedToReceiveAdEvent != null) interstitialFailedToReceiveAdEvent ("no fill");
            }
        }

        public static bool isInterstitialReady ()
        {
            return interstitialReady;
        }

        public static void displayInterstitial ()
        {
            Console.WriteLine ("[AdMob] shows interstitial (no video)");
            interstitialReady = false;
        }

        public static void requestRewardBasedAd (string androidAdUnitId, string iosAdUnitId)
        {
            Console.WriteLine ("[AdMob] rewarded ad " + androidAdUnitId + (testFill ? ": received" : ": no fill"));
            rewardBasedAdReady = testFill;
            if (testFill) {
                if (rewardBasedAdReceivedEvent != null) rewardBasedAdReceivedEvent ();
            } else {
                if (rewardBasedAdFailedEvent != null) rewardBasedAdFailedEvent ("no fill");
            }
        }

        public static bool isRewardBasedAdReady ()
        {
            return rewardBasedAdReady;
        }

        public static void showRewardBasedAd ()
        {
            Console.WriteLine ("[AdMob] shows rewarded ad (no video)");
            rewardBasedAdReady = false;
            UnityEngine.Advertisements.VideoAdPlayer.Play ("AdMob video", () => {
                if (rewardBasedAdRewardedUserEvent != null) rewardBasedAdRewardedUserEvent ("reward", 1f);
            });
        }
    }
}
