// Stand-in for the Google Play Games plugin and its sign-in and leaderboard service. PlayGamesPlatform takes
// its client from the game's PlayGamesClientFactory: AndroidClient stands in for the phone's service,
// DummyClient is the editor's.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform sInstance;
		BasicApi.IPlayGamesClient mClient;

		public static PlayGamesPlatform Instance
		{
			get { return sInstance; }
		}

		public static bool DebugLogEnabled
		{
			set { Logger.DebugLogEnabled = value; }
		}

		public static PlayGamesPlatform Activate()
		{
			if(sInstance == null) sInstance = new PlayGamesPlatform();
			Social.Active = sInstance;
			return sInstance;
		}

		public ILocalUser localUser
		{
			get { return this; }
		}

		public void Authenticate(Action<bool> callback)
		{
			if(mClient == null) mClient = PlayGamesClientFactory.GetPlatformPlayGamesClient();
			mClient.Authenticate(callback);
		}

		public bool IsAuthenticated()
		{
			return mClient != null && mClient.IsAuthenticated();
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if(!IsAuthenticated())
			{
				Logger.d("ReportScore: not signed in");
				callback(false);
				return;
			}
			mClient.SubmitScore(board, score, callback);
		}

		public void ShowLeaderboardUI(string board)
		{
			if(IsAuthenticated()) mClient.ShowLeaderboardUI(board);
			else Logger.d("ShowLeaderboardUI: not signed in");
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		bool IsAuthenticated();
		void SubmitScore(string board, long score, Action<bool> callback);
		void ShowLeaderboardUI(string board);
	}

	// The editor's client: there is no service to sign in to.
	public class DummyClient : IPlayGamesClient
	{
		public void Authenticate(Action<bool> callback)
		{
			Logger.d("Sign-in is not available in the editor");
			callback(false);
		}

		public bool IsAuthenticated()
		{
			return false;
		}

		public void SubmitScore(string board, long score, Action<bool> callback)
		{
			callback(false);
		}

		public void ShowLeaderboardUI(string board)
		{
		}
	}
}

namespace GooglePlayGames.Android
{
	// The phone's service: sign-in succeeds and each leaderboard keeps the best score reported to it.
	public class AndroidClient : BasicApi.IPlayGamesClient
	{
		bool mAuthenticated;
		Dictionary<string, long> mBest = new Dictionary<string, long>();

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in always succeeds here and calls back before returning, with no account or
			// network involved; the real plugin signs in through the device's Play Games service
			// and can fail.
			mAuthenticated = true;
			Logger.d("Signed in");
			callback(true);
		}

		public bool IsAuthenticated()
		{
			return mAuthenticated;
		}

		public void SubmitScore(string board, long score, Action<bool> callback)
		{
			long best;
			if(!mBest.TryGetValue(board, out best) || score > best) mBest[board] = score;
			Logger.d("Score " + score + " submitted to " + board);
			callback(true);
		}

		/// <summary>
		/// Prints the best score kept in memory, 0 for a board never reported to, where the real
		/// plugin opens the leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI(string board)
		{
			long best;
			mBest.TryGetValue(board, out best);
			Console.WriteLine("Leaderboard " + board + ": best " + best);
		}
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static bool DebugLogEnabled;

		public static void d(string msg)
		{
			if(DebugLogEnabled) UnityEngine.Debug.Log("[Play Games] " + msg);
		}
	}
}
