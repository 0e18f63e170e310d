// Stand-in for the AdBuddiz ad plug-in: the key, the ad cache and a shown ad are printed.
using StandIn;

public static class AdBuddizBinding
{
    public static void SetAndroidPublisherKey(string key) => Engine.Log("[adbuddiz] publisher key set");
    public static void CacheAds() => Engine.Log("[adbuddiz] ads cached");
    public static void ShowAd() => Engine.Log("[adbuddiz] ad shown");
}
