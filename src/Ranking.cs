using GooglePlayGames;

// Sign-in and leaderboards. A sign-in hands the player id to the cloud save and sends the kept
// records; the one asked for by the cloud popup also answers the popup.
public static class Ranking
{
	const string pointsBoard = "score1";
	const string metrosBoard = "distance1";

	public static string id = string.Empty;
	public static bool ready = false;

	public static void AndroidStart()
	{
		SignIn(null);
	}

	public static void CloudLogin()
	{
		SignIn(CloudSequencePopup.GCLoginResult);
	}

	static void SignIn(System.Action<bool> _then)
	{
		if (ready)
		{
			if (_then != null) _then(true);
			return;
		}
		PlayGamesPlatform.Authenticate(delegate(bool _success, string _playerId)
		{
			if (_success)
			{
				id = _playerId;
				ready = true;
				PlayGamesPlatform.ReportScore(Stats.highscoreRK, pointsBoard);
				PlayGamesPlatform.ReportScore(Stats.distanceRK, metrosBoard);
				CloudSave.Connected();
			}
			if (_then != null) _then(_success);
		});
	}

	// The distance record is kept here (the points record is kept by LevelSystem) so that a sign-in
	// can send both.
	public static void EndGame(int _points, int _metros)
	{
		if (_metros > Stats.distanceRK)
		{
			Stats.distanceRK = _metros;
		}
		if (ready)
		{
			PlayGamesPlatform.ReportScore(_points, pointsBoard);
			PlayGamesPlatform.ReportScore(_metros, metrosBoard);
		}
	}

	public static void EnterRanking()
	{
		ShowBoard(null);
	}

	public static void AndroidRankingFromResult()
	{
		ShowBoard(pointsBoard);
	}

	static void ShowBoard(string _board)
	{
		SignIn(delegate(bool _success)
		{
			if (_success)
			{
				PlayGamesPlatform.ShowLeaderboardUI(_board, Dismiss);
			}
			else
			{
				Dismiss();
			}
		});
	}

	// The leaderboard was closed or left: the statistics screen stops showing it as loading.
	public static void Dismiss()
	{
		Statistics.isRLoading = false;
	}
}
