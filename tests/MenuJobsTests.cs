using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameStateManagement;
using Microsoft.Xna.Framework;
using PlatformSupport;
using Xunit;

namespace Renlevan.Tests
{
    /// <summary>
    /// The menus after a crash, in the whole game started as the host starts it (a real window:
    /// run under Xvfb). The test plays from another thread and acts on the game's thread between
    /// frames, as the player's taps do: through the buttons' own tap handlers.
    /// </summary>
    [Collection("GraphicsDevice")]
    public class MenuJobsTests : IDisposable
    {
        readonly string _prefsFolder = Path.Combine(Path.GetTempPath(), "renlevan-menus-" + Guid.NewGuid().ToString("N"));
        RenlevanGameActivity _activity;
        RenlevanGameTemplate _game;

        /// <summary>
        /// A new player: fresh settings and no saved files, with a control scheme chosen and today's
        /// reward taken, so the game starts playing level 0 at once. The game runs on this thread
        /// (MonoGame's UI thread is the first one that used it); the script plays it from another
        /// and ends it.
        /// </summary>
        void Play(Action script)
        {
            DeleteSavedFiles();
            Environment.SetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR", _prefsFolder);
            GlobalData.RenlevanGame = null;
            _activity = new RenlevanGameActivity();
            GlobalData.Context = _activity;
            Settings.WriteSetting<int>("controlscheme", 0);
            Settings.WriteSetting<int>("lastrewardday", DateTime.Today.DayOfYear);
            // Earlier games left their GL contexts for the next game loop to delete, on a display
            // closed since (a crash): they are left alone.
            ((System.Collections.IList)typeof(Microsoft.Xna.Framework.Graphics.GraphicsDevice)
                .GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

            Exception failure = null;
            Thread player = new Thread(() =>
            {
                try
                {
                    WaitUntil(() => (_game = GlobalData.RenlevanGame as RenlevanGameTemplate) != null, 30);
                    WaitFor<MatoPeliScreen>(30);
                    script();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                if (_game != null)
                {
                    _activity.RunOnUiThread(() => _game.Exit());
                }
            });
            player.Start();
            try
            {
                Stubs.AndroidHost.Run(_activity);
            }
            finally
            {
                player.Join();
                GlobalData.RenlevanGame?.Dispose();
            }
            if (failure != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        public void Dispose()
        {
            DeleteSavedFiles();
            Environment.SetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR", null);
            if (Directory.Exists(_prefsFolder))
            {
                Directory.Delete(_prefsFolder, true);
            }
        }

        static void DeleteSavedFiles()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (string file in store.GetFileNames("*"))
                {
                    if (file.EndsWith(".xml") || file.StartsWith("stash_settings") || file.StartsWith("leaderboard_")) { store.DeleteFile(file); }
                }
            }
        }

        /// <summary>
        /// Runs the action on the game's thread between two frames and waits for it.
        /// </summary>
        T OnGame<T>(Func<T> action)
        {
            T result = default(T);
            Exception error = null;
            // Not disposed: a late answer must still find it.
            ManualResetEventSlim done = new ManualResetEventSlim();
            _activity.RunOnUiThread(() =>
            {
                try { result = action(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            Assert.True(done.Wait(30000), "the game thread did not answer");
            if (error != null) { throw new TargetInvocationException(error); }
            return result;
        }

        void WaitUntil(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    Assert.Fail("timed out; screens: " + (_game == null ? "none" : string.Join(", ",
                        OnGame(() => _game.screenManager.GetScreens()).Select(screen => screen.GetType().Name + (screen.IsActive ? " (active)" : "")))));
                }
                Thread.Sleep(100);
            }
        }

        GameScreen TopScreen()
        {
            return OnGame(() => _game.screenManager.GetScreens().LastOrDefault());
        }

        /// <summary>
        /// Waits until a screen of type T, other than the one given, is on top and shown.
        /// </summary>
        T WaitFor<T>(int seconds, GameScreen other = null) where T : GameScreen
        {
            T screen = null;
            WaitUntil(() => (screen = TopScreen() as T) != null && screen != other && screen.IsActive, seconds);
            return screen;
        }

        static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null) { return (T)field.GetValue(target); }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// The player taps a button whose tap handler is the named method of target.
        /// </summary>
        void Tap(object target, string handler, object sender = null)
        {
            OnGame(() => Call(target, handler, sender ?? target, null));
        }

        /// <summary>
        /// The device's Back button on a screen.
        /// </summary>
        void Back(GameScreen screen)
        {
            OnGame(() => Call(screen, "OnCancel"));
        }

        /// <summary>
        /// The game ends as the pause screen's "End Game" ends it.
        /// </summary>
        GameOverUIScreen EndGame()
        {
            MatoPeliScreen play = WaitFor<MatoPeliScreen>(30);
            OnGame(() => Call(play, "MenuExit", null, new MenuEvent(MenuEvent.MenuItem.Exit)));
            return WaitFor<GameOverUIScreen>(10);
        }

        [Fact]
        public void ACrashOffersARewindForFruitOrTheStoreWhenShortAndGivingUpEndsTheGame()
        {
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(5);
                IGameState gameState = (IGameState)_game.Services.GetService(typeof(IGameState));

                // Nobody steers: the snake runs into the wall. The first rewind costs 5 fruit (the game
                // gives 100, and the snake may eat some on its way).
                RewindUIScreen rewind = WaitFor<RewindUIScreen>(60);
                int fruit = OnGame(() => gameState.GetCurrencyBalance());
                WaitUntil(() => OnGame(() => Field<bool>(Field<object>(rewind, "_rewindButton"), "_enabled")), 5);
                Tap(rewind, "PurchaseButton_Tapped");
                Assert.Equal(fruit - 5, OnGame(() => gameState.GetCurrencyBalance()));
                Assert.Equal(Snake.State.Rewinding, OnGame(() => Field<Snake>(play, "_snake").GetState()));

                // The next rewind costs 10; short of fruit, the store opens for the missing ones, and
                // nothing is paid.
                OnGame(() => Call(Field<object>(play, "_scoreHandler"), "SetFruit", 4));
                RewindUIScreen second = WaitFor<RewindUIScreen>(30, rewind);
                fruit = OnGame(() => gameState.GetCurrencyBalance());
                Assert.InRange(fruit, 4, 9);
                WaitUntil(() => OnGame(() => Field<bool>(Field<object>(second, "_rewindButton"), "_enabled")), 5);
                Tap(second, "PurchaseButton_Tapped");
                GameScreen store = TopScreen();
                Assert.Equal("StashUIScreen", store.GetType().Name);
                Assert.Equal(10 - fruit, Field<int>(store, "_missingFruit"));
                Assert.Equal(fruit, OnGame(() => gameState.GetCurrencyBalance()));
                Assert.Equal(Snake.State.Crashed, OnGame(() => Field<Snake>(play, "_snake").GetState()));

                Back(store);
                WaitFor<RewindUIScreen>(5);
                Tap(second, "CancelButton_Tapped");
                WaitFor<GameOverUIScreen>(5);
            });
        }

        [Fact]
        public void GameOverOpensEachMenuTogglesSoundsAndReplays()
        {
            Play(() =>
            {
                GameOverUIScreen over = EndGame();

                foreach (var (handler, screen) in new[] {
                    ("LeaderboardButton_Tapped", "LeaderboardUIScreen"), ("StashButton_Tapped", "StashUIScreen"),
                    ("LevelButton_Tapped", "LevelUIScreen"), ("CreditsButton_Tapped", "CreditsUIScreen"),
                    ("SettingsButton_Tapped", "SettingsUIScreen") })
                {
                    Tap(over, handler);
                    GameScreen opened = TopScreen();
                    Assert.Equal(screen, opened.GetType().Name);
                    Back(opened);
                    WaitFor<GameOverUIScreen>(5);
                }

                IAudioPolicy audio = (IAudioPolicy)_game.Services.GetService(typeof(IAudioPolicy));
                Tap(over, "SoundsButton_Tapped");
                Assert.False(OnGame(() => audio.IsAudioTypeEnabled(AudioType.Master)));
                Tap(over, "SoundsButton_Tapped");
                Assert.True(OnGame(() => audio.IsAudioTypeEnabled(AudioType.Master)));

                MatoPeliScreen old = (MatoPeliScreen)OnGame(() => _game.screenManager.GetScreens()[0]);
                Tap(over, "PlayButton_Tapped");
                WaitFor<MatoPeliScreen>(30, old);
                Assert.Single(OnGame(() => _game.screenManager.GetScreens()));
            });
        }

        [Fact]
        public void LockedLevelStaysLockedBoughtMissionsUnlockTheNextWhichThenPlays()
        {
            Play(() =>
            {
                IGameState gameState = (IGameState)_game.Services.GetService(typeof(IGameState));
                GameOverUIScreen over = EndGame();
                OnGame(() => { gameState.SetCurrency(1000); return 0; });
                Tap(over, "LevelButton_Tapped");
                LevelUIScreen levels = WaitFor<LevelUIScreen>(5);
                UIContainer list = Field<UIContainer>(levels, "_levelContainer");
                UILevelButton second = (UILevelButton)list.GetChild(1);

                // Level 1 is locked: tapping it starts nothing.
                Tap(second, "LevelTitle_Tapped");
                Assert.Same(levels, TopScreen());
                Assert.Equal(0, OnGame(() => gameState.GetCurrentlyPlayingLevel()));

                // The level's missions are bought with fruit; the next level is then unlocked.
                object missions = _game.Services.GetService(typeof(MissionManager).GetInterface("Renlevan.IMissionManager"));
                int price = OnGame(() => (int)Call(missions, "GetActiveMissionsPrice"));
                UIMissionContainer missionContainer = Field<UIMissionContainer>(levels, "_missionContainer");
                Tap(missionContainer, "PurchaseButton_Tapped");
                Tap(Assert.IsType<PurchaseUIScreen>(TopScreen()), "PurchaseButton_Tapped");
                Assert.Equal(1000 - price, OnGame(() => gameState.GetCurrencyBalance()));
                Assert.True(OnGame(() => (bool)Call(missions, "IsAllActiveMissionsCompleted")));
                Tap(missionContainer, "UnlockButton_Tapped");
                Assert.Equal(1, OnGame(() => gameState.GetLastUnlockedLevel()));
                ILevelManager levelManager = (ILevelManager)_game.Services.GetService(typeof(ILevelManager));
                Assert.Equal(levelManager.GetLevel(1).Mission0Id, OnGame(() => ((Mission)Call(missions, "GetActiveMission", 0)).Id));

                Tap(second, "LevelTitle_Tapped");
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(30);
                Assert.Equal(1, OnGame(() => gameState.GetCurrentlyPlayingLevel()));
                Assert.Equal(1, Field<Level>(play, "_level").Id);
            });
        }
    }
}
