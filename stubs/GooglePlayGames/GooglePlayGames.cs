// Stand-in for the sign-in service (GooglePlayGames, GooglePlayGames.BasicApi). Activate makes it the
// platform behind UnityEngine.Social. Nobody is ever signed in: sign-in is answered as failed, score
// and achievement reports are recorded and answered as failed, and the screens asked for are recorded.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public sealed class PlayGamesClientConfiguration
    {
        public sealed class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public sealed class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled { get; set; }

        /// <summary>What was asked of the service, in order: "signin", "score:BOARD:VALUE",
        /// "achievement:ID:PROGRESS", "leaderboardUI", "achievementsUI".</summary>
        public readonly List<string> requests = new List<string>();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            requests.Add("signin");
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            requests.Add($"score:{board}:{score}");
            callback(false);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            requests.Add($"achievement:{achievementID}:{progress}");
            callback(false);
        }

        public void ShowAchievementsUI() => requests.Add("achievementsUI");
        public void ShowLeaderboardUI() => requests.Add("leaderboardUI");
    }
}
