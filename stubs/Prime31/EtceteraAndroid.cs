// Stand-in for the plugin's Android utilities (share sheet, store review page, inline web view):
// nothing opens; each prints what it would open.
using System;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static void shareWithNativeShareIntent (string text, string subject, string chooserTitle, string pathToImage)
        {
            Console.WriteLine ("[Etcetera] share " + chooserTitle + ": \"" + text + "\" with " + pathToImage);
        }

        public static void openReviewPageInPlayStore (bool openInBrowser)
        {
            Console.WriteLine ("[Etcetera] opens the store review page");
        }

        public static void inlineWebViewClose ()
        {
            Console.WriteLine ("[Etcetera] closes the inline web view");
        }
    }
}
