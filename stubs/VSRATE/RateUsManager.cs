// Stand-in for AppAdvisory's VSRATE rate-us popup: opening the window is written out and counted.
using UnityEngine;

namespace AppAdvisory.VSRATE
{
    public static class RateUsManager
    {
        public static int TimesShown { get; private set; }

        static RateUsManager() { EngineHost.OnReset += () => TimesShown = 0; }

        public static void ShowRateUsWindows()
        {
            TimesShown++;
            Debug.Log("Rate us window opened");
        }
    }
}
