// Stand-in for Unity's Social and its default local platform (engine not available here).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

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

        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) => Active.LoadScores(leaderboardID, callback);
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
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
            scores.Add(new Score(this) { leaderboardID = board, value = score, userID = user.id, date = DateTime.Now });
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
            if (!achievements.TryGetValue(achievementID, out var a)) achievements[achievementID] = a = new Achievement(this) { id = achievementID };
            a.percentCompleted = Math.Max(a.percentCompleted, progress);
            a.lastReportedDate = DateTime.Now;
            callback?.Invoke(true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) => callback?.Invoke(achievements.Values.ToArray<IAchievement>());
        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => callback?.Invoke(new IAchievementDescription[0]);
        public IAchievement CreateAchievement() => new Achievement(this);
        public ILeaderboard CreateLeaderboard() => new Leaderboard(this);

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
            public bool isFriend => false;
            public UserState state => UserState.Online;
            public Texture2D image => null;
            public IUserProfile[] friends => new IUserProfile[0];
            public bool authenticated { get; set; }
            public bool underage => false;
            public void Authenticate(Action<bool> callback) => platform.Authenticate(this, callback);
            public void Authenticate(Action<bool, string> callback) => platform.Authenticate(this, callback);
            public void LoadFriends(Action<bool> callback) => platform.LoadFriends(this, callback);
        }

        class Score : IScore
        {
            readonly Local platform;
            public Score(Local platform) { this.platform = platform; }
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public DateTime date { get; set; }
            public string formattedValue => value.ToString();
            public string userID { get; set; }
            public int rank { get; set; }
            public void ReportScore(Action<bool> callback) => platform.ReportScore(value, leaderboardID, callback);
        }

        class Achievement : IAchievement
        {
            readonly Local platform;
            public Achievement(Local platform) { this.platform = platform; }
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed => percentCompleted >= 100.0;
            public bool hidden => false;
            public DateTime lastReportedDate { get; set; }
            public void ReportProgress(Action<bool> callback) => platform.ReportProgress(id, percentCompleted, callback);
        }

        class Leaderboard : ILeaderboard
        {
            readonly Local platform;
            public Leaderboard(Local platform) { this.platform = platform; }
            public void SetUserFilter(string[] userIDs) { }
            public void LoadScores(Action<bool> callback) => platform.LoadScores(this, callback);
            public bool loading => false;
            public string id { get; set; }
            public UserScope userScope { get; set; }
            public Range range { get; set; }
            public TimeScope timeScope { get; set; }
            public IScore localUserScore => scores?.FirstOrDefault(s => s.userID == platform.user.id);
            public uint maxRange => (uint)(scores?.Length ?? 0);
            public IScore[] scores { get; set; }
            public string title => id;
        }
    }
}
