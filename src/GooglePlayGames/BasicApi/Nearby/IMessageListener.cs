namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// An interface for receiving callbacks when messages are received for the phone
    /// or when disconnections occur.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Called with data received from a remote endpoint.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Data from the remote endpoint.</param>
        /// <param name="isReliableMessage">Whether the data was transmitted via a reliable channel.</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Called when the connection to a remote endpoint has been disconnected.
        ///
        /// Note that this event occurs only on an unexpected disconnection signalled
        /// by a loss of the underlying connection.  Disconnections as a response
        /// to a <c>DisconnectFromEndpoint</c> call do NOT generate this event.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
