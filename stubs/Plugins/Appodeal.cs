// Stand-in for the Appodeal ad SDK: no ad is ever loaded; a cache request is printed.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int NON_SKIPPABLE_VIDEO = 128;

        public static bool isLoaded(int adTypes) => false;

        public static void cache(int adTypes) => Debug.Log("Appodeal: cache " + adTypes);
    }
}
