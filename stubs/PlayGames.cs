// Stand-in for Google Play Games: sign-in that always succeeds, and leaderboards kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}

	// Named by the plugin files in src/ and otherwise unused.
	public enum ResponseStatus { Success = 1 }
	public interface OnStateLoadedListener {}
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation {}
	public class TurnBasedMatch {}
}

namespace GooglePlayGames.BasicApi.Events {
	public interface IEvent {}
}

namespace GooglePlayGames.BasicApi.Nearby {
	public class EndpointDetails {}
}

namespace GooglePlayGames {
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform {
		static PlayGamesPlatform instance;

		LocalUser user = new LocalUser();
		Dictionary<string, long> best = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) {
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config) {
			if (instance == null) {
				instance = new PlayGamesPlatform();
			}
			Console.WriteLine("[playgames] initialized");
		}

		public static PlayGamesPlatform Activate() {
			UnityEngine.Social.Active = Instance;
			Console.WriteLine("[playgames] activated as Social.Active");
			return Instance;
		}

		public ILocalUser localUser {
			get { return user; }
		}

		/// <summary>
		/// Keeps only each board's highest score in memory and always reports success, where the
		/// plugin submits to the service and passes on its result.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback) {
			long old;
			if (!best.TryGetValue(board, out old) || score > old) {
				best[board] = score;
			}
			Console.WriteLine("[playgames] report score " + score + " to " + board + " (best " + best[board] + ")");
			if (callback != null) {
				callback(true);
			}
		}

		/// <summary>
		/// Prints every kept board whatever board is asked for, instead of opening a leaderboard
		/// view.
		/// </summary>
		public void ShowLeaderboardUI(string board) {
			string scores = "";
			foreach (KeyValuePair<string, long> kept in best) {
				scores += " " + kept.Key + "=" + kept.Value;
			}
			Console.WriteLine("[playgames] leaderboard " + board + ":" + (scores == "" ? " no scores" : scores));
		}

		public override string ToString() {
			return "PlayGamesPlatform";
		}

		class LocalUser : ILocalUser {
			public void Authenticate(Action<bool> callback) {
				Console.WriteLine("[playgames] authenticate: signed in as the device's player");
				if (callback != null) {
					callback(true);
				}
			}
		}
	}
}
