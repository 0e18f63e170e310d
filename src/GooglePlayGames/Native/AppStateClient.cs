namespace GooglePlayGames.Native
{
    /// <summary>
    /// LoadState and UpdateState share one listener type, so a listener may be told about either
    /// call finishing. The slot picks which stored state is read or written.
    /// </summary>
    internal interface AppStateClient
    {
        /// <summary>
        /// Loads the current app state of this user from the server.
        /// </summary>
        /// <param name="slot">Slot to load into.</param>
        /// <param name="listener">Listener which will be notified when operation completes</param>
        void LoadState(int slot, BasicApi.OnStateLoadedListener listener);

        /// <summary>
        /// Updates the state of the app with the stated slot.
        /// Any subsequent attempts to load the app state (i.e. even in a different device)
        /// will receive the updated version of the state as long as it's newer than any other
        /// version of the state that is already on the cloud.
        /// The identity of the user is determined by the account with which the
        /// user is signed in.
        /// </summary>
        /// <param name="slot">Slot to write to.</param>
        /// <param name="data">The bytes to upload as the app state.</param>
        /// <param name="listener">The listener to notify when the update operation
        /// completes. Can be null.</param>
        void UpdateState(int slot, byte[] data, BasicApi.OnStateLoadedListener listener);
    }
}
