/*
 * Runs BackEndManager against Stubs.GameServer, which each test instance starts in its constructor
 * on its own loopback URL and stops in Dispose. Answers are posted to the TestGameThread that the
 * test enters, so nothing arrives until Await pumps it: Await takes note of the events seen so
 * far, runs posted work until the Ok or Fail event of the request appears in _events, and returns
 * it. NewPlayer chains an id request and a name update for the tests that need a named player.
 * Settings sit in the temporary folder HostTest sets up, so each test starts without a stored
 * player id.
 */
namespace Renlevan.Tests
{
    /// <summary>
    /// BackEndManager as RenlevanGameTemplate sets it up, against the game server stand-in started
    /// on a free local port. Settings live in a temporary folder (process-wide, hence the collection).
    /// </summary>
    [Collection("GlobalData.Context")]
    public class BackEndTests : HostTest
    {
        /// <summary>
        /// FreeLocalUrl binds port 0, reads the port the system picked and releases it, so the
        /// server can listen there.
        /// </summary>
        readonly string _url = TestGameThread.FreeLocalUrl();
        readonly Stubs.GameServer _server = new Stubs.GameServer();
        readonly TestGameThread _gameThread = new TestGameThread();
        /// <summary>
        /// Filled by the callback StartBackEnd sets, shared by every manager in one test.
        /// </summary>
        readonly List<BackEndEvent> _events = new List<BackEndEvent>();

        public BackEndTests()
        {
            _server.Start(_url);
        }

        public override void Dispose()
        {
            _server.Stop();
            base.Dispose();
        }

        BackEndManager StartBackEnd(string url)
        {
            BackEndManager backEnd = new BackEndManager();
            backEnd.SetTableURI(url + "/tables");
            backEnd.SetApiURI(url + "/api");
            backEnd.AddWebRequestHeader("X-ZUMO-APPLICATION", "YOUR_AZURE_APPLICATION_KEY");
            backEnd.SetClientCallback((sender, e) => _events.Add(e));
            return backEnd;
        }

        BackEndEvent Await(BackEndEventType ok)
        {
            int seen = _events.Count;
            // The Fail event type directly follows its Ok type, which is why ok + 1 matches it;
            // for example, Await(Azure_RequestPlayerIdOk) stops at the first new RequestPlayerIdOk
            // or RequestPlayerIdFail. Counting from seen ignores answers to earlier requests, and
            // RunUntil fails the test if nothing is posted within 10 s.
            _gameThread.RunUntil(() => _events.Skip(seen).Any(e => e.EventType == ok || e.EventType == ok + 1));
            return _events.Skip(seen).First(e => e.EventType == ok || e.EventType == ok + 1);
        }

        string NewPlayer(BackEndManager backEnd, string name)
        {
            backEnd.Azure_RequestPlayerId();
            string id = (string)Await(BackEndEventType.Azure_RequestPlayerIdOk).EventData;
            backEnd.Azure_UpdatePlayerData(id, name, null, null, null, null);
            // Checked explicitly because Await also returns the Fail event.
            Assert.Equal(BackEndEventType.Azure_UpdatePlayerDataOk, Await(BackEndEventType.Azure_UpdatePlayerDataOk).EventType);
            return id;
        }

        [Fact]
        public void ANewPlayerGetsAnIdThatIsStoredAndReused()
        {
            using TestGameThread gameThread = _gameThread.Enter();
            BackEndManager backEnd = StartBackEnd(_url);
            int testThread = Environment.CurrentManagedThreadId;
            int deliveredOnGameThread = 0;
            // The counter only goes up when the event runs on the test's own thread, which is the
            // game thread after Enter.
            backEnd.SetClientCallback((sender, e) => { if (Environment.CurrentManagedThreadId == testThread) deliveredOnGameThread++; });

            // No id is stored, so null comes back and a request starts, as the next line confirms.
            Assert.Null(backEnd.Azure_GetPlayerId(true));
            Assert.True(backEnd.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk));
            BackEndEvent answer = Await(BackEndEventType.Azure_RequestPlayerIdOk);

            Assert.Equal(BackEndEventType.Azure_RequestPlayerIdOk, answer.EventType);
            Assert.Equal(1, deliveredOnGameThread);
            Assert.False(backEnd.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk));
            string id = (string)answer.EventData;
            Assert.False(string.IsNullOrEmpty(id));
            // The id is stored under the "playerid" setting, in the temporary folder of this test.
            Assert.Equal(id, Settings.ReadSetting<string>("playerid", null));

            // The next run reuses the stored id without asking the server.
            BackEndManager nextRun = StartBackEnd(_url);
            // A fresh manager reads the stored id and answers at once without starting a request.
            Assert.Equal(id, nextRun.Azure_GetPlayerId(true));
            Assert.False(nextRun.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk));
        }

        [Fact]
        public void PlayerDataUpdatedThenRequestedComesBack()
        {
            using TestGameThread gameThread = _gameThread.Enter();
            BackEndManager backEnd = StartBackEnd(_url);
            string id = NewPlayer(backEnd, "SAM");
            backEnd.Azure_UpdatePlayerData(id, null, "fb-1", "gp-1", null, null);
            Await(BackEndEventType.Azure_UpdatePlayerDataOk);

            // Another run holds no data: it asks for it and then has it.
            BackEndManager nextRun = StartBackEnd(_url);
            Assert.Null(nextRun.Azure_GetPlayerData(true, false));
            BackEndEvent answer = Await(BackEndEventType.Azure_RequestPlayerDataOk);

            PlayerData data = (PlayerData)answer.EventData;
            Assert.Equal("SAM", data.playerName);
            Assert.Equal("fb-1", data.facebookId);
            Assert.Equal("gp-1", data.googleId);
            Assert.Null(data.facebookAccessToken);
            // Once the data has arrived, the same object is returned without a new request.
            Assert.Same(data, nextRun.Azure_GetPlayerData(true, false));
            // Data held without a Facebook token is asked for again when the token is wanted.
            Assert.Null(nextRun.Azure_GetPlayerData(true, true));
            Assert.True(nextRun.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerDataOk));
        }

        [Fact]
        public void GameStatsOfTwoPlayersGiveAGlobalLeaderboardInScoreOrderWithTheCallerMarkedSelf()
        {
            using TestGameThread gameThread = _gameThread.Enter();
            BackEndManager backEnd = StartBackEnd(_url);
            string ann = NewPlayer(backEnd, "ANN");
            string bob = NewPlayer(backEnd, "BOB");

            backEnd.Azure_UpdateGameStats(ann, 120, 1, 300, 2, 5, 2, null, null, null);
            // Each update answers with the player's position: ANN alone is first, and BOB's 450
            // then puts him first too.
            Assert.Equal(1, ((ScorePositionData)Await(BackEndEventType.Azure_UpdateGameStatsOk).EventData).global_position);
            backEnd.Azure_UpdateGameStats(bob, 450, 3, 450, 3, 1, 1, null, null, null);
            Assert.Equal(1, ((ScorePositionData)Await(BackEndEventType.Azure_UpdateGameStatsOk).EventData).global_position);

            // The rows come back best score first; the third and fourth stats arguments show up as
            // score and rewindCount (ANN 300 and 2, BOB 450 and 3).
            backEnd.Azure_RequestGlobalLeaderboardData(ann, 300);
            LeaderboardItemData[] rows = (LeaderboardItemData[])Await(BackEndEventType.Azure_RequestGlobalLeaderboardDataOk).EventData;

            Assert.Equal(new[] { "BOB", "ANN" }, rows.Select(r => r.name));
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.position));
            Assert.Equal(new[] { 450, 300 }, rows.Select(r => r.score));
            Assert.Equal(new[] { 3, 2 }, rows.Select(r => r.rewindCount));
            // Only the row of the player whose id was passed (ANN) has self set to 1.
            Assert.Equal(new[] { 0, 1 }, rows.Select(r => r.self));
        }

        [Fact]
        public void WithNoServerTheRequestEndsInItsFailEvent()
        {
            using TestGameThread gameThread = _gameThread.Enter();
            // A second free port where nothing listens, so the connection fails.
            BackEndManager backEnd = StartBackEnd(TestGameThread.FreeLocalUrl());

            Assert.Null(backEnd.Azure_GetPlayerId(true));
            // Asked for Ok, Await returns the Fail event here because it matches ok + 1.
            BackEndEvent answer = Await(BackEndEventType.Azure_RequestPlayerIdOk);

            Assert.Equal(BackEndEventType.Azure_RequestPlayerIdFail, answer.EventType);
            Assert.False(string.IsNullOrEmpty((string)answer.EventData));
            Assert.Null(backEnd.Azure_GetPlayerId(false));
            // After a failure, no id is held and the request no longer counts as ongoing.
            Assert.False(backEnd.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk));
        }
    }
}
