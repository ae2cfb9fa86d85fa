// Stand-in for Facepunch.Steamworks (the Steam client): a local client whose leaderboards live in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facepunch.Steamworks
{
    public static class Config
    {
        internal static string Platform;

        public static void ForUnity(string platform) { Platform = platform; }
    }

    /// <summary>
    /// Valid once Config was set up, while Steam runs. The user is this machine's user. Callbacks
    /// (leaderboards found, scores added or fetched, server list done) are delivered on the next Update.
    /// </summary>
    public class Client : IDisposable
    {
        public enum LeaderboardSortMethod { None, Ascending }

        public enum LeaderboardDisplayType { None, TimeMilliSeconds }

        /// <summary>Scores per board name, kept while the process runs (until EngineHost.Reset).</summary>
        internal static readonly Dictionary<string, List<Leaderboard.Entry>> Boards = new Dictionary<string, List<Leaderboard.Entry>>();

        /// <summary>Whether Steam runs and is signed in on this machine; a client made while it is false is not valid.</summary>
        public static bool SteamRunning = true;

        static Client() { EngineHost.OnReset += () => { Boards.Clear(); SteamRunning = true; }; }

        internal readonly List<Action> pending = new List<Action>();

        public bool IsValid { get; private set; }
        public ulong SteamId { get; }
        public string Username { get; }
        public ServerList ServerList { get; }
        public Friends Friends { get; } = new Friends();
        public Inventory Inventory { get; } = new Inventory();
        public Achievements Achievements { get; } = new Achievements();

        public Client(uint appId)
        {
            IsValid = Config.Platform != null && SteamRunning;
            Username = Environment.UserName;
            uint hash = 2166136261;
            foreach (var c in Username) hash = (hash ^ c) * 16777619;
            SteamId = 76561197960265728UL + hash;
            ServerList = new ServerList(this);
        }

        public Leaderboard GetLeaderboard(string name, LeaderboardSortMethod sortMethod = LeaderboardSortMethod.None, LeaderboardDisplayType displayType = LeaderboardDisplayType.None)
        {
            var board = new Leaderboard(this, name, sortMethod);
            pending.Add(() =>
            {
                if (!Boards.ContainsKey(name)) Boards[name] = new List<Leaderboard.Entry>();
                board.IsValid = true;
            });
            return board;
        }

        public void Update()
        {
            var now = pending.ToArray();
            pending.Clear();
            foreach (var a in now) a();
        }

        public void Dispose()
        {
            IsValid = false;
            pending.Clear();
        }
    }

    public class Leaderboard
    {
        public enum RequestType { Global }

        public struct Entry
        {
            public ulong SteamId;
            public int Score;
            public int GlobalRank;
            public string Name;
        }

        public struct AddScoreResult
        {
            public int Score;
        }

        public delegate void AddScoreCallback(bool success, AddScoreResult result);

        public delegate void FetchScoresCallback(bool success, Entry[] results);

        readonly Client client;
        readonly Client.LeaderboardSortMethod sort;

        public string Name { get; }
        public bool IsValid { get; internal set; }
        public bool IsError { get; internal set; }

        internal Leaderboard(Client client, string name, Client.LeaderboardSortMethod sort)
        {
            this.client = client;
            Name = name;
            this.sort = sort;
        }

        bool better(int a, int b) => sort == Client.LeaderboardSortMethod.Ascending ? a < b : a > b;

        /// <summary>The board's entries best first by its sort, ranked from 1.</summary>
        List<Entry> ranked()
        {
            var list = Client.Boards[Name];
            list.Sort((a, b) => better(a.Score, b.Score) ? -1 : better(b.Score, a.Score) ? 1 : 0);
            for (int i = 0; i < list.Count; i++) { var e = list[i]; e.GlobalRank = i + 1; list[i] = e; }
            return list;
        }

        /// <summary>Keeps the user's score (only when it beats the old one if asked so); the callback comes on the next Update.</summary>
        public bool AddScore(bool onlyIfBeatsOldScore, int score, int[] subscores = null, AddScoreCallback onSuccess = null)
        {
            if (!IsValid) return false;
            client.pending.Add(() =>
            {
                var list = Client.Boards[Name];
                int index = list.FindIndex(e => e.SteamId == client.SteamId);
                if (index < 0 || !onlyIfBeatsOldScore || better(score, list[index].Score))
                {
                    if (index >= 0) list.RemoveAt(index);
                    list.Add(new Entry { SteamId = client.SteamId, Score = score, Name = client.Username });
                }
                onSuccess?.Invoke(true, new AddScoreResult { Score = score });
            });
            return true;
        }

        /// <summary>Entries ranked start..end, on the next Update.</summary>
        public bool FetchScores(RequestType request, int start, int end, FetchScoresCallback onSuccess)
        {
            if (!IsValid) return false;
            client.pending.Add(() =>
            {
                onSuccess?.Invoke(true, ranked().Where(e => e.GlobalRank >= start && e.GlobalRank <= end).ToArray());
            });
            return true;
        }
    }

    public class ServerList
    {
        readonly Client client;

        internal ServerList(Client client) { this.client = client; }

        public class Server
        {
            public string Name;
        }

        public class Filter { }

        /// <summary>A query for servers; with no Steam network there are none, and it finishes on the next Update.</summary>
        public class Request
        {
            public bool Finished { get; internal set; }
            public List<Server> Responded { get; } = new List<Server>();
            public List<Server> Unresponsive { get; } = new List<Server>();
        }

        public Request Internet(Filter filter = null)
        {
            var request = new Request();
            client.pending.Add(() => request.Finished = true);
            return request;
        }
    }

    public class SteamFriend
    {
        public bool IsOnline;
    }

    /// <summary>The local user has no friends list.</summary>
    public class Friends
    {
        public IEnumerable<SteamFriend> AllFriends => Enumerable.Empty<SteamFriend>();
    }

    public class Inventory
    {
        public class Definition { }

        public class Item { }

        public Definition[] Definitions { get; } = new Definition[0];
        public Item[] Items { get; } = new Item[0];
    }

    /// <summary>Unlocked achievements, kept while the client lives.</summary>
    public class Achievements
    {
        public readonly HashSet<string> Unlocked = new HashSet<string>();

        public bool Trigger(string identifier, bool apply = true)
        {
            if (Unlocked.Add(identifier))
                Debug.Log("Steam achievement unlocked: " + identifier);
            return true;
        }
    }
}
