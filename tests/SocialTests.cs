/*
 * Sets up SocialManager as the game does and lets its Google Play connection succeed or fail, then
 * checks the events and state that follow. StartSocial builds the manager, points the activity's
 * connection callbacks at it and registers a client callback. That callback records events and
 * completes level achievements once authentication succeeds. Answers from Play services only reach
 * the test while _gameThread runs frames, so each test waits with RunUntil after setup.
 */
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.OS;

namespace Renlevan.Tests
{
    /// <summary>
    /// SocialManager as RenlevanGameTemplate sets it up, on the Google Play services stand-in, with
    /// the activity handing the client's connection callbacks to it as RenlevanGameActivity does.
    /// It creates a Game (a window: run under Xvfb) and sets process-wide state, so it runs alone.
    /// </summary>
    [Collection("Progress")]
    public class SocialTests : HostTest
    {
        /// <summary>The game's activity: Play services answers through it.</summary>
        sealed class GameActivity : AndroidGameActivity, IGoogleApiClientConnectionCallbacks, IGoogleApiClientOnConnectionFailedListener
        {
            /// <summary>
            /// Must be set before Play services answers, because each callback below forwards to
            /// it; StartSocial assigns it.
            /// </summary>
            public SocialManager Social;

            public void OnConnected(Bundle connectionHint) { Social.GooglePlay_Connected(connectionHint); }
            public void OnConnectionSuspended(int cause) { Social.GooglePlay_ConnectionSuspended(cause); }
            public void OnConnectionFailed(ConnectionResult result) { Social.GooglePlay_ConnectionFailed(result); }
        }

        readonly GameActivity _activity;
        readonly TestGameThread _gameThread = new TestGameThread();
        readonly List<SocialEvent> _events = new List<SocialEvent>();
        Game _game;

        public SocialTests()
        {
            _activity = new GameActivity();
            // The activity becomes the process-wide context before any SocialManager is built.
            GlobalData.Context = _activity;
        }

        public override void Dispose()
        {
            // Signing out leaves the next test with no signed-in player, and the failure test
            // depends on that.
            Stubs.GooglePlayServices.SignOut();
            _game?.Dispose();
            base.Dispose();
        }

        /// <summary>The template's Initialize for the social part, with OnStart already called.</summary>
        SocialManager StartSocial()
        {
            // Levels and game state are only used by the achievement completion in the client
            // callback.
            LevelManager levels = new LevelManager();
            levels.InitLevels();
            GameState gameState = new GameState();

            _game = new Game();
            // No game server here: the player has no id yet, so nothing goes to the back end.
            string url = TestGameThread.FreeLocalUrl();
            BackEndManager backEnd = new BackEndManager();
            backEnd.SetTableURI(url + "/tables");
            backEnd.SetApiURI(url + "/api");
            _game.Services.AddService(typeof(IBackEndManager), backEnd);

            SocialManager social = new SocialManager(_game);
            _activity.Social = social;
            // The base id is the prefix of every achievement id checked below, such as
            // "com.allalin.snake.level_green".
            social.SetBaseId("com.allalin.snake");
            social.Facebook_SetParams("YOUR_FACEBOOK_APP_ID", "http://www.gamestudio.example/app/index.php");
            social.GameCenter_SetAuthenticationHandler();
            social.GooglePlay_Setup();
            // The connection attempt starts here, but its outcome only arrives later while the
            // game thread runs; right after setup the state is still Ongoing.
            social.GooglePlay_AutoConnect();
            social.SetClientCallback((sender, e) =>
            {
                _events.Add(e);
                if (e.EventType == SocialEventType.GooglePlay_RequestAuthenticationOk)
                {
                    // With "unlockedlevel" set to 3, this completes three achievements, which
                    // appear as the three ids checked in the success test.
                    social.GooglePlay_ForceCompleteAchievements(levels, gameState);
                }
            });
            return social;
        }

        [Fact]
        public void AutoConnectThenConnectedSendsOkAndTheGameCompletesTheAchievementsOfTheUnlockedLevels()
        {
            using TestGameThread gameThread = _gameThread.Enter();
            // Written before StartSocial, so the achievement completion triggered on success sees
            // three unlocked levels.
            Settings.WriteSetting<int>("unlockedlevel", 3);
            // A signed-in player makes the connection succeed.
            Stubs.GooglePlayServices.SignIn("g-ann", "Ann", "Ann Example");

            SocialManager social = StartSocial();
            Assert.Equal(SocialEventType.GooglePlay_RequestAuthenticationOngoing, social.GooglePlay_IsAuthenticated());
            _gameThread.RunUntil(() => _events.Count > 0);

            Assert.Equal(SocialEventType.GooglePlay_RequestAuthenticationOk, _events.Single().EventType);
            Assert.Equal(SocialEventType.GooglePlay_RequestAuthenticationOk, social.GooglePlay_IsAuthenticated());
            Assert.True(social.IsAnyServiceAuthenticated());
            Assert.Equal("Ann", social.GooglePlay_GetUserData().FirstName);
            Assert.Equal(new[] { "com.allalin.snake.level_ultrablue", "com.allalin.snake.level_green", "com.allalin.snake.level_advancedboy" },
                Stubs.GooglePlayServices.UnlockedAchievements);
        }

        [Fact]
        public void AFailedConnectionSendsTheFailEvent()
        {
            using TestGameThread gameThread = _gameThread.Enter();
            // No player is signed in, so the connection fails with SignInRequired, which is passed
            // on as the event data.
            SocialManager social = StartSocial();
            _gameThread.RunUntil(() => _events.Count > 0);

            SocialEvent failed = _events.Single();
            Assert.Equal(SocialEventType.GooglePlay_RequestAuthenticationFail, failed.EventType);
            Assert.Equal(ConnectionResult.SignInRequired, failed.EventData);
            Assert.Equal(SocialEventType.GooglePlay_RequestAuthenticationFail, social.GooglePlay_IsAuthenticated());
            Assert.False(social.IsAnyServiceAuthenticated());
            // With no service authenticated, no friend list is returned.
            Assert.Null(social.GooglePlay_GetFriendIdList(true));
            Assert.Empty(Stubs.GooglePlayServices.UnlockedAchievements);
        }
    }
}
