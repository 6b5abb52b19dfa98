using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using PlatformSupport;

namespace Renlevan
{
    #region CLASS BackEndManager

    /// <summary>
    /// Client of the game's server. Players are rows of the table "player" under the table URI; game
    /// stats and the leaderboards are the APIs "gamestats", "globalleaderboard" and
    /// "socialleaderboard" under the API URI. Requests send and receive JSON with the headers added
    /// through AddWebRequestHeader, run in the background, and end in their Ok or Fail event, which
    /// every registered callback gets on the thread that made the request (the game thread).
    /// </summary>
    public class BackEndManager : IBackEndManager
    {
        private static readonly HttpClient _httpClient = new HttpClient();
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };

        private string _tableUri;
        private string _apiUri;
        private Dictionary<string, string> _webRequestHeaders = new Dictionary<string, string>();
        private EventHandler<BackEndEvent> _clientCallback;
        /// <summary>
        /// The Ok member of each request in flight, once per request.
        /// </summary>
        private List<BackEndEventType> _ongoingRequestList = new List<BackEndEventType>();
        private PlayerData _playerData;

        public BackEndManager()
        {
        }

        #region Misc

        public void AddWebRequestHeader(string headerId, string value)
        {
            _webRequestHeaders[headerId] = value;
        }

        public void SetTableURI(string uri)
        {
            _tableUri = uri;
        }

        public void SetApiURI(string uri)
        {
            _apiUri = uri;
        }

        public void SetClientCallback(EventHandler<BackEndEvent> clientCallback)
        {
            _clientCallback += clientCallback;
        }

        public void RemoveClientCallback(EventHandler<BackEndEvent> clientCallback)
        {
            _clientCallback -= clientCallback;
        }

        public bool IsRequestOngoing(BackEndEventType eventType)
        {
            lock (_ongoingRequestList)
            {
                return _ongoingRequestList.Contains(eventType);
            }
        }

        #endregion Misc

        #region Cached data

        /// <summary>
        /// The id is kept in the setting "playerid", the one GameState reads.
        /// </summary>
        public String Azure_GetPlayerId(bool allowNetworkRequest)
        {
            string playerId = Settings.ReadSetting<string>("playerid", null);
            if (playerId == null && allowNetworkRequest && !IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk))
            {
                Azure_RequestPlayerId();
            }
            return playerId;
        }

        /// <summary>
        /// Null while the data is not held; then, when allowed, it is requested. Data held without a
        /// Facebook token counts as not held when the token is wanted.
        /// </summary>
        public PlayerData Azure_GetPlayerData(bool allowNetworkRequest, bool fetchFacebookAccessToken)
        {
            if (_playerData != null && !(fetchFacebookAccessToken && _playerData.facebookAccessToken == null))
            {
                return _playerData;
            }
            if (allowNetworkRequest && !IsRequestOngoing(BackEndEventType.Azure_RequestPlayerDataOk))
            {
                string playerId = Azure_GetPlayerId(false);
                if (playerId != null)
                {
                    Azure_RequestPlayerData(playerId);
                }
            }
            return null;
        }

        #endregion Cached data

        #region Requests

        public void Azure_RequestPlayerId()
        {
            SendWebRequest(BackEndEventType.Azure_RequestPlayerIdOk, HttpMethod.Post, _tableUri + "/player", new { });
        }

        public void Azure_RequestPlayerData(string azurePlayerId)
        {
            SendWebRequest(BackEndEventType.Azure_RequestPlayerDataOk, HttpMethod.Get, _tableUri + "/player/" + Uri.EscapeDataString(azurePlayerId), null);
        }

        /// <summary>
        /// Null values are left out of the request, so the server keeps what it holds for them.
        /// </summary>
        public void Azure_UpdatePlayerData(string azurePlayerId, string playerName, string facebookId, string googlePlayId, string gamecenterId, string photoUrl)
        {
            SendWebRequest(BackEndEventType.Azure_UpdatePlayerDataOk, HttpMethod.Patch, _tableUri + "/player/" + Uri.EscapeDataString(azurePlayerId),
                new PlayerData() { playerName = playerName, facebookId = facebookId, googleId = googlePlayId, gamecenterId = gamecenterId, photoUrl = photoUrl });
        }

        public void Azure_UpdateGameStats(string azurePlayerId, int score, int rewindCount, int highScore, int highScoreRewindCount, int playCount, int playDays,
                                          List<string> facebookIds, List<string> googlePlayIds, List<string> gamecenterIds)
        {
            SendWebRequest(BackEndEventType.Azure_UpdateGameStatsOk, HttpMethod.Post, _apiUri + "/gamestats",
                new { playerId = azurePlayerId, score, rewindCount, highScore, highScoreRewindCount, playCount, playDays, facebookIds, googlePlayIds, gamecenterIds });
        }

        public void Azure_RequestGlobalLeaderboardData(string azurePlayerId, int highScore)
        {
            SendWebRequest(BackEndEventType.Azure_RequestGlobalLeaderboardDataOk, HttpMethod.Post, _apiUri + "/globalleaderboard",
                new { playerId = azurePlayerId, highScore });
        }

        public void Azure_RequestSocialLeaderboardData(string azurePlayerId, int highScore, List<String> facebookIds, List<String> weiboIds,
                                                       List<String> googleIds, List<String> xboxIds, List<String> gameCenterIds)
        {
            SendWebRequest(BackEndEventType.Azure_RequestSocialLeaderboardDataOk, HttpMethod.Post, _apiUri + "/socialleaderboard",
                new { playerId = azurePlayerId, highScore, facebookIds, weiboIds, googleIds, xboxIds, gamecenterIds = gameCenterIds });
        }

        /// <summary>
        /// Sends the request on a pool thread; WebRequestCompleted gets the outcome on the calling
        /// thread's synchronization context (or on the pool thread when there is none).
        /// </summary>
        private void SendWebRequest(BackEndEventType eventType, HttpMethod method, string uri, object body)
        {
            lock (_ongoingRequestList)
            {
                _ongoingRequestList.Add(eventType);
            }

            string json = body == null ? null : JsonConvert.SerializeObject(body, _jsonSettings);
            SendHttpRequest(() =>
            {
                HttpRequestMessage request = new HttpRequestMessage(method, uri);
                foreach (KeyValuePair<string, string> header in _webRequestHeaders)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                request.Headers.TryAddWithoutValidation("Accept", "application/json");
                if (json != null)
                {
                    request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                }
                return request;
            }, (text, error) => WebRequestCompleted(this, new WebEventArgs(eventType) { Text = text, Error = error }));
        }

        /// <summary>
        /// Builds and sends a request on a pool thread; done gets the reply's text, and the error text
        /// when there was no successful reply, on the calling thread's synchronization context (or on
        /// the pool thread when there is none). SocialManager sends its Graph API requests through it.
        /// </summary>
        internal static void SendHttpRequest(Func<HttpRequestMessage> createRequest, Action<string, string> done)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Task.Run(async () =>
            {
                string text = null;
                string error = null;
                try
                {
                    using (HttpResponseMessage response = await _httpClient.SendAsync(createRequest()))
                    {
                        text = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            error = (int)response.StatusCode + " " + response.ReasonPhrase + ": " + text;
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }

                if (context != null)
                {
                    context.Post(state => done(text, error), null);
                }
                else
                {
                    done(text, error);
                }
            });
        }

        /// <summary>
        /// Reads the reply of a request and sends its Ok event with the data, or its Fail event (the
        /// member after Ok) with the error text.
        /// </summary>
        private void WebRequestCompleted(object sender, WebEventArgs e)
        {
            lock (_ongoingRequestList)
            {
                _ongoingRequestList.Remove(e.EventType);
            }

            object data = null;
            string error = e.Error;
            if (error == null)
            {
                try
                {
                    switch (e.EventType)
                    {
                        case BackEndEventType.Azure_RequestPlayerIdOk:
                            string playerId = JsonConvert.DeserializeObject<PlayerData>(e.Text).id;
                            if (playerId != null)
                            {
                                Settings.WriteSetting<string>("playerid", playerId);
                                _playerData = null;
                            }
                            data = playerId;
                            break;
                        case BackEndEventType.Azure_RequestPlayerDataOk:
                        case BackEndEventType.Azure_UpdatePlayerDataOk:
                            _playerData = JsonConvert.DeserializeObject<PlayerData>(e.Text);
                            data = _playerData;
                            break;
                        case BackEndEventType.Azure_UpdateGameStatsOk:
                            data = JsonConvert.DeserializeObject<ScorePositionData>(e.Text);
                            break;
                        case BackEndEventType.Azure_RequestGlobalLeaderboardDataOk:
                        case BackEndEventType.Azure_RequestSocialLeaderboardDataOk:
                            data = JsonConvert.DeserializeObject<LeaderboardItemData[]>(e.Text);
                            break;
                    }
                }
                catch (JsonException ex)
                {
                    error = ex.Message;
                }
                if (data == null && error == null)
                {
                    error = "empty reply: " + e.Text;
                }
            }

            if (error == null)
            {
                SendClientCallback(e.EventType, data);
            }
            else
            {
                SendClientCallback(e.EventType + 1, error);
            }
        }

        #endregion Requests

        private void SendClientCallback(BackEndEventType eventType, object eventData)
        {
            EventHandler<BackEndEvent> clientCallback = _clientCallback;
            if (clientCallback != null)
            {
                clientCallback(this, new BackEndEvent() { EventType = eventType, EventData = eventData });
            }
        }
    }

    #endregion CLASS BackEndManager
}
