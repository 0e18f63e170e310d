using UnityEngine;
using MiniJSON;

namespace GameAnalyticsSDK
{
    public enum GAPlatformSignUp
    {
        iOS,
        Android
    }

    /// <summary>
    /// Starts with None, so iOS is 1 here but 0 in GAPlatformSignUp.
    /// </summary>
    public enum GAPlatform
    {
        None,
        iOS,
        Android
    }
}
