namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Called when an invitation is received over Google Play games. Note that if shouldAutoAccept is false,
    /// the receipt of an invitation means that the inviter has expressed intent to play a game.
    /// However, the game is *not* required to accept an invitation before playing with the inviter. Similarly,
    /// changes in connection state to one of the players in the match could indicate that the other player
    /// has started playing a game, and, as such, the invitation might no longer be interesting for the user.
    /// </summary>
    /// <param name="invitation">The invitation.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c>, the invitation comes over a push notification
    /// that was generated due to another player's intent to play a game with the user.
    /// In this case, a game is encouraged to auto-accept the invitation.
    /// If set to <c>false</c>, the invitation was created by the launching of a play system provided
    /// invitation inbox user interface Activity.</param>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
