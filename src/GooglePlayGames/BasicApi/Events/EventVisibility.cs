namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is visible to the user.
        /// </summary>
        Revealed = 2,

        /// <summary>
        /// The event is hidden from the user.
        /// </summary>
        Hidden = 1,
    };
}
