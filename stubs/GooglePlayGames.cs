// Stand-in for Google Play Games: no sign-in service. Activate makes it Social.Active, and it signs
// in and keeps scores as the engine's local platform does.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames () => this;
			public PlayGamesClientConfiguration Build () => new PlayGamesClientConfiguration ();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance = new PlayGamesPlatform ();
		string defaultLeaderboard;

		public static void InitializeInstance (BasicApi.PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform ();

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = instance;
			return instance;
		}

		public void SetDefaultLeaderboardForUI (string id) => defaultLeaderboard = id;
		public override void ShowLeaderboardUI () => Debug.Log ("Leaderboard screen: " + defaultLeaderboard);
	}
}
