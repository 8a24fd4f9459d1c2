using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Describes the leaderboard collection.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public leaderboard collection, showing all scores, independent of social.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Scores from the social leaderboard.
        /// </summary>
        Social = 2
    }

    /// <summary>
    /// Leaderboard start time span.
    /// </summary>
    /// <description>
    /// Describes the time span within which the returned page of score results
    /// should contain as the starting point.
    /// </description>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start with the top high score.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start from the player's best score and emphasize his/her current rank.
        /// </summary>
        PlayerCentered = 2
    }

    /// <summary>
    /// Describes how far back in time we should be looking for scores.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Select daily scores.
        /// </summary>
        Daily = 1,
        /// <summary>
        /// Select weekly scores.
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// Select all scores since the start of times. :-)
        /// </summary>
        AllTime = 3
    }
}
