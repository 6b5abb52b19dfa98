/*
 * Declares the leaderboard event kinds, the local, global and social categories, and the manager
 * contract. New scores go in through NewScore, and sync and leaderboard fetches start through the
 * Request methods. IsRequestOngoing and an EventHandler<LeaderboardEvent> callback report on those
 * requests.
 */
using System;
using System.Xml.Serialization;

using Android.Content;
using Android.Telephony;

namespace Renlevan
{
	#region ENUM LeaderboardEventType
	
	/// <summary>
	/// Network outcomes come as Ok/Fail pairs, while BackEndFail stands alone.
	/// </summary>
	public enum LeaderboardEventType
	{
		BackEndFail,
		
		NewScoreAddedOk,
		NewScoreAddedFail,
		
		SyncOk,
		SyncFail,
		
		GlobalLeaderboardRequestOk,
		GlobalLeaderboardRequestFail,
		
		SocialLeaderboardRequestOk,
		SocialLeaderboardRequestFail,
	}
	
	#endregion ENUM LeaderboardEventType
	
	#region ENUM LeaderboardCategory
	
	/// <summary>
	/// Values start at 1, so default(LeaderboardCategory), which is 0, matches no member.
	/// </summary>
	public enum LeaderboardCategory
	{
		[XmlEnum("Local")]Local = 1,
		[XmlEnum("Global")]Global = 2,
		[XmlEnum("Social")]Social = 3,
	}
	
	#endregion ENUM LeaderboardCategory
	
	#region INTERFACE ILeaderboardManager
	
	internal interface ILeaderboardManager
	{
		Leaderboard GetLeaderboard(LeaderboardCategory category);
		void ResetLeaderboard(LeaderboardCategory category);
		
		int NewScore(int score, int rewindCount, int playCount, int playDays, bool allowNetworkRequest);
		int GetHighScore();
		
		bool IsRequestOngoing(LeaderboardEventType eventType);
		
		void RequestSync();
		void RequestGlobalLeaderboard();
		void RequestSocialLeaderboard();
		
		void SetClientCallback(EventHandler<LeaderboardEvent> clientCallback);
		void RemoveClientCallback(EventHandler<LeaderboardEvent> clientCallback);
	}
	
	#endregion INTERFACE
}
