namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// API to handle endpoint discovery and updates.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Discovered a new endpoint.
        /// </summary>
        /// <param name="discoveredEndpoint">Details of the discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Lost a connection to an endpoint.
        /// </summary>
        /// <param name="lostEndpointId">Endpoint ID of the lost endpoint.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
