// Stand-in for the ad network: no ad can be shown here. Show "plays" an ad and reports it finished.
using System;

namespace AdsStandIn
{
    public static class Advertisement
    {
        public static void Show(Action<bool> onFinished)
        {
            onFinished(true);
        }
    }
}
