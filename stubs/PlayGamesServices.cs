// A plain stand-in for Google Play Games services (sign-in and leaderboards), which can't be had here:
// a local player signs in at once, and each leaderboard keeps its best score in memory.
using System;
using System.Collections.Generic;

public class PlayGamesServices
{
	private bool signedIn;
	private Dictionary<string, long> leaderboards = new Dictionary<string, long>();

	public bool SignIn()
	{
		signedIn = true;
		return true;
	}

	public bool SubmitScore(string leaderboardId, long score)
	{
		if (!signedIn)
		{
			return false;
		}
		long best;
		if (!leaderboards.TryGetValue(leaderboardId, out best) || score > best)
		{
			leaderboards[leaderboardId] = score;
		}
		return true;
	}

	public void ShowLeaderboards()
	{
		if (!signedIn)
		{
			Console.WriteLine("Play Games: no player is signed in");
			return;
		}
		foreach (KeyValuePair<string, long> leaderboard in leaderboards)
		{
			Console.WriteLine("Play Games leaderboard " + leaderboard.Key + ": " + leaderboard.Value);
		}
	}
}
