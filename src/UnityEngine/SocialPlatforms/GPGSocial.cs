using System;

namespace UnityEngine.SocialPlatforms {
	/// <summary>
	/// The social platform of Google Play Games: it is its own local user, and hands each call on to
	/// Play Games services.
	/// </summary>
	public class GPGSocial : ISocialPlatform, ILocalUser
	{
		private PlayGamesServices services = new PlayGamesServices();

		public ILocalUser localUser
		{
			get { return this; }
		}

		public void Authenticate(Action<bool> callback)
		{
			callback(services.SignIn());
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			callback(services.SubmitScore(board, score));
		}

		public void ShowLeaderboardUI()
		{
			services.ShowLeaderboards();
		}
	}

	/// <summary>
	/// Values are set explicitly, so reordering members leaves each number unchanged.
	/// </summary>
	internal enum GPGACState : int {
		State_Unlocked = 0,
		State_Revealed = 1,
		State_Hidden = 2,
	}
	internal enum GPGACType : int {
		Type_Standard = 0,
		Type_Incremental = 1,
	}
}
