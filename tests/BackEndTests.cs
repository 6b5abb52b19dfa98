using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework;
using PlatformSupport;
using Xunit;

namespace Renlevan.Tests
{
    /// <summary>
    /// The game thread of a test: work posted to it (back end and social events) runs when the test
    /// pumps it.
    /// </summary>
    sealed class TestGameThread : SynchronizationContext, IDisposable
    {
        readonly BlockingCollection<Action> _pending = new BlockingCollection<Action>();
        SynchronizationContext _previous;

        /// <summary>
        /// Makes the calling thread the game thread until disposed; a test enters it in its own body,
        /// as the context is the thread's.
        /// </summary>
        public TestGameThread Enter()
        {
            _previous = Current;
            SetSynchronizationContext(this);
            return this;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _pending.Add(() => d(state));
        }

        /// <summary>Runs posted work until the condition holds (10 s at most).</summary>
        public void RunUntil(Func<bool> condition)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (!condition())
            {
                Action action = null;
                TimeSpan left = deadline - DateTime.UtcNow;
                Assert.True(left > TimeSpan.Zero && _pending.TryTake(out action, left), "nothing arrived on the game thread");
                action();
            }
        }

        public void Dispose()
        {
            SetSynchronizationContext(_previous);
        }

        public static string FreeLocalUrl()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }
    }

    /// <summary>
    /// BackEndManager as RenlevanGameTemplate sets it up, against the game server stand-in started
    /// on a free local port. Settings live in a temporary folder (process-wide, hence the collection).
    /// </summary>
    [Collection("GlobalData.Context")]
    public class BackEndTests : IDisposable
    {
        readonly string _folder = Path.Combine(Path.GetTempPath(), "renlevan-backend-" + Guid.NewGuid().ToString("N"));
        readonly string _previousFolder = Environment.GetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR");
        readonly object _previousContext = GlobalData.Context;
        readonly string _url = TestGameThread.FreeLocalUrl();
        readonly Stubs.GameServer _server = new Stubs.GameServer();
        readonly TestGameThread _gameThread = new TestGameThread();
        readonly List<BackEndEvent> _events = new List<BackEndEvent>();

        public BackEndTests()
        {
            Environment.SetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR", _folder);
            GlobalData.Context = new AndroidGameActivity();
            _server.Start(_url);
        }

        public void Dispose()
        {
            _server.Stop();
            GlobalData.Context = _previousContext;
            Environment.SetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR", _previousFolder);
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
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
            _gameThread.RunUntil(() => _events.Skip(seen).Any(e => e.EventType == ok || e.EventType == ok + 1));
            return _events.Skip(seen).First(e => e.EventType == ok || e.EventType == ok + 1);
        }

        string NewPlayer(BackEndManager backEnd, string name)
        {
            backEnd.Azure_RequestPlayerId();
            string id = (string)Await(BackEndEventType.Azure_RequestPlayerIdOk).EventData;
            backEnd.Azure_UpdatePlayerData(id, name, null, null, null, null);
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
            backEnd.SetClientCallback((sender, e) => { if (Environment.CurrentManagedThreadId == testThread) deliveredOnGameThread++; });

            Assert.Null(backEnd.Azure_GetPlayerId(true));
            Assert.True(backEnd.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk));
            BackEndEvent answer = Await(BackEndEventType.Azure_RequestPlayerIdOk);

            Assert.Equal(BackEndEventType.Azure_RequestPlayerIdOk, answer.EventType);
            Assert.Equal(1, deliveredOnGameThread);
            Assert.False(backEnd.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk));
            string id = (string)answer.EventData;
            Assert.False(string.IsNullOrEmpty(id));
            Assert.Equal(id, Settings.ReadSetting<string>("playerid", null));

            // The next run reuses the stored id without asking the server.
            BackEndManager nextRun = StartBackEnd(_url);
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
            Assert.Equal(1, ((ScorePositionData)Await(BackEndEventType.Azure_UpdateGameStatsOk).EventData).global_position);
            backEnd.Azure_UpdateGameStats(bob, 450, 3, 450, 3, 1, 1, null, null, null);
            Assert.Equal(1, ((ScorePositionData)Await(BackEndEventType.Azure_UpdateGameStatsOk).EventData).global_position);

            backEnd.Azure_RequestGlobalLeaderboardData(ann, 300);
            LeaderboardItemData[] rows = (LeaderboardItemData[])Await(BackEndEventType.Azure_RequestGlobalLeaderboardDataOk).EventData;

            Assert.Equal(new[] { "BOB", "ANN" }, rows.Select(r => r.name));
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.position));
            Assert.Equal(new[] { 450, 300 }, rows.Select(r => r.score));
            Assert.Equal(new[] { 3, 2 }, rows.Select(r => r.rewindCount));
            Assert.Equal(new[] { 0, 1 }, rows.Select(r => r.self));
        }

        [Fact]
        public void WithNoServerTheRequestEndsInItsFailEvent()
        {
            using TestGameThread gameThread = _gameThread.Enter();
            BackEndManager backEnd = StartBackEnd(TestGameThread.FreeLocalUrl());

            Assert.Null(backEnd.Azure_GetPlayerId(true));
            BackEndEvent answer = Await(BackEndEventType.Azure_RequestPlayerIdOk);

            Assert.Equal(BackEndEventType.Azure_RequestPlayerIdFail, answer.EventType);
            Assert.False(string.IsNullOrEmpty((string)answer.EventData));
            Assert.Null(backEnd.Azure_GetPlayerId(false));
            Assert.False(backEnd.IsRequestOngoing(BackEndEventType.Azure_RequestPlayerIdOk));
        }
    }
}
