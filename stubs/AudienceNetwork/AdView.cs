// Stand-in for the Audience Network banner view: no network, so LoadAd always reports
// "no fill" to the failure delegate that is set, and Show has nothing to show.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }

    public enum AdPosition
    {
        BOTTOM
    }

    public class AdView : IDisposable
    {
        string placementId;

        public Action AdViewDidLoad;
        public Action<string> AdViewDidFailWithError;

        public AdView (string placementId, AdSize size)
        {
            this.placementId = placementId;
        }

        public void Register (GameObject gameObject)
        {
        }

        public void LoadAd ()
        {
            Console.WriteLine ("[Audience Network] banner " + placementId + ": no fill");
            if (AdViewDidFailWithError != null) {
                AdViewDidFailWithError ("no fill");
            }
        }

        public bool Show (AdPosition position)
        {
            return false;
        }

        public void Dispose ()
        {
            Console.WriteLine ("[Audience Network] banner " + placementId + " removed");
        }
    }
}
