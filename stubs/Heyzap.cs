// Stand-in for the Heyzap ad service, which can't be reached here: Fetch makes one ad ready, and
// Show plays it at once (a line on the console, counted in Shown) and reports it complete, or
// reports "failed" when a test sets ShowFails.
using System;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public static void SetDisplayListener(AdDisplayListener listener)
        {
            displayListener = listener;
        }

        public static void Fetch()
        {
            ready = true;
        }

        public static bool IsAvailable()
        {
            return ready;
        }

        public static void Show()
        {
            if (!ready)
                return;
            ready = false;
            if (ShowFails)
            {
                displayListener("failed", "");
                return;
            }
            Shown++;
            Console.WriteLine("Ad played");
            displayListener("incentivized_result_complete", "");
        }

        public static int Shown;
        public static bool ShowFails;
        internal static bool ready;
        private static AdDisplayListener displayListener;
    }
}
