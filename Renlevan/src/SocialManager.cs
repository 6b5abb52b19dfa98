using System;
using System.Collections.Generic;
using System.Net.Http;

using Microsoft.Xna.Framework;

using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Games;
using Android.Gms.Plus;
using Android.Gms.Plus.Model.People;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using PlatformSupport;

namespace Renlevan
{
	#region CLASS SocialManager
	
	/// <summary>
	/// Facebook over the web (an OAuth login in the browser whose redirect page hands the token to the
	/// back end, then the Graph API), Google Play Games and Google+ through Play services' client, and
	/// Game Center, which does not exist on this platform. Requests end in SocialEvents sent to every
	/// registered callback on the game thread.
	/// </summary>
	public class SocialManager : ISocialManager
	{
		/// <summary>
		/// The activity result that answers a Google Play sign-in resolution (see
		/// RenlevanGameTemplate.OnActivityResult).
		/// </summary>
		private const int GooglePlayResolutionRequestCode = 1002;
		private const string FacebookLoginUri = "https://www.facebook.com/dialog/oauth";
		private const string FacebookGraphUri = "https://graph.facebook.com/";
		
		private IBackEndManager _backEndManager;
		private EventHandler<SocialEvent> _clientCallback;
		/// <summary>
		/// The Ok member of each request in flight.
		/// </summary>
		private List<SocialEventType> _ongoingRequestList = new List<SocialEventType>();
		private string _baseId;
		
		// Facebook. The token is not stored on the device; the setting "facebooklinked" remembers
		// that the account was linked, so the token can be fetched from the back end.
		private string _facebookAppId;
		private string _facebookRedirectUrlBase;
		private string _facebookToken;
		private FacebookUserData _facebookUserData;
		private List<string> _facebookFriendIdList;
		
		// Google Play. The setting "googleplayconnect" is false after the player disconnected, so
		// the automatic connection is skipped until the player connects again.
		private IGoogleApiClient _googleApiClient;
		private bool _googlePlayResolveFailure;
		private bool _googlePlayResolving;
		private GooglePlayUserData _googlePlayUserData;
		private List<string> _googlePlayFriendIdList;
		
		public SocialManager(Game game)
		{
			_backEndManager = (IBackEndManager)game.Services.GetService(typeof(IBackEndManager));
		}
		
		#region General
		
		/// <summary>
		/// Prefixes the achievement ids, as the store ids of the products are prefixed.
		/// </summary>
		public void SetBaseId(string baseId)
		{
			_baseId = baseId;
		}
		
		public bool IsAnyServiceAuthenticated()
		{
			return (Facebook_IsAuthenticated() == SocialEventType.Facebook_RequestAuthenticationOk) ||
				(GooglePlay_IsAuthenticated() == SocialEventType.GooglePlay_RequestAuthenticationOk) ||
				(GameCenter_IsAuthenticated() == SocialEventType.GameCenter_RequestAuthenticationOk);
		}
		
		public bool IsRequestOngoing(SocialEventType eventType)
		{
			return _ongoingRequestList.Contains(eventType);
		}
		
		public void SetClientCallback(EventHandler<SocialEvent> clientCallback)
		{
			_clientCallback += clientCallback;
		}
		
		public void RemoveClientCallback(EventHandler<SocialEvent> clientCallback)
		{
			_clientCallback -= clientCallback;
		}
		
		private void SendClientCallback(SocialEventType eventType, object eventData)
		{
			EventHandler<SocialEvent> clientCallback = _clientCallback;
			if (clientCallback != null)
			{
				clientCallback(this, new SocialEvent() { EventType = eventType, EventData = eventData });
			}
		}
		
		#endregion General
		
		#region Facebook
		
		public void Facebook_SetParams(string appId, string redirectUrlBase)
		{
			_facebookAppId = appId;
			_facebookRedirectUrlBase = redirectUrlBase;
		}
		
		/// <summary>
		/// Ok while a token is held, TokenFromBackend when the account is linked but the token must
		/// come from the back end, Fail when not linked.
		/// </summary>
		public SocialEventType Facebook_IsAuthenticated()
		{
			if (_facebookToken != null)
			{
				return SocialEventType.Facebook_RequestAuthenticationOk;
			}
			if (Settings.ReadSetting<bool>("facebooklinked", false))
			{
				return SocialEventType.Facebook_RequestAuthenticationTokenFromBackend;
			}
			return SocialEventType.Facebook_RequestAuthenticationFail;
		}
		
		public void Facebook_SetToken(string facebookAccessToken)
		{
			_facebookToken = facebookAccessToken;
		}
		
		public void Facebook_RemoveAuthentication()
		{
			_facebookToken = null;
			_facebookUserData = null;
			_facebookFriendIdList = null;
			Settings.RemoveSetting<bool>("facebooklinked");
		}
		
		/// <summary>
		/// Opens the Facebook login in the browser. Its redirect page stores the token in the back end
		/// for the player id passed as the state, so from then on the token comes from the back end.
		/// </summary>
		public void Facebook_RequestAuthentication(String playerId)
		{
			string url = FacebookLoginUri + "?client_id=" + Uri.EscapeDataString(_facebookAppId) +
				"&redirect_uri=" + Uri.EscapeDataString(_facebookRedirectUrlBase) +
				"&state=" + Uri.EscapeDataString(playerId) + "&scope=user_friends";
			if (Launcher.LaunchWebBrowser(url))
			{
				Settings.WriteSetting<bool>("facebooklinked", true);
				SendClientCallback(SocialEventType.Facebook_RequestAuthenticationTokenFromBackend, playerId);
			}
			else
			{
				SendClientCallback(SocialEventType.Facebook_RequestAuthenticationFail, "no browser opened the Facebook login");
			}
		}
		
		public FacebookUserData Facebook_GetUserDataWithToken(bool allowNetworkRequest)
		{
			if (_facebookUserData == null && allowNetworkRequest && _facebookToken != null && !IsRequestOngoing(SocialEventType.Facebook_RequestUserDataOk))
			{
				Facebook_RequestUserDataWithToken();
			}
			return _facebookUserData;
		}
		
		public List<String> Facebook_GetFriendIdListWithToken(bool allowNetworkRequest)
		{
			if (_facebookFriendIdList == null && allowNetworkRequest && _facebookToken != null && !IsRequestOngoing(SocialEventType.Facebook_RequestFriendListOk))
			{
				Facebook_RequestFriendIdList();
			}
			return _facebookFriendIdList;
		}
		
		public void Facebook_RequestUserDataWithToken()
		{
			Facebook_GraphRequest("me?fields=id,first_name,name", SocialEventType.Facebook_RequestUserDataOk, SocialEventType.Facebook_RequestUserDataFail, text =>
			{
				JObject me = JObject.Parse(text);
				_facebookUserData = new FacebookUserData() { Id = (string)me["id"], FirstName = (string)me["first_name"], FullName = (string)me["name"] };
				return _facebookUserData;
			});
		}
		
		public void Facebook_RequestFriendIdList()
		{
			Facebook_GraphRequest("me/friends?fields=id&limit=5000", SocialEventType.Facebook_RequestFriendListOk, SocialEventType.Facebook_RequestFriendListFail, text =>
			{
				List<string> friendIds = new List<string>();
				foreach (JToken friend in (JArray)JObject.Parse(text)["data"])
				{
					friendIds.Add((string)friend["id"]);
				}
				_facebookFriendIdList = friendIds;
				return _facebookFriendIdList;
			});
		}
		
		/// <summary>
		/// Answers with the URL of the user's picture.
		/// </summary>
		public void Facebook_RequestPhoto(String facebookUserId)
		{
			Facebook_GraphRequest(Uri.EscapeDataString(facebookUserId) + "/picture?type=square&redirect=false", SocialEventType.Facebook_RequestPhotoOk, SocialEventType.Facebook_RequestPhotoFail, text =>
			{
				return (string)JObject.Parse(text)["data"]["url"];
			});
		}
		
		/// <summary>
		/// Sends a Graph API request with the token through BackEndManager.SendHttpRequest; the reply
		/// is read on the calling thread's synchronization context (the game thread) and ends in
		/// okType with what read gives, or in failType with the error text.
		/// </summary>
		private void Facebook_GraphRequest(string path, SocialEventType okType, SocialEventType failType, Func<string, object> read)
		{
			if (_facebookToken == null)
			{
				SendClientCallback(failType, "no Facebook token");
				return;
			}
			_ongoingRequestList.Add(okType);
			
			string uri = FacebookGraphUri + path + "&access_token=" + Uri.EscapeDataString(_facebookToken);
			BackEndManager.SendHttpRequest(() => new HttpRequestMessage(HttpMethod.Get, uri), (text, error) =>
			{
				_ongoingRequestList.Remove(okType);
				object data = null;
				if (error == null)
				{
					try
					{
						data = read(text);
					}
					catch (Exception ex) when (ex is JsonException || ex is InvalidCastException || ex is NullReferenceException)
					{
						error = ex.Message;
					}
				}
				if (error == null)
				{
					SendClientCallback(okType, data);
				}
				else
				{
					SendClientCallback(failType, error);
				}
			});
		}
		
		#endregion Facebook
		
		#region Google Play
		
		/// <summary>
		/// Builds the Play services client for Games and Google+; it answers through the activity's
		/// connection callbacks, which hand them to GooglePlay_Connected and the others.
		/// </summary>
		public void GooglePlay_Setup()
		{
			Activity activity = (Activity)GlobalData.Context;
			_googleApiClient = new GoogleApiClientBuilder(activity)
				.AddConnectionCallbacks((IGoogleApiClientConnectionCallbacks)activity)
				.AddOnConnectionFailedListener((IGoogleApiClientOnConnectionFailedListener)activity)
				.AddApi(GamesClass.API).AddScope(GamesClass.ScopeGames)
				.AddApi(PlusClass.API).AddScope(PlusClass.ScopePlusLogin)
				.Build();
		}
		
		public bool GooglePlay_IsAvailable()
		{
			return _googleApiClient != null;
		}
		
		public SocialEventType GooglePlay_IsAuthenticated()
		{
			if (_googleApiClient != null && _googleApiClient.IsConnected)
			{
				return SocialEventType.GooglePlay_RequestAuthenticationOk;
			}
			if ((_googleApiClient != null && _googleApiClient.IsConnecting) || _googlePlayResolving)
			{
				return SocialEventType.GooglePlay_RequestAuthenticationOngoing;
			}
			return SocialEventType.GooglePlay_RequestAuthenticationFail;
		}
		
		public void GooglePlay_AutoConnect()
		{
			if (Settings.ReadSetting<bool>("googleplayconnect", true))
			{
				GooglePlay_Connect();
			}
		}
		
		public void GooglePlay_AutoDisconnect()
		{
			if (_googleApiClient != null)
			{
				_googleApiClient.Disconnect();
			}
		}
		
		/// <summary>
		/// The player asks to connect: a failure that the player can resolve (signing in) is resolved.
		/// </summary>
		public void GooglePlay_RequestConnection()
		{
			Settings.WriteSetting<bool>("googleplayconnect", true);
			_googlePlayResolveFailure = true;
			GooglePlay_Connect();
		}
		
		public void GooglePlay_RequestDisconnection()
		{
			Settings.WriteSetting<bool>("googleplayconnect", false);
			_googleApiClient.Disconnect();
			_googlePlayUserData = null;
			_googlePlayFriendIdList = null;
			SendClientCallback(SocialEventType.GooglePlay_RequestAuthenticationFail, null);
		}
		
		private void GooglePlay_Connect()
		{
			if (_googleApiClient != null && !_googleApiClient.IsConnected && !_googleApiClient.IsConnecting)
			{
				_googleApiClient.Connect();
			}
		}
		
		public GooglePlayUserData GooglePlay_GetUserData()
		{
			return _googlePlayUserData;
		}
		
		public List<String> GooglePlay_GetFriendIdList(bool allowNetworkRequest)
		{
			if (_googlePlayFriendIdList == null && allowNetworkRequest && GooglePlay_IsAuthenticated() == SocialEventType.GooglePlay_RequestAuthenticationOk &&
				!IsRequestOngoing(SocialEventType.GooglePlay_RequestFriendListOk))
			{
				_ongoingRequestList.Add(SocialEventType.GooglePlay_RequestFriendListOk);
				PlusClass.PeopleApi.LoadVisible(_googleApiClient, null).SetResultCallback(new SocialManager_GooglePlay_LoadFriends(this, _googleApiClient));
			}
			return _googlePlayFriendIdList;
		}
		
		/// <summary>
		/// SocialManager_GooglePlay_LoadFriends hands back the ids of all pages, or null with the
		/// failed page's status.
		/// </summary>
		public void GooglePlay_RequestFriendIdListResult(List<string> friendIds, int statusCode)
		{
			_ongoingRequestList.Remove(SocialEventType.GooglePlay_RequestFriendListOk);
			if (friendIds == null || statusCode != CommonStatusCodes.Success)
			{
				SendClientCallback(SocialEventType.GooglePlay_RequestFriendListFail, statusCode);
			}
			else
			{
				_googlePlayFriendIdList = friendIds;
				SendClientCallback(SocialEventType.GooglePlay_RequestFriendListOk, _googlePlayFriendIdList);
			}
		}
		
		public void GooglePlay_CompleteAchievement(string achievementId, bool showBanner)
		{
			if (GooglePlay_IsAuthenticated() == SocialEventType.GooglePlay_RequestAuthenticationOk)
			{
				GamesClass.Achievements.Unlock(_googleApiClient, _baseId + "." + achievementId);
			}
		}
		
		/// <summary>
		/// Unlocking a level completes that level's achievement (LevelUIScreen); this completes them
		/// for every level unlocked so far, for unlocks made while not connected.
		/// </summary>
		public void GooglePlay_ForceCompleteAchievements(ILevelManager levelManager, IGameState gameState)
		{
			int lastUnlockedLevel = Math.Min(gameState.GetLastUnlockedLevel(), levelManager.GetLastLevelId());
			for (int levelId = 1; levelId <= lastUnlockedLevel; levelId++)
			{
				GooglePlay_CompleteAchievement(levelManager.GetLevel(levelId).UniqueName, false);
			}
		}
		
		public void GooglePlay_HandleResult(int requestCode, Result resultCode, Intent data)
		{
			_googlePlayResolving = false;
			if (resultCode == Result.Ok)
			{
				GooglePlay_Connect();
			}
			else
			{
				SendClientCallback(SocialEventType.GooglePlay_RequestAuthenticationFail, resultCode);
			}
		}
		
		public void GooglePlay_Connected(Android.OS.Bundle connectionHint)
		{
			_googlePlayResolving = false;
			
			IPerson person = PlusClass.PeopleApi.GetCurrentPerson(_googleApiClient);
			_googlePlayUserData = new GooglePlayUserData();
			if (person != null)
			{
				_googlePlayUserData.Id = person.Id;
				_googlePlayUserData.DisplayName = person.DisplayName;
				_googlePlayUserData.FirstName = (person.Name != null && person.Name.GivenName != null) ? person.Name.GivenName : person.DisplayName;
			}
			
			// The Google id goes to the back end, where friends who list it find this player.
			string playerId = _backEndManager.Azure_GetPlayerId(false);
			PlayerData playerData = _backEndManager.Azure_GetPlayerData(false, false);
			if (playerId != null && _googlePlayUserData.Id != null && (playerData == null || playerData.googleId != _googlePlayUserData.Id))
			{
				_backEndManager.Azure_UpdatePlayerData(playerId, null, null, _googlePlayUserData.Id, null, null);
			}
			
			SendClientCallback(SocialEventType.GooglePlay_RequestAuthenticationOk, _googlePlayUserData);
		}
		
		/// <summary>
		/// The client reconnects by itself; until then it reports connecting.
		/// </summary>
		public void GooglePlay_ConnectionSuspended(int cause)
		{
			GooglePlay_Connect();
		}
		
		public void GooglePlay_ConnectionFailed(ConnectionResult result)
		{
			if (_googlePlayResolveFailure && result.HasResolution)
			{
				_googlePlayResolveFailure = false;
				_googlePlayResolving = true;
				result.StartResolutionForResult((Activity)GlobalData.Context, GooglePlayResolutionRequestCode);
			}
			else
			{
				_googlePlayResolveFailure = false;
				_googlePlayResolving = false;
				SendClientCallback(SocialEventType.GooglePlay_RequestAuthenticationFail, result.ErrorCode);
			}
		}
		
		#endregion Google Play
		
		#region Game Center
		
		/// <summary>
		/// Game Center exists only on iOS: never authenticated here, and it sends no events.
		/// </summary>
		public SocialEventType GameCenter_IsAuthenticated()
		{
			return SocialEventType.GameCenter_RequestAuthenticationFail;
		}
		
		public void GameCenter_SetAuthenticationHandler()
		{
		}
		
		public GameCenterUserData GameCenter_GetUserData()
		{
			return null;
		}
		
		public List<String> GameCenter_GetFriendIdList()
		{
			return null;
		}
		
		public void GameCenter_AchievementCompleted(string achievementId, bool showBanner)
		{
		}
		
		public void GameCenter_ForceCompleteAchievements(ILevelManager levelManager, IGameState gameState)
		{
		}
		
		#endregion Game Center
	}
	
	#endregion CLASS SocialManager
}
