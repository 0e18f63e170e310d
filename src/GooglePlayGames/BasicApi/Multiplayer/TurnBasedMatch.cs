namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// The handler gets the match and a flag for launching it at once.
    /// </summary>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
