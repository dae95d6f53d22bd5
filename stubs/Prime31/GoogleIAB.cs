// Stand-in for the Google Play billing API, its events and its purchase record. Nothing was ever
// bought from it: an inventory query finds nothing, and consuming fires the failed event.
using System;

namespace Prime31
{
    public class GooglePurchase
    {
        public string packageName;
    }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void consumeFailed (string error)
        {
            if (consumePurchaseFailedEvent != null) {
                consumePurchaseFailedEvent (error);
            }
        }
    }

    public static class GoogleIAB
    {
        public static void queryInventory (string[] skus)
        {
            Console.WriteLine ("[store] inventory query for " + skus.Length + " products: none owned");
        }

        public static void consumeProducts (string[] skus)
        {
            Console.WriteLine ("[store] consume " + skus.Length + " products: none owned");
            GoogleIABManager.consumeFailed ("unpaid: the store stand-in has no purchase to consume");
        }
    }
}
