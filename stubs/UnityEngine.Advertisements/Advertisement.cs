// Stand-in for the Unity Ads service: no network and no video. Initialize makes it initialized,
// every placement is ready from then on, Show prints what it shows and the video "ends" on the
// next frame with ShowResult.Finished, as a real video ends some time after Show returns.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }

        public static bool isInitialized { get; private set; }

        public static void Initialize (string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine ("[Unity Ads] initialized, game id " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady (string placementId)
        {
            return isInitialized;
        }

        public static void Show (string placementId, ShowOptions options)
        {
            Console.WriteLine ("[Unity Ads] shows ad '" + placementId + "' (no video)");
            if (options.resultCallback != null) {
                VideoAdPlayer.Play ("Unity Ads video " + placementId, () => options.resultCallback (ShowResult.Finished));
            }
        }

        public static class Banner
        {
            public static void Load (string placementId)
            {
                Console.WriteLine ("[Unity Ads] banner '" + placementId + "' loaded");
            }

            public static void Hide ()
            {
                Console.WriteLine ("[Unity Ads] banner hidden");
            }
        }
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    // The video on screen (also AdMob's): it reports its end on its first Update, the frame after Show.
    internal class VideoAdPlayer : MonoBehaviour
    {
        Action finished;

        internal static void Play (string name, Action finished)
        {
            GameObject go = new GameObject (name);
            DontDestroyOnLoad (go);
            go.AddComponent<VideoAdPlayer> ().finished = finished;
        }

        void Update ()
        {
            Action f = finished;
            finished = null;
            Destroy (gameObject);
            if (f != null) {
                f ();
            }
        }
    }
}
