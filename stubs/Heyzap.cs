// Stand-in for the Heyzap ad SDK: no ad is served; each call prints what it would show.
using System;

namespace Heyzap
{
    public static class HZBannerAd
    {
        public static void Hide() => Console.WriteLine("Heyzap: banner hidden");
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Console.WriteLine("Heyzap: interstitial ad shown");
    }

    public static class HZIncentivizedAd
    {
        public static void Show() => Console.WriteLine("Heyzap: rewarded video shown");
    }
}
