// Stand-in for Google Play Games (namespaces GooglePlayGames and GooglePlayGames.BasicApi), which
// can't be had here: no server is reached. Sign-in succeeds at once, and leaderboard scores are
// kept in memory under their ids.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance { get; internal set; }
		SortedDictionary<string, List<long>> leaderboards = new SortedDictionary<string, List<long>>();
		bool signedIn;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
			if (Instance == null) {
				Instance = new PlayGamesPlatform();
			}
		}

		/// <summary>Makes this Social's active platform.</summary>
		public static void Activate() {
			Social.Active = Instance;
		}

		public ILocalUser localUser {
			get { return this; }
		}

		public bool authenticated {
			get { return signedIn; }
		}

		public void Authenticate(Action<bool> callback) {
			signedIn = true;
			callback(true);
		}

		public void SignOut() {
			signedIn = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (signedIn) {
				if (!leaderboards.ContainsKey(board)) {
					leaderboards[board] = new List<long>();
				}
				leaderboards[board].Add(score);
			}
			callback(signedIn);
		}

		public void ShowLeaderboardUI() {
			foreach (KeyValuePair<string, List<long>> board in leaderboards) {
				Console.WriteLine("leaderboard " + board.Key + ": " + string.Join(", ", board.Value));
			}
		}
	}
}
