// Stand-in for the Play Games sign-in and leaderboard plugin (GooglePlayGames), written from what
// PlayMy calls. No service is reached: signing in always succeeds, each board keeps its best score here,
// and showing a board prints it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    // PlayMy names this namespace and uses nothing in it; a type makes the namespace exist.
    internal static class Namespace { }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> boards = new Dictionary<string, long>();
        bool signedIn;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;

        public bool IsAuthenticated() => signedIn;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("[play games] signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            boards[board] = Math.Max(score, boards.GetValueOrDefault(board));
            Console.WriteLine("[play games] " + board + ": reported " + score);
            callback(true);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("[play games] board " + board + ", best score " + boards.GetValueOrDefault(board));
    }
}
