/*
 * A test screen that lays out a scrollable column of buttons for exercising the back-end and
 * social services, and shows every outcome in one status line. The constructor fetches four
 * services from the game's service container, registers this screen's two callbacks and reads the
 * high score once. Activate then builds the containers, title, status text and buttons. Most tap
 * handlers first check for a stored player id, show a progress message and start a request.
 * Replies come back through BackEndCallback or SocialManagerCallback, which switch on the event
 * type, cast the event data and write the result to the status text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;
using PlatformSupport;

namespace Renlevan
{
    class TestUIScreen : PhoneUIScreen
    {
        #region Fields

        IBackEndManager _backEndManager;
        ILeaderboardManager _leaderboardManager;
        IGameState _gameState;
        ISocialManager _socialManager;

        /// <summary>
        /// Created in Activate; SetStatusText writes here, so status updates depend on Activate
        /// having run.
        /// </summary>
        UIText _statusText;
        UIContainer _statusContainer;

        /// <summary>
        /// -1 is only the initial value; the constructor replaces it with the leaderboard manager's
        /// high score, which then stays fixed for this screen and is sent with stats and
        /// leaderboard requests.
        /// </summary>
        int _highScore = -1;

        #endregion Fields

        #region Initialization

        public TestUIScreen()
            : base(null)
        {
            Game rumulusGame = GlobalData.RenlevanGame;

            // GetService returns null for an unregistered service type; the cast then yields null
            // and the following call throws NullReferenceException, so each service used here must
            // be registered before this screen is constructed.
            _backEndManager = (IBackEndManager)rumulusGame.Services.GetService(typeof(IBackEndManager));
            // Registered in the constructor, before Activate creates any button, so every request
            // this screen sends has the callback in place.
            _backEndManager.SetClientCallback(BackEndCallback);

            _leaderboardManager = (ILeaderboardManager)rumulusGame.Services.GetService(typeof(ILeaderboardManager));
            _highScore = _leaderboardManager.GetHighScore();

            _gameState = (IGameState)rumulusGame.Services.GetService(typeof(IGameState));

            _socialManager = (ISocialManager)rumulusGame.Services.GetService(typeof(ISocialManager));
            _socialManager.SetClientCallback(SocialManagerCallback);
        }

        #endregion Initialization

        #region Load & Unload

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            // building the ui structure...
            
            UIContainer contentContainer = new UIContainer(_contentManager);

            contentContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
            contentContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);

            // A 432 by 872 box centred on the root; the carousel (400 by 768) is pinned to its top
            // and the status box (400 by 64) to its bottom, their heights adding to 832 of the
            // 872.
            contentContainer.SetLayout(new Vector2(432.0f, 872.0f), FlowRule.NoFlow);
            contentContainer.SetDefaultSpacing(new Vector2(16.0f, 16.0f), new Vector2(8.0f, 8.0f));

            contentContainer.AddTo(_UIRoot);

            UIText titleText = new UIText(_contentManager, "TEST UI", ScreenManager.Font, Color.White);
            titleText.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
            // The title is attached to the root rather than the content container, but positioned
            // with the AboveSibling rule against contentContainer, so it follows that box wherever
            // it is centred.
            titleText.SetVAlign(-32.0f, VAlignRule.AboveSibling, contentContainer);
            titleText.Scale = new Vector2(3.0f);
            titleText.AddTo(_UIRoot);

            UIContainer carouselContainer = new UIContainer(_contentManager);

            carouselContainer.SetHAlign(HAlignRule.CenterInContainer, contentContainer);
            carouselContainer.SetVAlign(VAlignRule.TopInContainer, contentContainer);

            // The nine buttons below are each 80 high, 720 in total before spacing, inside this
            // 768-high list, which has VerticalScrollAllowed set.
            carouselContainer.SetLayout(new Vector2(400.0f, 768.0f), FlowRule.VerticalListFlow);
            carouselContainer.SetDefaultSpacing(new Vector2(0.0f, 0.0f), new Vector2(8.0f, 8.0f));

            carouselContainer.VerticalScrollAllowed = true;
            carouselContainer.AddTo(contentContainer);

            _statusContainer = new UIContainer(_contentManager);

            _statusContainer.SetHAlign(HAlignRule.CenterInContainer, contentContainer);
            _statusContainer.SetVAlign(VAlignRule.BottomInContainer, contentContainer);

            _statusContainer.SetLayout(new Vector2(400.0f, 64.0f), FlowRule.NoFlow);
            _statusContainer.SetDefaultSpacing(new Vector2(16.0f, 16.0f), new Vector2(8.0f, 8.0f));

            _statusContainer.AddTo(contentContainer);

            _statusText = new UIText(_contentManager, "READY", ScreenManager.Font, Color.White);
            _statusText.SetHAlign(HAlignRule.CenterInContainer, _statusContainer);
            _statusText.SetVAlign(VAlignRule.CenterInContainer, _statusContainer);
            _statusText.SetTextLayout(UIText.UITextLayout.SplitLines);
            _statusText.AddTo(_statusContainer);

            UITextButton button;

            // reset azure and fb id
            button = new UITextButton(_contentManager, "RESET AZURE/FB", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            // Each tap is routed through SetClientEvent to one handler below; every button is 400
            // wide, matching the carousel width.
            button.SetClientEvent(ResetButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // create id
            button = new UITextButton(_contentManager, "CREATE AZURE ID", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(AzureIdButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // update player data
            button = new UITextButton(_contentManager, "PLAYER DATA TO AZURE", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(PlayerDataButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // update game stats
            button = new UITextButton(_contentManager, "STATS TO AZURE", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(GameStatsButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // get player data
            button = new UITextButton(_contentManager, "GET PLAYER DATA", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(GetDataButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // get all leaderboards
            button = new UITextButton(_contentManager, "ALL LEADERBOARDS", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(LeaderboardsButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // get global leaderboard
            button = new UITextButton(_contentManager, "GLOBAL LEADERBOARD", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(GlobalLeaderboardButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // facebook oauth
            button = new UITextButton(_contentManager, "FACEBOOK OAUTH", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(FacebookAuthButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);

            // facebook user data
            button = new UITextButton(_contentManager, "FACEBOOK USERDATA", ScreenManager.Font, 400.0f, 80.0f, Color.White, true);
            button.SetClientEvent(FacebookUserDataButton_Tapped);

            button.SetHAlign(HAlignRule.CenterInContainer, carouselContainer);
            button.AddTo(carouselContainer);
        }

        #endregion Load & Unload

        #region Backend callback

        private void BackEndCallback(object sender, BackEndEvent backEndEvent)
        {
            // Unlike SocialManagerCallback, ToString is called before the switch with no null
            // check, so EventData must be non-null for every event type, including those whose
            // case ignores it.
            object data = backEndEvent.EventData;
            string stringData = data.ToString();

            switch (backEndEvent.EventType)
            {
                case BackEndEventType.Azure_RequestPlayerIdOk:
                    {
                        // The id is stored in the game state, where GetPlayerIdSetStatus and
                        // AzureIdButton_Tapped later read it; the status shows it upper-cased,
                        // while the stored string keeps its case.
                        _gameState.SetPlayerId((string)data);
                        SetStatusText("ID: " + stringData.ToUpper());
                        break;
                    }
                case BackEndEventType.Azure_RequestPlayerIdFail:
                    {
                        SetStatusText("ID REQUEST FAILED: " + stringData.ToUpper());
                        break;
                    }
                case BackEndEventType.Azure_UpdatePlayerDataOk:
                    {
                        SetStatusText("DATA UPDATE OK!");
                        break;
                    }
                case BackEndEventType.Azure_UpdatePlayerDataFail:
                    {
                        SetStatusText("DATA UPDATE FAILED: " + stringData.ToUpper());
                        break;
                    }
                case BackEndEventType.Azure_UpdateGameStatsOk:
                    {
                        // Success events carry typed payloads rather than strings:
                        // ScorePositionData here, and PlayerData and LeaderboardItemData[] below.
                        // The casts throw InvalidCastException if the payload type differs.
                        ScorePositionData scorePositionData = (ScorePositionData)data;
                        SetStatusText("GLOBAL_POSITION: " + scorePositionData.global_position + " / FRIEND_POSITION: " + scorePositionData.social_position);
                        break;
                    }
                case BackEndEventType.Azure_UpdateGameStatsFail:
                    {
                        SetStatusText("STAT UPDATE FAILED: " + stringData.ToUpper());
                        break;
                    }
                case BackEndEventType.Azure_RequestPlayerDataOk:
                    {
                        PlayerData playerData = (PlayerData)data;
                        SetStatusText("FB_ID: " + playerData.facebookId + ", FB_TOKEN: " + playerData.facebookAccessToken);
                        break;
                    }
                case BackEndEventType.Azure_RequestPlayerDataFail:
                    {
                        SetStatusText("GET PLAYER DATA FAILED: " + stringData.ToUpper());
                        break;
                    }
                case BackEndEventType.Azure_RequestSocialLeaderboardDataOk:
                    {
                        LeaderboardItemData[] itemDatas = (LeaderboardItemData[])data;
                        // Only the first entry is shown, so the array must hold at least one item;
                        // an empty array throws IndexOutOfRangeException.
                        SetStatusText("FRIEND_LEADER: " + itemDatas[0].name.ToUpper() + "SCORE: " + itemDatas[0].score);
                        break;
                    }
                case BackEndEventType.Azure_RequestSocialLeaderboardDataFail:
                    {
                        SetStatusText("GET LEADERBOARD FAILED: " + stringData.ToUpper());
                        break;
                    }
                case BackEndEventType.Azure_RequestGlobalLeaderboardDataOk:
                    {
                        LeaderboardItemData[] itemDatas = (LeaderboardItemData[])data;
                        SetStatusText("GLOBAL_LEADER: " + itemDatas[0].name.ToUpper() + "SCORE: " + itemDatas[0].score);
                        break;
                    }
                case BackEndEventType.Azure_RequestGlobalLeaderboardDataFail:
                    {
                        SetStatusText("GET GLOBAL LEADERBOARD FAILED: " + stringData.ToUpper());
                        break;
                    }
                // Event types not listed leave the status text unchanged.
                default:
                    break;
            }
        }

        private void SocialManagerCallback(object sender, SocialEvent socialEvent)
        {
            object data = socialEvent.EventData;

            // Null event data is shown as the placeholder "n/a" instead of throwing, so failure
            // events without a payload still produce a message.
            string stringData = "n/a";

            if (data != null)
                stringData = data.ToString();

            // With no default case, social event types not listed here are ignored.
            switch (socialEvent.EventType)
            {
                case SocialEventType.Facebook_RequestAuthenticationOk:
                    {
                        SetStatusText("FACEBOOK AUTHENTICATION OK: " + stringData.ToUpper());
                        break;
                    }
                case SocialEventType.Facebook_RequestAuthenticationFail:
                    {
                        SetStatusText("FACEBOOK AUTHENTICATION FAILED: " + stringData.ToUpper());
                        break;
                    }
                case SocialEventType.Facebook_RequestAuthenticationTokenFromBackend:
                    {
                        SetStatusText("TOKEN FROM BACKEND");
                        break;
                    }
                case SocialEventType.Facebook_RequestUserDataOk:
                    {
                        // This is the one case here that needs a payload of type FacebookUserData;
                        // the others only print stringData.
                        FacebookUserData userData = (FacebookUserData)data;
                        SetStatusText("FB USER NAME: " + userData.FullName);
                        break;
                    }
                case SocialEventType.Facebook_RequestUserDataFail:
                    {
                        SetStatusText("FB USER DATA FAILED: " + stringData.ToUpper());
                        break;
                    }
            }
        }

        #endregion Backend callback

        #region Helpers

        private void SetStatusText(string text)
        {
            // The draw position is recomputed after every text change because the text is centred
            // in _statusContainer and its size depends on the new content.
            _statusText.SetText(text, Color.White);
            _statusText.CalculateDrawPosition(_statusContainer, null);
        }

        /// <summary>
        /// Returns the stored player id, or null after showing "PLAYER ID IS NULL". Callers skip
        /// their request on null, so that message stays visible; on success they overwrite it with
        /// their own progress text.
        /// </summary>
        private string GetPlayerIdSetStatus()
        {
            string playerId = _gameState.GetPlayerId();

            if (playerId == null)
                SetStatusText("PLAYER ID IS NULL");

            return playerId;
        }

        #endregion Helpers

        #region Event Handlers

        private void ResetButton_Tapped(object sender, UIEvent e)
        {
            // Clearing the id makes the next CREATE AZURE ID tap request a new one, and makes
            // every id-gated button stop at "PLAYER ID IS NULL".
            _gameState.SetPlayerId(null);
            SetStatusText("RESET OK");
        }

        /// <summary>
        /// Reads the id directly instead of through GetPlayerIdSetStatus, because a missing id is
        /// the case that triggers a request here rather than an error; an existing id is only
        /// displayed.
        /// </summary>
        private void AzureIdButton_Tapped(object sender, UIEvent e)
        {
            string playerId = _gameState.GetPlayerId();

            if (playerId != null)
            {
                SetStatusText("ID: " + playerId);
            }
            else
            {
                SetStatusText("REQUESTING ID...");
                // BackEndCallback handles the Azure_RequestPlayerIdOk event by storing the
                // returned id, and the failure event by showing its message.
                _backEndManager.Azure_RequestPlayerId();
            }
        }

        private void PlayerDataButton_Tapped(object sender, UIEvent e)
        {
            string playerId = GetPlayerIdSetStatus();

            if (playerId != null)
            {
                SetStatusText("SENDING DATA...");
                // Sends a fixed name literal with the four remaining arguments null.
                _backEndManager.Azure_UpdatePlayerData(playerId, "Sam", null, null, null, null);
            }
        }

        private void GameStatsButton_Tapped(object sender, UIEvent e)
        {
            string playerId = GetPlayerIdSetStatus();

            if (playerId != null)
            {
                SetStatusText("SENDING STATS...");
                // The cached _highScore goes in the third numeric slot with zeros elsewhere;
                // BackEndCallback reads the success payload as ScorePositionData holding global
                // and friend positions.
                _backEndManager.Azure_UpdateGameStats(playerId, 0, 0, _highScore, 0, 0, 0, null, null, null);
            }
        }

        private void GetDataButton_Tapped(object sender, UIEvent e)
        {
            string playerId = GetPlayerIdSetStatus();

            if (playerId != null)
            {
                SetStatusText("REQUESTING PLAYER DATA...");
                _backEndManager.Azure_RequestPlayerData(playerId);
            }
        }

        private void LeaderboardsButton_Tapped(object sender, UIEvent e)
        {
            string playerId = GetPlayerIdSetStatus();

            if (playerId != null)
            {
                SetStatusText("GETTING SOCIAL LEADERBOARD...");
                // The ALL LEADERBOARDS button requests the social leaderboard, handled by the
                // Azure_RequestSocialLeaderboardData cases of BackEndCallback.
                _backEndManager.Azure_RequestSocialLeaderboardData(playerId, _highScore, null, null, null, null, null);
            }
        }

        private void GlobalLeaderboardButton_Tapped(object sender, UIEvent e)
        {
            string playerId = GetPlayerIdSetStatus();

            if (playerId != null)
            {
                SetStatusText("GETTING GLOBAL LEADERBOARD...");
                // The result is handled by the Azure_RequestGlobalLeaderboardData cases, which
                // show the first entry.
                _backEndManager.Azure_RequestGlobalLeaderboardData(playerId, _highScore);
            }
        }

        private void FacebookAuthButton_Tapped(object sender, UIEvent e)
        {
            string playerId = GetPlayerIdSetStatus();

            if (playerId != null)
            {
                SetStatusText("GETTING FACEBOOK AUTHENTICATION...");
                // SocialManagerCallback handles the Facebook_RequestAuthenticationOk and Fail
                // events.
                _socialManager.Facebook_RequestAuthentication(playerId);
            }
        }

        private void FacebookUserDataButton_Tapped(object sender, UIEvent e)
        {
            string playerId = GetPlayerIdSetStatus();

            if (playerId != null)
            {
                SetStatusText("GETTING FACEBOOK USER DATA...");
                // The player id only gates this request; the call itself takes no arguments.
                _socialManager.Facebook_RequestUserDataWithToken();
            }
        }

        #endregion Event Handlers

        #region Event Handling

        protected override void OnCancel()
        {
            this.ExitScreen();

            base.OnCancel();
        }

        #endregion Event Handling
    }
}
