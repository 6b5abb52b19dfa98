/*
 * Declares one contract over Facebook, Google Play and Game Center, with the methods grouped by
 * those prefixes. Status queries return a SocialEventType rather than a bool. User data and
 * friend-id getters return results directly, and some of them take a flag that allows a network
 * request. The Request methods start work that IsRequestOngoing tracks by event type, and clients
 * subscribe with an EventHandler<SocialEvent>.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using Android.Accounts;
using Android.App;
using Android.Content;
using Android.Gms.Games;

namespace Renlevan
{
	#region INTERFACE ISocialManager
	
	public interface ISocialManager
	{
		void SetBaseId(string baseId);
		
		bool IsAnyServiceAuthenticated();
		
		bool IsRequestOngoing(SocialEventType eventType);
		
		void SetClientCallback(EventHandler<SocialEvent> clientCallback);
		void RemoveClientCallback(EventHandler<SocialEvent> clientCallback);
		
		void Facebook_SetParams(string appId, string redirectUrlBase);
		SocialEventType Facebook_IsAuthenticated();
		void Facebook_SetToken(string facebookAccessToken);
		void Facebook_RemoveAuthentication();
		FacebookUserData Facebook_GetUserDataWithToken(bool allowNetworkRequest);
		List<String> Facebook_GetFriendIdListWithToken(bool allowNetworkRequest);
		
		void Facebook_RequestAuthentication(String playerId);
		void Facebook_RequestUserDataWithToken();
		void Facebook_RequestPhoto(String facebookUserId);
		void Facebook_RequestFriendIdList();
		
		void GooglePlay_Setup();
		bool GooglePlay_IsAvailable();
		SocialEventType GooglePlay_IsAuthenticated();
		void GooglePlay_AutoConnect();
		void GooglePlay_AutoDisconnect();
		void GooglePlay_RequestConnection();
		void GooglePlay_RequestDisconnection();
		GooglePlayUserData GooglePlay_GetUserData();
		List<String> GooglePlay_GetFriendIdList(bool allowNetworkRequest);
		void GooglePlay_CompleteAchievement(string achievementId, bool showBanner);
		/// <summary>
		/// Takes the level manager and game state, as the Game Center version below does.
		/// </summary>
		void GooglePlay_ForceCompleteAchievements(ILevelManager levelManager, IGameState gameState);
		/// <summary>
		/// Takes the arguments of an Android activity result: the request code, the Result code and
		/// the Intent.
		/// </summary>
		void GooglePlay_HandleResult(int requestCode, Result resultCode, Intent data);
		/// <summary>
		/// These three match the Google Play services connection callbacks: a connection-hint
		/// Bundle, an int suspension cause, and a ConnectionResult on failure.
		/// </summary>
		void GooglePlay_Connected(Android.OS.Bundle connectionHint);
		void GooglePlay_ConnectionSuspended(int cause);
		void GooglePlay_ConnectionFailed(Android.Gms.Common.ConnectionResult result);
		
		SocialEventType GameCenter_IsAuthenticated();
		void GameCenter_SetAuthenticationHandler();
		GameCenterUserData GameCenter_GetUserData();
		List<String> GameCenter_GetFriendIdList();
		void GameCenter_AchievementCompleted(string achievementId, bool showBanner);
		void GameCenter_ForceCompleteAchievements(ILevelManager levelManager, IGameState gameState);
	}
	
	#endregion INTERFACE ISocialManager
}
