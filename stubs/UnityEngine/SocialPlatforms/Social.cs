// Stand-in for Unity's Social and its default local platform (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    /// <summary>Forwards to Active, which is a fresh <see cref="Local"/> platform until set.</summary>
    public static class Social
    {
        static ISocialPlatform active;

        static Social() { EngineHost.OnReset += () => active = null; }

        public static ISocialPlatform Active
        {
            get => active ?? (active = new Local());
            set => active = value;
        }

        /// <summary>
        /// Unity's Social also forwards the other platform calls, such as ReportScore,
        /// ReportProgress, LoadScores, LoadUsers and the ShowAchievementsUI and ShowLeaderboardUI
        /// methods, but this stub forwards only localUser and LoadAchievements.
        /// </summary>
        public static ILocalUser localUser => Active.localUser;
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// A platform on this machine only: its user signs in when asked; reported scores and achievement
    /// progress (highest value kept) stay in memory and load back. The UIs are written to the log.
    /// </summary>
    public class Local : ISocialPlatform
    {
        readonly LocalUser user;

        public Local() { user = new LocalUser(this); }
        readonly List<Score> scores = new List<Score>();
        readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public ILocalUser localUser => user;

        public void Authenticate(ILocalUser user, Action<bool> callback) => Authenticate(user, (ok, error) => callback?.Invoke(ok));
        public void Authenticate(ILocalUser user, Action<bool, string> callback)
        {
            this.user.authenticated = true;
            callback?.Invoke(true, null);
        }

        public void LoadFriends(ILocalUser user, Action<bool> callback) => callback?.Invoke(user.authenticated);
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) =>
            callback?.Invoke(userIDs.Contains(user.id) ? new IUserProfile[] { user } : new IUserProfile[0]);

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            scores.Add(new Score { leaderboardID = board, value = score, userID = user.id, date = DateTime.Now });
            callback?.Invoke(true);
        }

        /// <summary>Scores of the board, highest first, ranked from 1.</summary>
        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            var list = scores.Where(s => s.leaderboardID == leaderboardID).OrderByDescending(s => s.value).ToArray();
            for (int i = 0; i < list.Length; i++) list[i].rank = i + 1;
            callback?.Invoke(list);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!user.authenticated) { callback?.Invoke(false); return; }
            if (!achievements.TryGetValue(achievementID, out var a)) achievements[achievementID] = a = new Achievement { id = achievementID };
            a.percentCompleted = Math.Max(a.percentCompleted, progress);
            a.lastReportedDate = DateTime.Now;
            callback?.Invoke(true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(achievements.Values.ToArray<IAchievement>());
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => callback?.Invoke(new IAchievementDescription[0]);
        public IAchievement CreateAchievement() => new Achievement();
        public ILeaderboard CreateLeaderboard() => new Leaderboard();

        public void LoadScores(ILeaderboard board, Action<bool> callback)
        {
            LoadScores(board.id, s => ((Leaderboard)board).scores = s);
            callback?.Invoke(true);
        }

        public bool GetLoading(ILeaderboard board) => false;
        public void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", achievements.Values.Select(a => a.id + " " + a.percentCompleted + "%")));
        public void ShowLeaderboardUI() => Debug.Log("Leaderboards: " + string.Join(", ", scores.Select(s => s.leaderboardID + " " + s.value)));

        class LocalUser : ILocalUser
        {
            readonly Local platform;
            public LocalUser(Local platform) { this.platform = platform; }
            public string userName => "Local User";
            public string id => "0";
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) => platform.Authenticate(this, callback);
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed => percentCompleted >= 100.0;
            public DateTime lastReportedDate { get; set; }
        }

        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore[] scores { get; set; }
        }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>A score on a leaderboard; shown as its value unless another text is given.</summary>
    public class Score : IScore
    {
        string formatted;

        public Score() { }

        public Score(string leaderboardID, long value, string userID, DateTime date, string formattedValue, int rank)
        {
            (this.leaderboardID, this.value, this.userID, this.date, formatted, this.rank) = (leaderboardID, value, userID, date, formattedValue, rank);
        }

        public string leaderboardID { get; set; }
        public long value { get; set; }
        public DateTime date { get; internal set; }
        public string formattedValue => formatted ?? value.ToString();
        public string userID { get; internal set; }
        public int rank { get; internal set; }
    }
}
