namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The location from which to load data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the cache first, going to network only if there is no data
        /// in the cache. To guarantee that the freshest data is available,
        /// use <see cref="ReadNetworkOnly"/> instead.
        /// </summary>
        ReadCacheOrNetwork = 0,
        /// <summary>
        /// Load the data only from the network. If <see cref="ReadCacheOrNetwork"/>
        /// is adequate (such as for pages that don't require freshness), prefer
        /// to use that flag instead because it will improve performance and
        /// battery life.
        /// </summary>
        ReadNetworkOnly = 1
    };
}
