// Stand-in for the TGSDK ad SDK (Together.TGSDK): one preloaded ad at a time, "shown" as a line on
// standard output and used up by showing it.
using System;

namespace Together
{
    public static class TGSDK
    {
        static bool initialized, loaded;

        public static void Initialize(string appId)
        {
            initialized = true;
        }
        public static void PreloadAd()
        {
            loaded = true;
        }
        public static bool CouldShowAd(string sceneId)
        {
            return initialized && loaded;
        }
        public static void ShowAd(string sceneId)
        {
            Console.WriteLine("[广告] " + sceneId);
            loaded = false;
        }
    }
}
