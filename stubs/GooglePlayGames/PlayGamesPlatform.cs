// Stand-in for the Google Play Games plugin: sign-in answers at once, with success and the id in
// playerId (empty: failure); submitted scores and opened leaderboards are kept.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool activated;
		public static string playerId = "local-player";
		public static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
		public static readonly List<string> shownBoards = new List<string>();

		public static void Activate()
		{
			activated = true;
		}

		public static void Authenticate(Action<bool, string> _callback)
		{
			_callback(!string.IsNullOrEmpty(playerId), playerId);
		}

		public static void ReportScore(long _score, string _board)
		{
			scores.Add(new KeyValuePair<string, long>(_board, _score));
		}

		public static void ShowLeaderboardUI(string _board, Action _onClosed)
		{
			shownBoards.Add(_board);
			_onClosed();
		}
	}
}
