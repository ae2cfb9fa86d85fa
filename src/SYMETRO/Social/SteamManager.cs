/*
 * Connects the game to Steam through a Facepunch.Steamworks client and exposes it as a Unity
 * social platform. OnEnable creates the shared static client, the local user, an internet server
 * query and a default leaderboard; Update advances the client each frame, and OnGUI draws its
 * state as a debug overlay. LoadScores and ReportScore both start the SetLeaderBoard coroutine,
 * which reuses or replaces the board held in leaderBoard and cachedBoard, waits for it, and then
 * hands it to an action that fetches or submits scores. When the client fails to initialise it
 * stays null, and the code that reaches Steam skips its calls or reports failure or no scores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Facepunch.Steamworks;
using System.Linq;
using UnityEngine.SocialPlatforms.Impl;
using Leaderboard = Facepunch.Steamworks.Leaderboard;

namespace SYMETRO.Social
{
    /// <summary>
	/// Implements USIP
	/// https://docs.unity3d.com/ScriptReference/SocialPlatforms.ISocialPlatform.html
	/// </summary>
	public class SteamManager : GameObjectSingleton<SteamManager>, ISocialPlatform
    {
        /// <summary>
        /// Static, so one client is shared by every instance; it is null when initialisation
        /// failed, and the members that use it check for null first or go through SetLeaderBoard,
        /// which does.
        /// </summary>
        public static Facepunch.Steamworks.Client SteamClient;

        /// <summary>
        /// Internet server query started in OnEnable; only OnGUI reads it, for its status and
        /// counts.
        /// </summary>
        Facepunch.Steamworks.ServerList.Request serverRequest;

        Leaderboard leaderBoard;

        /// <summary>
        /// Handle of the most recently started SetLeaderBoard coroutine, set to null when a run of
        /// that coroutine finishes.
        /// </summary>
        Coroutine settingLeaderBoardRoutine;

        /// <summary>
        /// Name of the board currently held in leaderBoard; SetLeaderBoard compares each requested
        /// name against it to decide whether a new board must be requested.
        /// </summary>
        [SerializeField]
        string cachedBoard;

        SteamUser steamUser;

        /// <summary>
        /// Null when the client failed to initialise, because steamUser is only built after the
        /// validity check in OnEnable.
        /// </summary>
        ILocalUser ISocialPlatform.localUser { get { return steamUser; } }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Try to make steam init correctly for Unity, don't know why but it helps
            Facepunch.Steamworks.Config.ForUnity(Application.platform.ToString());

            // Init steam; a client from an earlier enable is let go first.
            if (SteamClient != null) SteamClient.Dispose();
            SteamClient = new Facepunch.Steamworks.Client(0);

            // If not valid, just disable steam integeration
            if (!SteamClient.IsValid)
            {
                SteamClient.Dispose();

                SteamClient = null;

                return;
            }

            serverRequest = SteamClient.ServerList.Internet(null);

            steamUser = new SteamUser();

            steamUser.authenticated = true;
            steamUser.id = SteamClient.SteamId.ToString();
            steamUser.userName = SteamClient.Username;

            // Set to the same name passed below, so a later request for this name reuses this
            // board instead of asking the client for it again.
            cachedBoard = "com.leaderboard.name";

            leaderBoard = SteamClient.GetLeaderboard(cachedBoard, Client.LeaderboardSortMethod.Ascending, Client.LeaderboardDisplayType.TimeMilliSeconds);
        }

        void ISocialPlatform.LoadScores(string leaderboardID, System.Action<IScore[]> callback)
        {
            // Logs the entries, then turns each into a Score carrying the board ID, the raw score
            // as both value and formatted text, the entry's SteamId, its global rank and the
            // current local time as its date.
            Leaderboard.FetchScoresCallback call = (_success, _result) => {
                FetchedScoresCallback(_success, _result);
                if (callback != null) callback(_result.Select(r => (IScore)new Score(leaderboardID, r.Score, r.SteamId.ToString(), System.DateTime.Now, r.Score.ToString(), r.GlobalRank)).ToArray());
            };

            System.Action<Leaderboard> act = board => {
                // Requests global entries in the range 0 to 100; with no board there are none.
                if (board != null) board.FetchScores(Leaderboard.RequestType.Global, 0, 100, call);
                else if (callback != null) callback(new IScore[0]);
            };

            // The fetch only runs once SetLeaderBoard has resolved the board, so callback arrives
            // at least one frame after this call.
            settingLeaderBoardRoutine = StartCoroutine(SetLeaderBoard(leaderboardID, act));
        }

        void ISocialPlatform.ReportProgress(string achievementID, double progress, System.Action<bool> callback)
        {
            // The achievement is triggered by its ID alone.
            if (SteamClient != null) SteamClient.Achievements.Trigger(achievementID);
        }

        void ISocialPlatform.ReportScore(long score, string board, System.Action<bool> callback)
        {
            // Only the success flag is forwarded to the caller; the add-score result itself is not
            // passed on.
            Leaderboard.AddScoreCallback scoreSubmittedCallback = (bool success, Leaderboard.AddScoreResult result) => { if (callback != null) callback(success); };

            System.Action<Leaderboard> act = board =>
            {
                // With no client or a board in error, the caller gets false and nothing is
                // submitted.
                if (board != null) board.AddScore(true, (int)score, null, scoreSubmittedCallback);
                else if (callback != null) callback(false);
            };

            settingLeaderBoardRoutine = StartCoroutine(SetLeaderBoard(board, act));
        }

        private void Update()
        {
            // After a failed init the client is null and no update is made.
            if (SteamClient != null)
            {
                SteamClient.Update();
            }
        }

        /// <summary>
        /// Replaces leaderBoard only when the name differs from cachedBoard. Then it waits until
        /// the board is valid or in error, and runs callback one frame later with this request's
        /// board, or with null when there is no client or the board is in error.
        /// </summary>
        IEnumerator SetLeaderBoard(string leaderboardID, System.Action<Leaderboard> callback = null)
        {
            // Example: right after OnEnable, a request for the default name matches cachedBoard
            // and keeps the existing board; a request for a second name gets a new board, which
            // then becomes the cached one.
            if (SteamClient != null && leaderboardID != cachedBoard)
            {
                leaderBoard = SteamClient.GetLeaderboard(leaderboardID, Client.LeaderboardSortMethod.Ascending, Client.LeaderboardDisplayType.TimeMilliSeconds);

                cachedBoard = leaderboardID;    
            }

            // Kept for this request, so a later request for another board cannot swap it.
            var board = SteamClient != null ? leaderBoard : null;

            // Polls once per frame with no timeout, so the coroutine keeps waiting until the board
            // reports either valid or error.
            while (board != null && !board.IsValid && !board.IsError)
            {
                yield return null;
            }

            // Added in one extra frame delay because things seem to fail if called immediately
            yield return null;

            if (callback != null)
            {
                // A board in error is passed on as null, so the actions handle it the same way as
                // a missing client.
                callback(board != null && board.IsError ? null : board);
            }

            settingLeaderBoardRoutine = null;
        }

        /// <summary>
        /// Logs one line per entry as rank, name and score, for example a rank of 3 and a score of
        /// 12345 give "3. name (12345)".
        /// </summary>
        void FetchedScoresCallback(bool success, Leaderboard.Entry[] results)
        {
            Debug.Log("Scores fetched:");

            foreach (var result in results)
            {
                Debug.Log(string.Format("{0}. {1} ({2})", result.GlobalRank, result.Name, result.Score));
            }
        }

        private void OnGUI()
        {
            // The area is inset 16 pixels on each side, so its width and height are each 32 less
            // than the screen's.
            GUILayout.BeginArea(new Rect(16, 16, Screen.width - 32, Screen.height - 32));
            if (SteamClient != null)
            {
                GUILayout.Label("SteamId: " + SteamClient.SteamId);
                GUILayout.Label("Username: " + SteamClient.Username);

                GUILayout.Label("Friend Count: " + SteamClient.Friends.AllFriends.Count());
                // Counts the same friend list again, keeping only those whose IsOnline is true.
                GUILayout.Label("Online Friend Count: " + SteamClient.Friends.AllFriends.Count(x => x.IsOnline));

                if (SteamClient.Inventory.Definitions != null)
                    GUILayout.Label("Item Definitions: " + SteamClient.Inventory.Definitions.Length);

                if (SteamClient.Inventory.Items != null)
                    GUILayout.Label("Item Count: " + SteamClient.Inventory.Items.Length);

                if (serverRequest != null)
                {
                    GUILayout.Label("Server List: " + (serverRequest.Finished ? "Finished" : "Querying"));
                    GUILayout.Label("Servers Responded: " + serverRequest.Responded.Count);
                    GUILayout.Label("Servers Unresponsive: " + serverRequest.Unresponsive.Count);

                    if (serverRequest.Responded.Count > 0)
                        GUILayout.Label("Last Server: " + serverRequest.Responded.Last().Name);
                }

                // Drawing stats board
                if (leaderBoard != null)
                {
                    GUILayout.Label("leaderBoard.IsValid: " + leaderBoard.IsValid);
                    GUILayout.Label("leaderBoard.IsError: " + leaderBoard.IsError);
                }
            }
            else
            {
                GUILayout.Label("SteamClient Failed. Make sure appropriate files are in root, and steam is running and signed in.");
            }
            GUILayout.EndArea();
        }

        #region UNecesary ISocialMethods that were implemented for the interface
        /// <summary>
        /// These members do nothing and never invoke their callbacks; the two creators return null,
        /// and GetLoading always reports false.
        /// </summary>
        void ISocialPlatform.LoadUsers(string[] userIDs, System.Action<IUserProfile[]> callback)
        {

        }

        void ISocialPlatform.Authenticate(ILocalUser user, System.Action<bool, string> callback)
        {

        }
        void ISocialPlatform.Authenticate(ILocalUser user, System.Action<bool> callback)
        {

        }

        IAchievement ISocialPlatform.CreateAchievement()
        {
            return null;
        }

        ILeaderboard ISocialPlatform.CreateLeaderboard()
        {
            return null;
        }

        bool ISocialPlatform.GetLoading(ILeaderboard board)
        {
            return false;
        }

        void ISocialPlatform.LoadAchievementDescriptions(System.Action<IAchievementDescription[]> callback)
        {

        }

        void ISocialPlatform.LoadAchievements(System.Action<IAchievement[]> callback)
        {

        }

        void ISocialPlatform.LoadFriends(ILocalUser user, System.Action<bool> callback)
        {

        }

        void ISocialPlatform.LoadScores(ILeaderboard board, System.Action<bool> callback)
        {

        }

        void ISocialPlatform.ShowAchievementsUI()
        {

        }

        void ISocialPlatform.ShowLeaderboardUI()
        {

        }
        #endregion
    }
}
