/*
 * Asks the Appodeal SDK to cache a non-skippable video; needToShow is a plain flag.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class Advertiser : Singleton<Advertiser>
{
    public bool needToShow;

    public void CasheNonSkipableADS()
    {
        Appodeal.cache(Appodeal.NON_SKIPPABLE_VIDEO);
    }
}
