using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using PlatformSupport;
using Xunit;

namespace Renlevan.Tests
{
    /// <summary>
    /// The first screens, playing and pausing, in the whole game started as the host starts it
    /// (RenlevanGameActivity through Stubs.AndroidHost) on the test's thread, played from another
    /// (a real window: run under Xvfb). A finger on the screen is a touch given to the game window's
    /// touch panel; a button is tapped through its own tap handler.
    /// </summary>
    [Collection("GraphicsDevice")]
    public class GameJobsTests : IDisposable
    {
        readonly string _prefsFolder = Path.Combine(Path.GetTempPath(), "renlevan-gamejobs-" + Guid.NewGuid().ToString("N"));
        RenlevanGameActivity _activity;
        RenlevanGameTemplate _game;

        public GameJobsTests()
        {
            DeleteSavedFiles();
            Environment.SetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR", _prefsFolder);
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
        /// Starts the app with the settings as they are (a new player: none) and plays the script
        /// once the game screen is up; the game is ended afterwards.
        /// </summary>
        void Play(Action script)
        {
            GlobalData.RenlevanGame = null;
            _game = null;
            _activity = new RenlevanGameActivity();
            Exception failure = null;
            Thread player = new Thread(() =>
            {
                try
                {
                    WaitUntil(() => (_game = GlobalData.RenlevanGame as RenlevanGameTemplate) != null, 30);
                    WaitUntil(() => Screens().OfType<MatoPeliScreen>().Any(), 60);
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

        /// <summary>A player who has chosen the Tap control and had today's reward: the game starts at once.</summary>
        static void ReturningPlayer()
        {
            GlobalData.Context = new RenlevanGameActivity();
            Settings.WriteSetting<int>("controlscheme", 0);
            Settings.WriteSetting<int>("lastrewardday", DateTime.Today.DayOfYear);
        }

        T OnGame<T>(Func<T> action)
        {
            T result = default(T);
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                _activity.RunOnUiThread(() =>
                {
                    try { result = action(); }
                    catch (Exception e) { error = e; }
                    done.Set();
                });
                Assert.True(done.Wait(30000), "the game thread did not answer");
            }
            if (error != null) { throw new TargetInvocationException(error); }
            return result;
        }

        static void WaitUntil(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }

        GameScreen[] Screens()
        {
            return OnGame(() => _game.screenManager.GetScreens());
        }

        /// <summary>Waits until a screen of type T is on top and shown.</summary>
        T WaitFor<T>(int seconds) where T : GameScreen
        {
            T screen = null;
            WaitUntil(() => (screen = Screens().LastOrDefault() as T) != null && screen.IsActive, seconds);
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

        static int ScoreValue(MatoPeliScreen play, string name)
        {
            object score = Field<object>(play, "_scoreHandler");
            return (int)score.GetType().GetProperty(name).GetValue(score);
        }

        /// <summary>The player taps a button: its client event, wired by its screen, is raised.</summary>
        void Tap(object screen, string button)
        {
            object component = Field<object>(screen, button);
            OnGame(() => typeof(UIComponent).GetMethod("SendGestureEvent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, new object[] { GestureType.Tap, 0f }));
        }

        /// <summary>A finger on the window at a point: pressed in one frame, lifted in a later one.</summary>
        void Touch(Vector2 position)
        {
            object touchPanel = OnGame(() => typeof(GameWindow).GetField("TouchPanelState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_game.Window));
            MethodInfo addEvent = typeof(TouchPanelState).GetMethod("AddEvent", BindingFlags.Instance | BindingFlags.NonPublic,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
            OnGame(() => addEvent.Invoke(touchPanel, new object[] { 1, TouchLocationState.Pressed, position, false }));
            OnGame(() => addEvent.Invoke(touchPanel, new object[] { 1, TouchLocationState.Released, position, false }));
        }

        T Service<T>()
        {
            return (T)_game.Services.GetService(typeof(T));
        }

        /// <summary>The player taps the pause button, in the screen's top left corner.</summary>
        PauseUIScreen TapPauseButton(MatoPeliScreen play)
        {
            Rectangle area = Field<Rectangle>(Field<PauseButton>(play, "_pauseButton"), "_buttonArea");
            Touch(OnGame(() => ((Camera2D)GlobalData.Camera).NativeToPlatform(area.Center.ToVector2())));
            return WaitFor<PauseUIScreen>(10);
        }

        /// <summary>The snake eats a point fruit put right in its way.</summary>
        void EatAFruit(MatoPeliScreen play)
        {
            Snake snake = Field<Snake>(play, "_snake");
            int score = OnGame(() => ScoreValue(play, "Score"));
            OnGame(() => Field<Fruits>(play, "_fruits").AddFruit(FruitType.Point, snake.GetNextHeadObject().GridPosition, 10000));
            WaitUntil(() => OnGame(() => ScoreValue(play, "Score")) > score, 10);
        }

        /// <summary>The window loses or gets back its focus: the app leaves or comes back.</summary>
        void SetWindowFocus(bool focused)
        {
            object platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_game);
            OnGame(() => platform.GetType().GetProperty("IsActive").GetSetMethod(true).Invoke(platform, new object[] { focused }));
        }

        [Fact]
        public void FirstLaunchAsksForTheControlAndThePickIsSavedAndStartsTheGame()
        {
            GlobalData.Context = new RenlevanGameActivity();
            Settings.WriteSetting<int>("lastrewardday", DateTime.Today.DayOfYear);
            Play(() =>
            {
                // The game screen waits under the popup, its snake still at the start.
                SelectControlScreen select = WaitFor<SelectControlScreen>(30);
                MatoPeliScreen play = (MatoPeliScreen)Screens()[0];
                Snake snake = Field<Snake>(play, "_snake");
                Func<Point> head = () => OnGame(() => Field<MatoObject>(snake, "_headObject").GridPosition);
                Point start = head();

                Tap(select, "_swipeControlButton");
                Assert.Equal(1, Settings.ReadSetting<int>("controlscheme", -1));
                Assert.Equal(start, head());
                Tap(select, "_okButton");
                WaitFor<MatoPeliScreen>(10);
                Assert.Equal(SnakeController.Scheme.Swipe, OnGame(() => Field<SnakeController.Scheme>(Field<SnakeController>(play, "_snakeController"), "_controlScheme")));
                WaitUntil(() => head() != start, 30);
            });
        }

        [Fact]
        public void TheSnakeTurnsByTheTapControlEatsScoresGrowsAndCrashes()
        {
            ReturningPlayer();
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(5);
                Snake snake = Field<Snake>(play, "_snake");
                WaitUntil(() => OnGame(() => snake.GetState() == Snake.State.Alive && snake.Length > 0), 30);

                // A touch on the left of the screen turns the snake heading down to its left.
                Func<Point> head = () => OnGame(() => Field<MatoObject>(snake, "_headObject").GridPosition);
                Point start = head();
                Touch(new Vector2(1, _game.GraphicsDevice.Viewport.Height / 2));
                WaitUntil(() => head().X < start.X, 10);

                // A point fruit right in its way is eaten: a point, a fruit and a square of growth.
                int score = OnGame(() => ScoreValue(play, "Score"));
                int fruit = OnGame(() => ScoreValue(play, "Fruit"));
                int target = OnGame(() => snake.TargetLength);
                EatAFruit(play);
                Assert.Equal(score + 1, OnGame(() => ScoreValue(play, "Score")));
                Assert.Equal(fruit + 1, OnGame(() => ScoreValue(play, "Fruit")));
                Assert.Equal(target + 1, OnGame(() => snake.TargetLength));

                // Nobody steers on: it runs into the left wall, and a popup of the crash comes up.
                WaitUntil(() => OnGame(() => snake.GetState()) == Snake.State.Crashed, 30);
                WaitUntil(() => Screens().Last() is RewindUIScreen || Screens().Last() is GameOverUIScreen, 30);
            });
        }

        [Fact]
        public void PauseButtonAndTheAppLeavingPauseTheGameWhichResumesEndsAndKeepsSettingsAndSounds()
        {
            ReturningPlayer();
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(5);
                Snake snake = Field<Snake>(play, "_snake");
                WaitUntil(() => OnGame(() => snake.GetState()) == Snake.State.Alive, 30);

                PauseUIScreen pause = TapPauseButton(play);
                Tap(pause, "_backButton");
                WaitFor<MatoPeliScreen>(10);
                Point at = OnGame(() => Field<MatoObject>(snake, "_headObject").GridPosition);
                WaitUntil(() => OnGame(() => Field<MatoObject>(snake, "_headObject").GridPosition) != at, 10);

                // The app leaves: paused and saved; it comes back to the game behind the pause popup.
                SetWindowFocus(false);
                WaitUntil(() => Screens().Last() is PauseUIScreen, 10);
                SetWindowFocus(true);
                pause = WaitFor<PauseUIScreen>(30);
                Assert.IsType<MatoPeliScreen>(Screens()[0]);

                IAudioPolicy audio = Service<IAudioPolicy>();
                Tap(pause, "_soundsButton");
                Assert.False(OnGame(() => audio.IsAudioTypeEnabled(AudioType.Master)));
                Tap(pause, "_settingsButton");
                Assert.IsType<SettingsUIScreen>(Screens().Last());
                OnGame(() => typeof(SettingsUIScreen).GetMethod("OnCancel", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Screens().Last(), null));
                WaitFor<PauseUIScreen>(10);
                Tap(pause, "_exitButton");
                WaitFor<GameOverUIScreen>(10);
            });
        }

        [Fact]
        public void FruitScoreUnlockedLevelMissionsAndSettingsAreKeptOverARestart()
        {
            ReturningPlayer();
            int fruit = 0, score = 0, fruitsForMission = 0;
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(5);
                WaitUntil(() => OnGame(() => Field<Snake>(play, "_snake").GetState() == Snake.State.Alive && Field<Snake>(play, "_snake").Length > 0), 30);
                EatAFruit(play);
                OnGame(() => Service<IGameState>().UnlockLevel(1));
                PauseUIScreen pause = TapPauseButton(play);
                Tap(pause, "_soundsButton");
                Tap(pause, "_exitButton");
                WaitFor<GameOverUIScreen>(10);
                fruit = OnGame(() => Service<IGameState>().GetCurrencyBalance());
                score = OnGame(() => ScoreValue(play, "Score"));
                fruitsForMission = OnGame(() => Service<IMissionManager>().GetActiveMission(0).CurrentCounters[Mission.Action.FruitCollected]);
            });
            Assert.True(fruit > 100);

            // The app again, from what the first run left in the settings and the saved files.
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(30);
                Assert.Equal(fruit, OnGame(() => ScoreValue(play, "Fruit")));
                Assert.Equal(score, OnGame(() => Service<ILeaderboardManager>().GetHighScore()));
                Assert.True(OnGame(() => Service<IGameState>().IsLevelUnlocked(1)));
                Assert.Equal(fruitsForMission, OnGame(() => Service<IMissionManager>().GetActiveMission(0).CurrentCounters[Mission.Action.FruitCollected]));
                Assert.False(OnGame(() => Service<IAudioPolicy>().IsAudioTypeEnabled(AudioType.Master)));
                Assert.Equal(SnakeController.Scheme.TapSnakeHead, OnGame(() => Field<SnakeController.Scheme>(Field<SnakeController>(play, "_snakeController"), "_controlScheme")));
            });
        }
    }
}
