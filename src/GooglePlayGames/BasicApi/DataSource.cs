namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where data is read from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork is 0, so it is the default value of a DataSource.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
