/*
 * Declares the back-end request contract: the event kinds a request can end in, the handler
 * delegate for web request events, and the interface the game calls. The Azure_Get methods return
 * the player id and data directly, with a flag saying whether they may go to the network. The
 * Azure_Request and Azure_Update methods start requests, and IsRequestOngoing reports their state
 * by event type. Clients attach and detach an EventHandler<BackEndEvent> through the callback
 * methods, and headers and URIs are set through the misc methods.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Android.Content;
using Android.Media;
using Android.Provider;
using Android.Views;

using Java.Util.Concurrent;

using Microsoft.Xna.Framework;

namespace Renlevan
{
    #region ENUM BackEndEventType

    /// <summary>
    /// Each request kind has an Ok member followed by a Fail member. Values are implicit and start
    /// at 0, so every Ok is even and its Fail is the next odd number, and inserting a member
    /// renumbers every member after it.
    /// </summary>
    public enum BackEndEventType
    {
        // Request PlayerId
        Azure_RequestPlayerIdOk,
        Azure_RequestPlayerIdFail,

        // Update PlayerData
        Azure_UpdatePlayerDataOk,
        Azure_UpdatePlayerDataFail,

        // Update GameStats
        Azure_UpdateGameStatsOk,
        Azure_UpdateGameStatsFail,

        // Request PlayerData
        Azure_RequestPlayerDataOk,
        Azure_RequestPlayerDataFail,

        // Request SocialLeaderboard
        Azure_RequestSocialLeaderboardDataOk,
        Azure_RequestSocialLeaderboardDataFail,

        // Request Global Leaderboard
        Azure_RequestGlobalLeaderboardDataOk,
        Azure_RequestGlobalLeaderboardDataFail,
    }

    #endregion ENUM BackEndEventType

    #region DELEGATE BackEndWebRequestHandler

    public delegate void BackEndWebRequestHandler(object sender, WebEventArgs e);

    #endregion DELEGATE BackEndWebRequestHandler

    #region INTERFACE IBackEndManager

    /// <summary>
    /// Internal, so only code in this assembly can implement or call it.
    /// </summary>
    internal interface IBackEndManager
    {
        // Calls for single player requests
        String Azure_GetPlayerId(bool allowNetworkRequest);
        PlayerData Azure_GetPlayerData(bool allowNetworkRequest, bool fetchFacebookAccessToken);

        // Asyncron network requests
        void Azure_RequestPlayerId();

        void Azure_RequestPlayerData(string azurePlayerId);

        /// <summary>
        /// One id list per social platform is passed alongside the player's high score.
        /// </summary>
        void Azure_RequestSocialLeaderboardData(string azurePlayerId,
                                         int highScore,
                                         List<String> facebookIds,
                                         List<String> weiboIds,
                                         List<String> googleIds,
                                         List<String> xboxIds,
                                         List<String> gameCenterIds);

        void Azure_RequestGlobalLeaderboardData(string azurePlayerId, int highScore);

        void Azure_UpdatePlayerData(string azurePlayerId,
                                    string playerName,
                                    string facebookId,
                                    string googlePlayId,
                                    string gamecenterId,
                                    string photoUrl);

        /// <summary>
        /// Sends the latest score and rewind count together with the best score, play counts and
        /// per-platform id lists in one call.
        /// </summary>
        void Azure_UpdateGameStats(string azurePlayerId,
                                   int score,
                                   int rewindCount,
                                   int highScore,
                                   int highScoreRewindCount,
                                   int playCount,
                                   int playDays,
                                   List<string> facebookIds,
                                   List<string> googlePlayIds,
                                   List<string> gamecenterIds);

        // Requests could take a while to complete, this call is used to check if results are ready
        bool IsRequestOngoing(BackEndEventType eventType);
        
        // Misc
        void AddWebRequestHeader(string headerId, string value);
        void SetTableURI(string uri);
        void SetApiURI(string uri);
        void SetClientCallback(EventHandler<BackEndEvent> clientCallback);
        void RemoveClientCallback(EventHandler<BackEndEvent> clientCallback);
    }

    #endregion INTERFACE IBackEndManager
}
