using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using PlatformSupport;


namespace Renlevan
{
    /**********************************************************************/
    /// <summary>
    /// LeaderboardManager
    /// Manager for the leaderboard.
    /// </summary>
    public class LeaderboardManager : ILeaderboardManager
    {
        /// <summary>
        /// Only the local table is saved to storage; the global and social tables live only in
        /// memory and are filled from back end responses.
        /// </summary>
        private IBackEndManager _backEndManager;
        private ISocialManager _socialManager;
        private EventHandler<LeaderboardEvent> _clientCallback;
        
        /// <summary>
        /// Holds the request kinds that are in progress, each at most once. The order checks in
        /// ResumeAnySequence decide which one runs next: sync, then new score, then global, then
        /// social.
        /// </summary>
        private List<LeaderboardEventType> _ongoingRequestList;
        private Leaderboard LocalLeaderboard;
        private Leaderboard GlobalLeaderboard;
        private Leaderboard SocialLeaderboard;

        // Data
        private string _facebookUserIdFromBackEnd;
        private string _nameFromBackEnd;
        private bool _facebookFriendListFailed;
        private bool _tokenRequested;
        private bool _googlePlayFriendListFailed;
        // Data supplied in NewScore and used in later call of NewScore
        private int _lastScore;
        private int _lastRewindCount;
        private int _playCount;
        private int _playDays;
        
        
        /******************************************************************/
        /// <summary>
        /// LeaderboardManager
        /// Constructor.
        /// </summary>
        public LeaderboardManager( )
        {
            // Both managers must already be registered as game services, because the casts and
            // SetClientCallback calls below assume they are not null.
            Game myGame = GlobalData.RenlevanGame;
            
            // Get the required managers
            _backEndManager = (IBackEndManager)myGame.Services.GetService( typeof( IBackEndManager ) );
            // The callbacks are registered before any request can start, so no back end or social
            // reply can be missed.
            _backEndManager.SetClientCallback( BackEndCallback );
            _socialManager = (ISocialManager)myGame.Services.GetService( typeof( ISocialManager ) );
            _socialManager.SetClientCallback( SocialManagerCallback );
            
            // Get the leaderboard from local storage
            LocalLeaderboard = Leaderboard.Deserialize( LeaderboardCategory.Local );
            // If the leaderboard A (when serialized as Ehdem) is different to B (when deserialized from ET), discard it!
            if( LocalLeaderboard.Ehdem != LocalLeaderboard.Getem( ) )
            {
                // The stored table is replaced by an empty local table whenever the saved Ehdem
                // value does not match a fresh Getem, so edited saved scores are dropped rather
                // than shown.
                LocalLeaderboard = new Leaderboard( LeaderboardCategory.Local );
            }
          
            // Create the leaderboards in memory but no to be serialized
            GlobalLeaderboard = new Leaderboard( LeaderboardCategory.Global );
            SocialLeaderboard = new Leaderboard( LeaderboardCategory.Social );

            // The list starts empty, so IsRequestOngoing is false for every kind until a Request
            // method or NewScore adds one.
            _ongoingRequestList = new List<LeaderboardEventType>( );
        }


        /******************************************************************/
        /// <summary>
        /// SetClientCallback
        /// Sets the callback method for the clients to get notifications.
        /// </summary>
        /// <param name="clientCallback">The client's ICallback method</param>
        public void SetClientCallback( EventHandler<LeaderboardEvent> clientCallback )
        {
            // This is a multicast add: registering the same handler twice makes it run twice per
            // event, and one RemoveClientCallback removes only one of the copies.
            _clientCallback += clientCallback;
        }

        /******************************************************************/
        /// <summary>
        /// RemoveClientCallback
        /// Removes the callback method for the client.
        /// </summary>
        /// <param name="clientCallback">The client's ICallback method</param>
        public void RemoveClientCallback( EventHandler<LeaderboardEvent> clientCallback )
        {
            _clientCallback -= clientCallback;
        }

        /******************************************************************/
        /// <summary>
        /// SendClientCallback
        /// Sends all the callbacks to the client.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        /// <param name="eventData">The event data.</param>
        private void SendClientCallback( LeaderboardEventType eventType, object eventData )
        {
            if( _clientCallback != null )
            {
                // Handlers run at once on whatever thread raised the event, which can be a back
                // end or social callback thread. Nothing is queued.
                _clientCallback( this, new LeaderboardEvent( ) { EventType = eventType, EventData = eventData } );
            }
        }

        /******************************************************************/
        /// <summary>
        /// NewScore
        /// Adds a new score to the leaderboard.
        /// </summary>
        /// <param name="score">The score to be added</param>
        /// <returns>The position that the achieved score represents in the leaderboard</returns>
        public int NewScore( int score, int rewindCount, int playCount, int playDays, bool allowNetworkRequest )
        {
            int leaderboardPosition;
            LeaderboardItem newItem;
            
            // These values are kept because the new score request runs later, after the sync
            // finishes, and Sequence_NewScore reads them then.
            _lastScore = score;
            _lastRewindCount = rewindCount;
            _playCount = playCount;
            _playDays = playDays;

            // Insert in the local leaderboard - This is the only one
            // that will be serialized to local storage
            newItem = new LeaderboardItem( 0, score, true, null, rewindCount );
            // The local table keeps at most 10 entries. The returned position is 1-based, so 1
            // means a new best score.
            leaderboardPosition = LocalLeaderboard.AddScore( newItem, 10 );
            // Ehdem has to be refreshed before saving. Otherwise the check in the constructor
            // would throw away the saved table on the next start.
            LocalLeaderboard.Ehdem = LocalLeaderboard.Getem( );
            Leaderboard.Serialize( LocalLeaderboard );
            
            // The local leaderboard has changed so all the others should be
            // refreshed next time they are requested
            if( leaderboardPosition == 1 )
            {
                // Only a new best score changes what the player sends to the global and social
                // rankings, so only then are the cached tables cleared.
                SocialLeaderboard.Reset( );
                GlobalLeaderboard.Reset( );
            }

            // Update the online databases with the new score
            if( allowNetworkRequest )
            {
                // The new score request is added before the sync starts. When the sync ends,
                // ResumeAnySequence then picks up the new score, because sync is checked first.
                _ongoingRequestList.Add( LeaderboardEventType.NewScoreAddedOk );
                // If a sync is already running, RequestSync does nothing, and the new score waits
                // in the list until that sync resumes the sequences.
                RequestSync( );
            }

            return leaderboardPosition;
        }

        /******************************************************************/
        /// <summary>
        /// GetLeaderboard
        /// Returns the leaderboard list corresponding to the category.
        /// </summary>
        /// <param name="category">The category asked for</param>
        /// <returns>The requested leaderboard</returns>
        public Leaderboard GetLeaderboard( LeaderboardCategory category )
        {
            // An unknown category returns null, and callers such as ResetLeaderboard would then
            // throw.
            Leaderboard leaderboard = null;

            switch( category )
            {
                case LeaderboardCategory.Local:
                    leaderboard = LocalLeaderboard;
                    break;
                case LeaderboardCategory.Global:
                    leaderboard = GlobalLeaderboard;
                    break;
                case LeaderboardCategory.Social:
                    leaderboard = SocialLeaderboard;
                    break;
                default:
                    break;
            }
            
            return leaderboard;
        }

        /******************************************************************/
        /// <summary>
        /// ResetLeaderboard
        /// Resets the leaderboard without saving it
        /// </summary>
        /// <param name="category">The category asked for</param>
        public void ResetLeaderboard( LeaderboardCategory category )
        {
            Leaderboard leaderboard = GetLeaderboard( category );
            leaderboard.Reset( );
        }

        /******************************************************************/
        /// <summary>
        /// IsRequestOngoing
        /// Indicates if an event has a request going on as part of ongoingRequestList
        /// </summary>
        /// <param name="eventType">The leaderboard event to ask for </param>
        /// <returns>If there's a request ongoing</returns>
        public bool IsRequestOngoing( LeaderboardEventType eventType )
        {
            return _ongoingRequestList.Contains( eventType );
        }

        /******************************************************************/
        /// <summary>
        /// RequestSync
        /// Requests a server sync to check for player data updates
        /// </summary>
        public void RequestSync( )
        {
            // A second request while a sync is running is ignored, so at most one sync runs at a
            // time.
            if( !IsRequestOngoing( LeaderboardEventType.SyncOk ) )
            {
                _ongoingRequestList.Add( LeaderboardEventType.SyncOk );

                Sequence_Sync( );
            }
        }

        /******************************************************************/
        /// <summary>
        /// RequestGlobalLeaderboard
        /// Requests the global leaderboard from the server.
        /// </summary>
        public void RequestGlobalLeaderboard( )
        {
            if( !IsRequestOngoing( LeaderboardEventType.GlobalLeaderboardRequestOk ) )
            {
                // The leaderboard request is only marked here. The actual fetch starts from
                // ResumeAnySequence once the sync before it has finished.
                _ongoingRequestList.Add( LeaderboardEventType.GlobalLeaderboardRequestOk );

                // Clear the leaderboard to get fresh new scores from the cloud
                // The local leadeboard will have been populated by the sync just previously to this call
                GlobalLeaderboard.Reset( );

                RequestSync( );
            }
        }

        /******************************************************************/
        /// <summary>
        /// RequestSocialLeaderboard
        /// Requests the social leaderboard from the server.
        /// </summary>
        public void RequestSocialLeaderboard( )
        {
            if( !IsRequestOngoing( LeaderboardEventType.SocialLeaderboardRequestOk ) )
            {
                // The failure flags are cleared so that a new social request tries the friend
                // lists again. Sequence_NewScore skips a network whose flag is set.
                _facebookFriendListFailed = false;
                _googlePlayFriendListFailed = false;
                _ongoingRequestList.Add( LeaderboardEventType.SocialLeaderboardRequestOk );

                // Clear the leaderboard to get fresh new scores from the cloud
                // The local leadeboard will have been populated by the sync just previously to this call
                SocialLeaderboard.Reset( );

                // As with the global table, the sync runs first, and this request is served when
                // the sync ends.
                RequestSync( );
            }
        }

        /******************************************************************/
        /// <summary>
        /// GetHighScore
        /// Gets the high score from a leaderboard
        /// </summary>
        /// <returns>The high score or 0 if the list is empty</returns>
        public int GetHighScore( )
        {
            return GetHighScore( LeaderboardCategory.Local );
        }

        /******************************************************************/
        /// <summary>
        /// GetHighScore
        /// Gets the high score from a specific leaderboard
        /// </summary>
        /// <param name="category">The category</param>
        /// <returns>The high score or 0 if the list is empty</returns>
        private int GetHighScore( LeaderboardCategory category )
        {
            int highScore = 0;
            Leaderboard leaderboardToSearch = GetLeaderboard( category );

            if( ( leaderboardToSearch.ScoreList != null ) &&
                ( leaderboardToSearch.ScoreList.Count > 0 ) )
            {
                // This relies on the table keeping its best score at index 0. With AddScore for
                // the local table, that is also position 1.
                highScore = leaderboardToSearch.ScoreList[0].Score;
            }

            return highScore;
        }

        /******************************************************************/
        /// <summary>
        /// GetHighScoreRewindCount
        /// Gets the high score rewind count from the local leaderboard
        /// </summary>
        /// <returns>The rewind count or 0 if the list is empty</returns>
        private int GetHighScoreRewindCount( )
        {
            int highScoreRewindCount = 0;
            Leaderboard leaderboardToSearch = GetLeaderboard( LeaderboardCategory.Local );

            if( ( leaderboardToSearch.ScoreList != null ) &&
                ( leaderboardToSearch.ScoreList.Count > 0 ) )
            {
                // This reads the same entry as GetHighScore, so the score and its rewind count
                // always come from the same record.
                highScoreRewindCount = leaderboardToSearch.ScoreList[0].RewindCount;
            }

            return highScoreRewindCount;
        }

        /******************************************************************/
        /// <summary>
        /// 1/7 Sequence_Sync
        /// </summary>
        private void Sequence_Sync( )
        {
            // Each sequence is re-entrant. It runs from the top every time it is resumed. A call
            // that returns null means its reply has not arrived yet, so isDone stops this pass.
            // The matching callback later calls ResumeAnySequence, which runs the sequence again.
            bool isDone = false;
            PlayerData playerData = null;
            string fbFirstName = null;
            string fbId = null;
            string googleUserId = null;
            string googleUserName = null;
            string gameCenterUserName = null;
            string gameCenterId = null;


            // Get the player data calling Azure
            string playerId = _backEndManager.Azure_GetPlayerId( true );
            // A null player id means the request is pending or has failed. Azure_RequestPlayerIdOk
            // resumes the sequence, and Azure_RequestPlayerIdFail fails every sequence.
            isDone = playerId == null;
            if( !isDone )
            {
                bool getFBToken = false;

                // This is for obtaining the FB token only the first time we start the game,
                // because otherwise it
                // would cause a circular dependency between LeaderboardManager GetData and
                // SocialManager / SetFacebookToken
                if( !_tokenRequested &&
                    _socialManager.Facebook_IsAuthenticated( ) == SocialEventType.Facebook_RequestAuthenticationTokenFromBackend )
                {
                    // _tokenRequested makes sure the back end is asked for the Facebook token at
                    // most once. It is cleared again only when the back end has no token.
                    getFBToken = true;
                    _tokenRequested = true;
                }

                // The flag set above is passed here, so the back end returns the stored Facebook
                // token together with the player data.
                playerData = _backEndManager.Azure_GetPlayerData( true, getFBToken );
                isDone = playerData == null;
            }

            // Get the user's name and ID from Facebook calling FB grapth API
            if( !isDone )
            {
                SocialEventType authToken = _socialManager.Facebook_IsAuthenticated( );
                if( authToken == SocialEventType.Facebook_RequestAuthenticationTokenFromBackend )
                {
                    // The back end's token is handed to the social manager before the check below,
                    // so the second Facebook_IsAuthenticated call sees it.
                    _socialManager.Facebook_SetToken( playerData.facebookAccessToken );
                    // This means to the Azure database that the user was playing without internet
                    if( playerData.facebookAccessToken == null )
                    {
                        // A null stored token means there is no usable Facebook login. The login
                        // is removed and this pass goes on without Facebook data.
                        _socialManager.Facebook_RemoveAuthentication( );
                        authToken = SocialEventType.Facebook_RequestAuthenticationFail;
                        _tokenRequested = false;
                    }
                    else
                    {
                        authToken = _socialManager.Facebook_IsAuthenticated( );
                    }
                }
                if( authToken == SocialEventType.Facebook_RequestAuthenticationOk )
                {
                    FacebookUserData fbUserData = _socialManager.Facebook_GetUserDataWithToken( true );
                    if( fbUserData != null )
                    {
                        fbId = fbUserData.Id;
                        fbFirstName = fbUserData.FirstName;
                    }
                    // A null result means the user data request is pending.
                    // Facebook_RequestUserDataOk and Facebook_RequestUserDataFail both resume the
                    // sequence.
                    isDone = fbUserData == null;
                }
            }


            // Check the Google Play authentication
            if( !isDone )
            {
               // The result is discarded, and googleUserName and googleUserId stay null, so the
               // Google branches below never change anything.
               _socialManager.GooglePlay_IsAuthenticated( );
            }


            if( !isDone )
            {
                if( _socialManager.GameCenter_IsAuthenticated( ) == SocialEventType.GameCenter_RequestAuthenticationOk )
                {
                    GameCenterUserData gameCenterUserData = _socialManager.GameCenter_GetUserData( );
                    // GameCenter_GetUserData is assumed to return data whenever the login reports
                    // Ok. A null here would throw.
                    gameCenterUserName = gameCenterUserData.FirstName;
                    gameCenterId = gameCenterUserData.Id;
                }
            }

            // Now decide if the data obtained from Facebook should be used to
            // update the player's valu in the cloud
            if( !isDone )
            {
                bool update = false;

                // First we look for a stored player name (A player might want to use a different name than his Facebook one)
                string playerName = Settings.ReadSetting<string>( "playername", null );
                // The name is chosen in priority order: the saved setting, then Facebook, then
                // Google, then Game Center. The first one that is not null wins, even if it equals
                // the current name.
                if( playerName != null )
                {
                    if( playerData.playerName != playerName )
                    {
                        playerData.playerName = playerName;
                        update = true;
                    }
                }
                // Otherwise we try Facebook
                else if( fbFirstName != null )
                {
                    if( playerData.playerName != fbFirstName )
                    {
                        playerData.playerName = fbFirstName;
                        update = true;
                    }
                }
                // or Google
                else if( googleUserName != null )
                {
                    if( playerData.playerName != googleUserName )
                    {
                        playerData.playerName = googleUserName;
                        update = true;
                    }
                }
                // or Game Center
                else if( gameCenterUserName != null )
                {
                    if( playerData.playerName != gameCenterUserName )
                    {
                        playerData.playerName = gameCenterUserName;
                        update = true;
                    }
                }

                // If something got vinculated (say FB or Google Play) we make
                // sure that the back end gets the association
                if( ( ( playerData.facebookId == null ) && ( fbId != null ) ) ||
                    ( ( playerData.googleId == null ) && ( googleUserId != null ) ) ||
                    ( ( playerData.gamecenterId == null ) && ( gameCenterId != null ) ) )
                {
                    update = true;
                }

                if( update )
                {
                    // The Facebook, Google and Game Center ids are sent even when they are null.
                    _backEndManager.Azure_UpdatePlayerData( playerId, playerData.playerName, fbId, googleUserId, gameCenterId, null );
                    // The sync is not finished here. Azure_UpdatePlayerDataOk calls
                    // EndSequence_Sync, and Azure_UpdatePlayerDataFail fails every sequence.
                    isDone = true;
                }
            }

             // That's if no error happened!
            if( !isDone )
            {
                EndSequence_Sync( );
            }
        }

        /******************************************************************/
        /// <summary>
        /// EndSequence_Sync
        /// </summary>
        private void EndSequence_Sync( )
        {
            if( _ongoingRequestList.Contains( LeaderboardEventType.SyncOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.SyncOk );
                // The request is removed before the callback is sent, so a handler that calls
                // RequestSync starts a new sync instead of being ignored.
                SendClientCallback( LeaderboardEventType.SyncOk, null );
            }
            // The next waiting request, such as a new score or a leaderboard, starts from here.
            ResumeAnySequence( );
        }

        /******************************************************************/
        /// <summary>
        /// FailSequence_Sync
        /// </summary>
        private void FailSequence_Sync( string error )
        {
            // A failed sync fails every waiting request too, because they all depend on it. The
            // error text is not passed on.
            FailAllSequences( );
        }

        
        /******************************************************************/
        /// <summary>
        /// 1/3 - NewScore: AddScoreToBackEnd - Sequence_NewScore
        /// </summary>
        private void Sequence_NewScore( )
        {
            bool isDone = false;

            // Get the user's social network friend's IDs
            List<string> fbFriendIds = null;
            List<string> googlePlayPlusFriendIds = null;
            List<string> gameCenterPlusFriendIds = null;

            // Passing false here, unlike in Sequence_Sync, means the player id from the sync is
            // reused.
            string playerId = _backEndManager.Azure_GetPlayerId( false );
            if( playerId == null )
            {
                FailSequence_NewScore( null );
                return;
            }

            // Get the user's friend list from Facebook (if authenticated)
            if( !isDone && ( _socialManager.Facebook_IsAuthenticated( ) == SocialEventType.Facebook_RequestAuthenticationOk ) && ( !_facebookFriendListFailed ) )
            {
                // A null list means the request is pending. If the request fails,
                // _facebookFriendListFailed makes the next pass skip Facebook, so the score is
                // still sent without Facebook friends.
                fbFriendIds = _socialManager.Facebook_GetFriendIdListWithToken( true );
                isDone = fbFriendIds == null;
            }

            // Get the user's friends from Google Play (if authenticated)
            if( !isDone && ( _socialManager.GooglePlay_IsAuthenticated( ) == SocialEventType.GooglePlay_RequestAuthenticationOk ) && ( !_googlePlayFriendListFailed ) )
            {
                googlePlayPlusFriendIds = _socialManager.GooglePlay_GetFriendIdList( true );
                isDone = googlePlayPlusFriendIds == null;
            }

            if( !isDone )
            {
                if( _socialManager.GameCenter_IsAuthenticated( ) == SocialEventType.GameCenter_RequestAuthenticationOk )
                {
                    gameCenterPlusFriendIds = _socialManager.GameCenter_GetFriendIdList( );
                }
            }

            // Save the new score in the local leaderboard and the new friend list of ID's in the user's profile
            if( !isDone )
            {
                // Sending the stats ends this pass. Completion arrives through
                // Azure_UpdateGameStatsOk or Azure_UpdateGameStatsFail. The current high score is
                // sent alongside the last score, for example last 120 and best 300.
                _backEndManager.Azure_UpdateGameStats( playerId, _lastScore, _lastRewindCount, GetHighScore( ), GetHighScoreRewindCount( ), _playCount, _playDays, fbFriendIds, googlePlayPlusFriendIds, gameCenterPlusFriendIds );
                isDone = true;
            }

            // That's if no error happened!
            if( !isDone )
            {
                EndSequence_NewScore( null );
            }

        }

        /******************************************************************/
        /// <summary>
        /// EndSequence_NewScore
        /// </summary>
        /// <param name="data"></param>
        private void EndSequence_NewScore( object data )
        {
            // The Ok callback is sent only if this request is still listed, so a late or repeated
            // reply does not raise a second event.
            if( _ongoingRequestList.Contains( LeaderboardEventType.NewScoreAddedOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.NewScoreAddedOk );
                SendClientCallback( LeaderboardEventType.NewScoreAddedOk, data );
            }
            ResumeAnySequence( );
        }

        /******************************************************************/
        /// <summary>
        /// FailSequence_NewScore
        /// </summary>
        private void FailSequence_NewScore( string error )
        {
            if( _ongoingRequestList.Contains( LeaderboardEventType.NewScoreAddedOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.NewScoreAddedOk );
                SendClientCallback( LeaderboardEventType.NewScoreAddedFail, error );
            }
            ResumeAnySequence( );
        }



        /******************************************************************/
        /// <summary>
        /// 2/3 - GlobalLeaderboard: Get Global Leaderboard - Sequence_GlobalLeaderboard
        /// </summary>
        private void Sequence_GlobalLeaderboard( )
        {
            string playerId = _backEndManager.Azure_GetPlayerId( false );
            if( playerId == null )
            {
                FailSequence_GlobalLeaderboard( null );
                return;
            }
            // The player's local best score is sent with the request, and the reply goes to
            // EndSequence_GlobalLeaderboard.
            _backEndManager.Azure_RequestGlobalLeaderboardData( playerId, GetHighScore( ) );
        }

        /******************************************************************/
        /// <summary>
        /// EndSequence_GlobalLeaderboard
        /// </summary>
        /// <param name="data"></param>
        private void EndSequence_GlobalLeaderboard( object data )
        {
            if( _ongoingRequestList.Contains( LeaderboardEventType.GlobalLeaderboardRequestOk ) )
            {
                // Get the ItembackEnd
                lock( GlobalLeaderboard )
                {
                    // The table is cleared again inside the lock, so a reply that arrives late
                    // cannot mix with entries already there.
                    GlobalLeaderboard.Reset( );

                    // The event data must be a LeaderboardItemData array. Any other type throws an
                    // invalid cast exception, and null throws in the foreach.
                    LeaderboardItemData[] itemData = (LeaderboardItemData[])data;
                    foreach( LeaderboardItemData itemBackEnd in itemData )
                    {
                        // Any value other than zero marks the row as the current player.
                        bool self = ( itemBackEnd.self ) == 0 ? false : true;
                        // The back end sends a missing name as the text "null", so it is changed
                        // to a real null here.
                        string name = ( itemBackEnd.name == "null" ) ? null : itemBackEnd.name;
                        LeaderboardItem itemNew = new LeaderboardItem( itemBackEnd.position, itemBackEnd.score, self, name, itemBackEnd.rewindCount );
                        // The limit passed here is 0, unlike the 10 used for the local table, and
                        // the server's own positions are kept.
                        GlobalLeaderboard.AddScore( itemNew, 0 );
                    }
                }

                _ongoingRequestList.Remove( LeaderboardEventType.GlobalLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.GlobalLeaderboardRequestOk, null );
            }
            ResumeAnySequence( );
        }

        /******************************************************************/
        /// <summary>
        /// FailSequence_GlobalLeaderboard
        /// </summary>
        private void FailSequence_GlobalLeaderboard( string error )
        {
            if( _ongoingRequestList.Contains( LeaderboardEventType.GlobalLeaderboardRequestOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.GlobalLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.GlobalLeaderboardRequestFail, error );
            }
            ResumeAnySequence( );
        }



        /******************************************************************/
        /// <summary>
        /// 3/3 - SocialLeaderboard: Request - Sequence_SocialLeaderboard
        /// </summary>
        private void Sequence_SocialLeaderboard( )
        {
            bool isDone = false;

            // Get the user's social network friend's IDs
            List<string> fbFriendIds = null;
            List<string> googlePlayPlusFriendIds = null;
            List<string> gameCenterPlusFriendIds = null;

            // We need to know the player id before calling the server
            string playerId = _backEndManager.Azure_GetPlayerId( false );
            if( playerId == null )
            {
                FailSequence_SocialLeaderboard( null );
                return;
            }

            // Get the user's friend list from Facebook if authenticated
            if( _socialManager.Facebook_IsAuthenticated( ) == SocialEventType.Facebook_RequestAuthenticationOk )
            {
                // Unlike Sequence_NewScore, the failure flags are not checked here, so every
                // resume asks again for any network that is logged in.
                fbFriendIds = _socialManager.Facebook_GetFriendIdListWithToken( true );
                isDone = fbFriendIds == null;
            }

            // Get the user's friends from Google Play if authenticated
            if( !isDone && ( _socialManager.GooglePlay_IsAuthenticated( ) == SocialEventType.GooglePlay_RequestAuthenticationOk ) )
            {
                googlePlayPlusFriendIds = _socialManager.GooglePlay_GetFriendIdList( true );
                isDone = googlePlayPlusFriendIds == null;
            }
            if( !isDone )
            {
                if( _socialManager.GameCenter_IsAuthenticated( ) == SocialEventType.GameCenter_RequestAuthenticationOk )
                {
                    gameCenterPlusFriendIds = _socialManager.GameCenter_GetFriendIdList( );
                }
            }
            if( !isDone )
            {
                // The server is asked only if at least one network returned a friend list. With no
                // linked network, the request fails at once with a null error.
                if( ( fbFriendIds != null ) || ( googlePlayPlusFriendIds != null ) || ( gameCenterPlusFriendIds != null ) )
                {
                    _backEndManager.Azure_RequestSocialLeaderboardData( playerId, GetHighScore( ), fbFriendIds, null, googlePlayPlusFriendIds, null, gameCenterPlusFriendIds );
                }
                else
                {
                    // No friends? Just make it fail
                    FailSequence_SocialLeaderboard( null );
                }
            }
        }

        /******************************************************************/
        /// <summary>
        /// EndSequence_SocialLeaderboard
        /// </summary>
        /// <param name="data"></param>
        private void EndSequence_SocialLeaderboard( object data )
        {
            if( _ongoingRequestList.Contains( LeaderboardEventType.SocialLeaderboardRequestOk ) )
            {
                // Get the ItemBackEnd
                lock( SocialLeaderboard )
                {
                    SocialLeaderboard.Reset( );

                    LeaderboardItemData[] itemData = (LeaderboardItemData[])data;
                    foreach( LeaderboardItemData itemBackEnd in itemData )
                    {
                        bool self = ( itemBackEnd.self ) == 0 ? false : true;
                        // Unlike the global table, the name is stored as received, so a "null"
                        // name text stays as it is.
                        LeaderboardItem itemNew = new LeaderboardItem( itemBackEnd.position, itemBackEnd.score, self, itemBackEnd.name, itemBackEnd.rewindCount );
                        SocialLeaderboard.AddScore( itemNew, 0 );
                    }
                }

                _ongoingRequestList.Remove( LeaderboardEventType.SocialLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.SocialLeaderboardRequestOk, null );
            }
            ResumeAnySequence( );
        }

        /******************************************************************/
        /// <summary>
        /// FailSequence_SocialLeaderboard
        /// </summary>
        private void FailSequence_SocialLeaderboard( string error )
        {
            if( _ongoingRequestList.Contains( LeaderboardEventType.SocialLeaderboardRequestOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.SocialLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.SocialLeaderboardRequestFail, error );
            }
            ResumeAnySequence( );
        }

        
        /******************************************************************/
        /// <summary>
        /// ResumeAnySequence
        /// </summary>
        private void ResumeAnySequence( )
        {
            // Transfer execution from the library threads (Azure, Facebook) back to the main thread
            if( IsRequestOngoing( LeaderboardEventType.SyncOk ) )
            {
                // Sync and new score are moved to the UI thread. GlobalData.Context must be an
                // Activity, or the cast throws.
                Activity activity = (Activity)GlobalData.Context;
                activity.RunOnUiThread( Sequence_Sync );
                return;
            }

            if( IsRequestOngoing( LeaderboardEventType.NewScoreAddedOk ) )
            {
                Activity activity = (Activity)GlobalData.Context;
                activity.RunOnUiThread( Sequence_NewScore );
                return;
            }

            if( IsRequestOngoing( LeaderboardEventType.GlobalLeaderboardRequestOk ) )
            {
                // The global and social sequences run directly on the calling thread, which can be
                // a back end callback thread.
                Sequence_GlobalLeaderboard( );
                return;
            }

            if( IsRequestOngoing( LeaderboardEventType.SocialLeaderboardRequestOk ) )
            {
                Sequence_SocialLeaderboard( );
                return;
            }
        }

        /******************************************************************/
        /// <summary>
        /// FailAllSequences
        /// </summary>
        private void FailAllSequences( )
        {
            // Every request in progress is removed and gets its own Fail event, with a null error.
            if( IsRequestOngoing( LeaderboardEventType.SyncOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.SyncOk );
                SendClientCallback( LeaderboardEventType.SyncFail, null );
            }

            if( IsRequestOngoing( LeaderboardEventType.NewScoreAddedOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.NewScoreAddedOk );
                SendClientCallback( LeaderboardEventType.NewScoreAddedFail, null );
            }

            if( IsRequestOngoing( LeaderboardEventType.GlobalLeaderboardRequestOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.GlobalLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.GlobalLeaderboardRequestFail, null );
            }

            if( IsRequestOngoing( LeaderboardEventType.SocialLeaderboardRequestOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.SocialLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.SocialLeaderboardRequestFail, null );
            }
        }

        /******************************************************************/
        /// <summary>
        /// EndAllSequences
        /// </summary>
        private void EndAllSequences( )
        {
            // Unlike FailAllSequences, this ends only the first request it finds in priority order
            // and then returns.
            if( IsRequestOngoing( LeaderboardEventType.SyncOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.SyncOk );
                SendClientCallback( LeaderboardEventType.SyncOk, null );
                return;
            }

            if( IsRequestOngoing( LeaderboardEventType.NewScoreAddedOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.NewScoreAddedOk );
                SendClientCallback( LeaderboardEventType.NewScoreAddedOk, null );
                return;
            }

            if( IsRequestOngoing( LeaderboardEventType.GlobalLeaderboardRequestOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.GlobalLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.GlobalLeaderboardRequestOk, null );
                return;
            }

            if( IsRequestOngoing( LeaderboardEventType.SocialLeaderboardRequestOk ) )
            {
                _ongoingRequestList.Remove( LeaderboardEventType.SocialLeaderboardRequestOk );
                SendClientCallback( LeaderboardEventType.SocialLeaderboardRequestOk, null );
            }
        }

        /******************************************************************/
        /// <summary>
        /// BackEndCallback
        /// Callback that receives notifications from the Back End Manager
        /// </summary>
        private void BackEndCallback( object sender, BackEndEvent backEndEvent )
        {
            // The text form of the event data is passed on as the error for Fail replies. Ok
            // replies pass the original object.
            string dataString = backEndEvent.EventData == null ? null : backEndEvent.EventData.ToString( );

            switch( backEndEvent.EventType )
            {
                case BackEndEventType.Azure_RequestPlayerIdOk:
                    // Once the player id or player data arrives, the sequence with the highest
                    // priority runs again from the top.
                    ResumeAnySequence( );
                    break;

                case BackEndEventType.Azure_RequestPlayerIdFail:
                    FailAllSequences( );
                    break;

                case BackEndEventType.Azure_UpdateGameStatsOk:
                    EndSequence_NewScore( backEndEvent.EventData );
                    break;

                case BackEndEventType.Azure_UpdateGameStatsFail:
                    FailSequence_NewScore( dataString );
                    break;

                case BackEndEventType.Azure_UpdatePlayerDataOk:
                    EndSequence_Sync( );
                    break;
                case BackEndEventType.Azure_UpdatePlayerDataFail:
                    FailSequence_Sync( dataString );
                    break;

                case BackEndEventType.Azure_RequestPlayerDataOk:
                    ResumeAnySequence( );
                    break;

                case BackEndEventType.Azure_RequestPlayerDataFail:
                    FailAllSequences( );
                    break;

                case BackEndEventType.Azure_RequestGlobalLeaderboardDataOk:
                    EndSequence_GlobalLeaderboard( backEndEvent.EventData );
                    break;

                case BackEndEventType.Azure_RequestGlobalLeaderboardDataFail:
                    FailSequence_GlobalLeaderboard( dataString );
                    break;

                case BackEndEventType.Azure_RequestSocialLeaderboardDataOk:
                    EndSequence_SocialLeaderboard( backEndEvent.EventData );
                    break;

                case BackEndEventType.Azure_RequestSocialLeaderboardDataFail:
                    FailSequence_SocialLeaderboard( dataString );
                    break;

                default:
                    break;
            }
        }


        /******************************************************************/
        /// <summary>
        /// SocialManagerCallback
        /// Callback that receives notifications from the Social Manager
        /// </summary>
        private void SocialManagerCallback( object sender, SocialEvent socialEvent )
        {
            string text = socialEvent.EventData == null ? null : socialEvent.EventData.ToString( );

            switch( socialEvent.EventType )
            {
                case SocialEventType.Facebook_RequestAuthenticationOk:
                    ResumeAnySequence( );
                    break;

                // A token sent from the back end completes the sync directly, without running the
                // rest of Sequence_Sync.
                case SocialEventType.Facebook_RequestAuthenticationTokenFromBackend:
                    EndSequence_Sync( );
                    break;

                case SocialEventType.Facebook_RequestUserDataOk:
                    ResumeAnySequence( );
                    break;

                case SocialEventType.Facebook_RequestUserDataFail:
                    // A failed user data request still resumes the sequence, and
                    // Facebook_GetUserDataWithToken is asked again on that pass.
                    ResumeAnySequence( );
                    break;

                case SocialEventType.Facebook_RequestFriendListOk:
                    ResumeAnySequence( );
                    break;

                case SocialEventType.Facebook_RequestFriendListFail:
                    // The flag is set before resuming, so the next pass of Sequence_NewScore skips
                    // Facebook instead of waiting on it again.
                    _facebookFriendListFailed = true;
                    ResumeAnySequence( );
                    break;


                case SocialEventType.GooglePlay_RequestFriendListOk:
                    ResumeAnySequence( );
                    break;

                case SocialEventType.GooglePlay_RequestFriendListFail:
                    _googlePlayFriendListFailed = true;
                    ResumeAnySequence( );
                    break;

                default:
                    break;
            }
        }
    }
}
