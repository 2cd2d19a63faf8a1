/*
 * Stand-in for the Google Play Games services (GooglePlayGames, GooglePlayGames.BasicApi), with the
 * members PlayService calls: sign-in succeeds, ReportScore keeps each board's best score and
 * ShowLeaderboardUI prints a board with that score.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesClientConfiguration _configuration;
        private readonly Dictionary<string, long> _best = new Dictionary<string, long>();
        private bool _authenticated;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { _configuration = configuration; }

        public static PlayGamesPlatform Activate()
        {
            if (_configuration == null) throw new InvalidOperationException("InitializeInstance first");
            Instance = new PlayGamesPlatform();
            return Instance;
        }

        /// <summary>
        /// Sign-in always succeeds at once in this stub, whereas the real service can fail or be
        /// cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
            callback(true);
        }

        public bool IsAuthenticated() { return _authenticated; }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_best.TryGetValue(board, out var best) || score > best) _best[board] = score;
            callback(true);
        }

        /// <summary>
        /// Prints the stored best score instead of opening the leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            _best.TryGetValue(board, out var best);
            Console.WriteLine("leaderboard " + board + ": best score " + best);
        }
    }
}
