namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// The current status of Nearby Connections. If <c>Success</c>, the local client
    /// is now running its Nearby Connections service. Otherwise, an attempt to
    /// connect to Nearby Connections API via <c>GooglePlayGames.ConnectionsClient</c>
    /// is invalid.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// The local client is now running its Nearby Connections service.
        /// </summary>
        Success,

        /// <summary>
        /// The local version of the Google Play Games app is too old for Nearby Connections
        /// to function correctly.  User intervention is required to upgrade the application.
        /// </summary>
        VersionUpdateRequired,

        /// <summary>
        /// An internal error has occured.  This could be a temporary error and retrying might correct it.
        /// </summary>
        InternalError,
    }
}
