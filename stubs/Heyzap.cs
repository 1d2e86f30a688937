// Stand-in for the Heyzap ads SDK (Heyzap): ads are always loaded, showing one prints it, and a
// rewarded ad is always watched to the end.
using System;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static bool IsAvailable() { return true; }

        public static void Show()
        {
            Console.WriteLine("HZIncentivizedAd.Show");
            listener?.Invoke("show", "default");
            listener?.Invoke("incentivized_result_complete", "default");
        }

        public static void Fetch() { }
    }

    public static class HZInterstitialAd
    {
        public static bool IsAvailable() { return true; }

        public static void Show() { Console.WriteLine("HZInterstitialAd.Show"); }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Console.WriteLine("HZBannerAd.ShowWithOptions " + options.Position); }

        public static void Hide() { Console.WriteLine("HZBannerAd.Hide"); }

        public static void Destroy() { Console.WriteLine("HZBannerAd.Destroy"); }
    }

    public static class HeyzapAds
    {
        public static bool OnBackPressed() { return false; }

        public static void ShowMediationTestSuite() { Console.WriteLine("HeyzapAds.ShowMediationTestSuite"); }
    }
}
