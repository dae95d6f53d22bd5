// Stand-in for the analytics plugins (Flurry, the Facebook events API) and the plugin's object
// logger: nothing is sent anywhere; each prints what it records.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        /// <summary>
        /// The API key and the crash-reporting flag are ignored and no session exists, whereas the
        /// real plugin starts a Flurry session under that key.
        /// </summary>
        public static void startSession (string apiKey, bool enableCrashReporting)
        {
            Console.WriteLine ("[Flurry] session started");
        }
    }

    public static class FacebookCombo
    {
        public static void init ()
        {
            Console.WriteLine ("[Facebook] init");
        }

        public static void logEvent (string eventName, Dictionary<string, object> parameters = null)
        {
            string text = "[Facebook] event " + eventName;
            if (parameters != null) {
                foreach (KeyValuePair<string, object> p in parameters) {
                    text += " " + p.Key + "=" + p.Value;
                }
            }
            Console.WriteLine (text);
        }
    }

    public static class Utils
    {
        public static void logObject (object obj)
        {
            if (obj is IEnumerable && !(obj is string)) {
                foreach (object item in (IEnumerable)obj) {
                    Console.WriteLine (item);
                }
            } else {
                Console.WriteLine (obj);
            }
        }
    }
}
