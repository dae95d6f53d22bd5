// Stand-in for the app store's in-app purchase API. It takes no payment: every purchase reports
// false with an "unpaid" error, and a restore restores nothing. Product data requests answer with
// a product for each id asked for. FOR TESTS ONLY: a test may set IAP.testPaysNextPurchase to make
// the next purchase succeed; nothing in the game or the player sets it.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class IAPProduct
    {
        public string productId;

        public override string ToString ()
        {
            return "IAPProduct " + productId;
        }
    }

    public static class IAP
    {
        public static bool testPaysNextPurchase;

        public static void init (string androidPublicKey)
        {
            Console.WriteLine ("[store] init");
        }

        public static void requestProductData (string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            Console.WriteLine ("[store] product data asked for " + androidSkus.Length + " products");
            List<IAPProduct> products = new List<IAPProduct> ();
            foreach (string sku in androidSkus) {
                products.Add (new IAPProduct { productId = sku });
            }
            completionHandler (products);
        }

        public static void purchaseConsumableProduct (string productId, Action<bool, string> completionHandler)
        {
            purchase (productId, completionHandler);
        }

        public static void purchaseNonconsumableProduct (string productId, Action<bool, string> completionHandler)
        {
            purchase (productId, completionHandler);
        }

        static void purchase (string productId, Action<bool, string> completionHandler)
        {
            if (testPaysNextPurchase) {
                testPaysNextPurchase = false;
                Console.WriteLine ("[store] purchase of " + productId + ": paid (test)");
                completionHandler (true, null);
                return;
            }
            Console.WriteLine ("[store] purchase of " + productId + ": unpaid");
            completionHandler (false, "unpaid: the store stand-in takes no payment");
        }

        public static void restoreCompletedTransactions (Action<string> onProductRestored)
        {
            Console.WriteLine ("[store] restore: nothing to restore");
        }
    }
}
