namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The handler gets the invitation and a flag for accepting it without a prompt.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
