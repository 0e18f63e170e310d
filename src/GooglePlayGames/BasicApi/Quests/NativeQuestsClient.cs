using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.Native;

namespace GooglePlayGames.BasicApi.Quests
{
  /// <summary>
  /// The state of a milestone for a given player.
  /// </summary>
  public enum MilestoneState
  {
    /// <summary>
    /// The milestone has not been started yet, the player has not made any progress towards it.
    /// </summary>
    NotStarted = 1,
        /// <summary>
        /// The player has started this milestone, but has not completed it.
        /// </summary>
    NotCompleted = 2,
        /// <summary>
        /// The player has completed the milestone, and it is claimable.
        /// </summary>
    CompletedNotClaimed = 3,
        /// <summary>
        /// The player has completed this milestone, and it has been claimed.
        /// </summary>
    Claimed = 4,
  }

  /// <summary>
  /// The result of attempting to accept a quest.
  /// </summary>
  public enum QuestAcceptStatus
  {
    /// <summary>
    /// Successfully accepted a quest.
    /// </summary>
    Success = 0,
    /// <summary>
    /// There was a problem with the input supplied by the game.
    /// </summary>
    BadInput = 1,
        /// <summary>
        /// There was some internal error, this usually indicates a temporary error
        /// with the platform, and it may fix to retry later.
        /// </summary>
    InternalError = 2,
        /// <summary>
        /// The player is not allowed to accept quests.
        /// </summary>
    NotAuthorized = 3,
        /// <summary>
        /// Attempting to accept a quest timed out, and it may be retried.
        /// </summary>
    Timeout = 4,
        /// <summary>
        /// Quest is no longer available and cannot be accepted anymore.
        /// </summary>
    QuestNoLongerAvailable = 5,
        /// <summary>
        /// Quest has not started yet. You may try accepting this quest later.
        /// </summary>
    QuestNotStarted = 6
  }

  /// <summary>
  /// State of a player's quest.
  /// </summary>
  public enum QuestState
  {
    /// <summary>
    /// Quest is upcoming, this player should not see it yet.
    /// </summary>
    Upcoming = 1,
        /// <summary>
        /// Quest is open and available for a player to accept.
        /// </summary>
    Open = 2,
        /// <summary>
        /// Player has accepted this quest.
        /// </summary>
    Accepted = 3,
        /// <summary>
        /// Player has completed this quest
        /// </summary>
    Completed = 4,
        /// <summary>
        /// The previously completed or open quest has expired.
        /// </summary>
    Expired = 5,
        /// <summary>
        /// The previously accepted quest has failed.
        /// </summary>
    Failed = 6
  }

  /// <summary>
  /// The result status of attempting to claim a quest milestone.
  /// </summary>
  public enum QuestClaimMilestoneStatus
  {
        /// <summary>
        /// Quest milestone was claimed successfully.
        /// </summary>
    Success = 0,
        /// <summary>
        /// There was a problem with the format of a quest milestone.
        /// </summary>
    BadInput = 1,
        /// <summary>
        /// There was an internal platform error, it may be retried.
        /// </summary>
    InternalError = 2,
        /// <summary>
        /// The player is not allowed to claim quest milestones.
        /// </summary>
    NotAuthorized = 3,
        /// <summary>
        /// Attempting to claim the milestone timed out, it may be retried.
        /// </summary>
    Timeout = 4,
        /// <summary>
        /// Milestone has already been claimed.
        /// </summary>
    MilestoneAlreadyClaimed = 5,
        /// <summary>
        /// There was an error attempting to claim this milestone.
        /// </summary>
    MilestoneClaimFailed = 6
  }
}
