// Stand-ins for the Unity Ads and Heyzap ad SDKs. There is no ad network here: no ad is ready until a
// test or host sets it ready, and Show only counts the ad as shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool ready;
        public static int shown;
        public static void Initialize(string gameId) => isInitialized = true;
        public static bool IsReady() => isInitialized && ready;
        public static void Show() => shown++;
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static bool started { get; private set; }
        public static void Start(string publisherId, int options) => started = true;
    }

    public static class HZInterstitialAd
    {
        public static bool available;
        public static int shown;
        public static bool IsAvailable() => HeyzapAds.started && available;
        public static void Show() => shown++;
    }

    public static class HZVideoAd
    {
        public static bool available;
        public static int shown;
        public static bool IsAvailable() => HeyzapAds.started && available;
        public static void Show() => shown++;
    }
}
