// Stand-in for the Google Play Games plug-in, not the plug-in itself: the sign-in always succeeds,
// and the leaderboards' best scores and the unlocked achievements are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public bool signedIn;
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public HashSet<string> achievements = new HashSet<string>();

		public static void Activate () { Social.Active = new PlayGamesPlatform(); }

		public ILocalUser localUser { get { return this; } }

		public void Authenticate (Action<bool> callback) {
			signedIn = true;
			callback(true);
		}

		// Answers false while nobody is signed in.
		public void ReportScore (long score, string board, Action<bool> callback) {
			if (signedIn && score > scores.GetValueOrDefault(board, -1)) scores[board] = score;
			callback(signedIn);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			if (signedIn && progress >= 100) achievements.Add(achievementID);
			Host.Print("Play Games", "achievement " + achievementID + (signedIn ? " unlocked" : ": not signed in"));
			callback(signedIn);
		}

		public void ShowLeaderboardUI (string board) {
			Host.Print("Play Games", "leaderboard " + board + ": best " + scores.GetValueOrDefault(board));
		}
	}
}
