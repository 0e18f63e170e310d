using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Saved game request status.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        /// <summary>
        /// The saved game request was successful.
        /// </summary>
        Success = 1,

        // below statuses may be retried

        /// <summary>
        /// The saved game request timed out.
        /// </summary>
        TimeoutError = -1,

        // below statuses need to be resolved by client.

        /// <summary>
        /// The saved game request returned an internal error.
        /// </summary>
        InternalError = -2,

        /// <summary>
        /// The saved game request returned an authentication error.
        /// </summary>
        AuthenticationError = -3,

        /// <summary>
        /// The saved game request returned a bad input error.
        /// </summary>
        BadInputError = -4
    }

    /// <summary>
    /// UI status for Saved Game requests.
    /// </summary>
    public enum SelectUIStatus
    {
        // A save game was selected.
        SavedGameSelected = 1,

        // The user closed the UI without a selection.
        UserClosedUI = 2,

        // Below statuses may be retried
        // The UI experienced some internal error.
        InternalError = -1,

        // The UI interation timed out.
        TimeoutError = -2,

        // Below statuses need to be resolved by client.
        // The UI experienced an authentication error.
        AuthenticationError = -3,

        // The UI received bad input from the game.
        BadInputError = -4
    }

    /// <summary>
    /// Conflict resolution strategy for Saved Games.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Use the conflict resolution strategy which uses the Saved Game with the
        /// longest playtime.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Use the the original version of the saved game data, which is data already
        /// saved in the cloud.  It can be identified from the <c>IConflictSolver</c>
        /// as being the data with the <c>IConflictSolver.SetResolution</c> matching
        /// the data returned from <c>IConflictSolver.Original</c>.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Use the the unmerged, or local, version of the saved game data, which is
        /// the data which the game has just attempted to save.  It can be
        /// identified from the <c>IConflictSolver</c> as being the data with the
        /// <c>SetResolution</c> matching the data returned from
        /// <c>IConflictSolver.Unmerged</c>.
        /// </summary>
        UseUnmerged = 2
    }

    /// <summary>
    /// Saved Game conflict resolver.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Chooses which metadata is the resolved version of this conflict.
        /// This function must be called only once.
        /// </summary>
        /// <param name="chosenMetadata">The metadata from Unmerged or Original
        /// to select as the resolution.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    /// <summary>
    /// Saved Game metdata interface.
    /// </summary>
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Determines whether the Saved Game metadata is open.
        /// </summary>
        /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
        bool IsOpen { get; }

        /// <summary>
        /// Gets the filename of the Saved Game metadata.
        /// </summary>
        /// <value>The filename.</value>
        string Filename { get; }

        /// <summary>
        /// Gets the description for the Saved Game metadata.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the URL of the Saved Game cover image.
        /// </summary>
        /// <value>The cover image URL.</value>
        string CoverImageURL { get; }

        /// <summary>
        /// Gets the total time played in the Saved Game.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }

        /// <summary>
        /// Gets the timestamp of the last time the Saved Game was modified.
        /// </summary>
        /// <value>The last modified timestamp.</value>
        DateTime LastModifiedTimestamp { get; }
    }

    /// <summary>
    /// Conflict callback to invoke during <c>ISavedGameClient.OpenWithManualConflictResolution</c>
    /// when there is a manual conflict which must be resolved to open the Saved Game.
    /// </summary>
    public delegate void ConflictCallback(
        IConflictResolver resolver,
        ISavedGameMetadata original,
        byte[] originalData,
        ISavedGameMetadata unmerged,
        byte[] unmergedData);
}
