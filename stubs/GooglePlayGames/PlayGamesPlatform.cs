// Stand-in for the Google Play Games plugin: sign-in answers at once, with success and the id in
// playerId (empty: failure); scores go nowhere and a leaderboard closes at once.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static string playerId = "local-player";

		public static void Activate()
		{
		}

		public static void Authenticate(Action<bool, string> _callback)
		{
			_callback(!string.IsNullOrEmpty(playerId), playerId);
		}

		public static void ReportScore(long _score, string _board)
		{
		}

		public static void ShowLeaderboardUI(string _board, Action _onClosed)
		{
			_onClosed();
		}
	}
}
