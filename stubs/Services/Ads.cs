// Stand-in for the maker's ads SDK (not the real SDK): each call is only logged and counted, so a
// test can see that it was made.
using UnityEngine;

namespace Lantevan.BannerAd
{
    // Stand-in for the ads SDK's BannerUtil (not the real SDK): ToRate would open the store page.
    public static class BannerUtil
    {
        public static int calls = 0;

        public static void ToRate()
        {
            calls++;
            Debug.Log("[Ads] BannerUtil.ToRate()");
        }
    }

    // Stand-in for the ads SDK's FTAdGlobalSetting (not the real SDK): LoadSetting would fetch ad settings.
    public static class FTAdGlobalSetting
    {
        public static int calls = 0;

        public static void LoadSetting()
        {
            calls++;
            Debug.Log("[Ads] FTAdGlobalSetting.LoadSetting()");
        }
    }
}

// Stand-in for the ads SDK's FTGameAdLoader (not the real SDK): StartLoad would load ads of a kind.
public static class FTGameAdLoader
{
    public static int calls = 0;

    public static void StartLoad(int type)
    {
        calls++;
        Debug.Log("[Ads] FTGameAdLoader.StartLoad(" + type + ")");
    }
}
