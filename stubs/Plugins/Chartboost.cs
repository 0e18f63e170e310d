// Stand-in for the Chartboost ad plug-in: interstitials and rewarded videos are printed, and a played
// rewarded video raises didCompleteRewardedVideo (or didFailToLoadRewardedVideo when the stand-in's
// rewardedVideoAvailable is false). No real ad network is reached.
using System;
using StandIn;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) => this.name = name;
        public override string ToString() => name;
    }

    public enum CBImpressionError
    {
        NoAdFound,
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

        /// <summary>Stand-in setting: whether the network has a rewarded video to play.</summary>
        public static bool rewardedVideoAvailable = true;

        public static void showInterstitial(CBLocation location) => Engine.Log("[chartboost] interstitial shown at " + location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (!rewardedVideoAvailable)
            {
                Engine.Log("[chartboost] no rewarded video at " + location);
                Raise(didFailToLoadRewardedVideo, location, CBImpressionError.NoAdFound);
                return;
            }
            Engine.Log("[chartboost] rewarded video played at " + location);
            Raise(didCompleteRewardedVideo, location, 0);
        }

        /// <summary>Each handler runs on its own, so that one that throws does not stop the others.</summary>
        static void Raise<T>(Action<CBLocation, T> handlers, CBLocation location, T value)
        {
            foreach (Action<CBLocation, T> handler in handlers?.GetInvocationList() ?? new Delegate[0])
                Engine.Safe(() => { handler(location, value); return null; });
        }

        internal static void Reset()
        {
            didCompleteRewardedVideo = null;
            didFailToLoadRewardedVideo = null;
            rewardedVideoAvailable = true;
        }
    }
}
