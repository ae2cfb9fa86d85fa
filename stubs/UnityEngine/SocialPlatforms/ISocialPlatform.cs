// Stand-in for Unity's social platform API (UnityEngine.SocialPlatforms, engine not available here).
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's UserState also has OnlineAndAway, OnlineAndBusy, Offline and Playing; this stub has
    /// only Online.
    /// </summary>
    public enum UserState { Online }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        IAchievement CreateAchievement();
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
        void Authenticate(ILocalUser user, Action<bool> callback);
        void Authenticate(ILocalUser user, Action<bool, string> callback);
        void LoadFriends(ILocalUser user, Action<bool> callback);
        void LoadScores(ILeaderboard board, Action<bool> callback);
        bool GetLoading(ILeaderboard board);
    }

    /// <summary>
    /// Unity's IUserProfile also has id, isFriend, state and image.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IScore
    {
        long value { get; set; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface IAchievement
    {
        string id { get; set; }
        bool completed { get; }
    }

    public interface IAchievementDescription { }

    public interface ILeaderboard
    {
        string id { get; set; }
    }
}
