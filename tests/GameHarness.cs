global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.IO.IsolatedStorage;
global using System.Linq;
global using System.Reflection;
global using System.Threading;
global using GameStateManagement;
global using Microsoft.Xna.Framework;
global using PlatformSupport;
global using Xunit;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;

namespace Renlevan.Tests
{
    /// <summary>
    /// A test on the Android host stand-in: the shared preferences in a temporary folder, a new
    /// activity as GlobalData.Context (both process-wide) and no saved files; put back afterwards.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        readonly string _prefsFolder = Path.Combine(Path.GetTempPath(), "renlevan-tests-" + Guid.NewGuid().ToString("N"));
        readonly string _previousFolder = Environment.GetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR");
        readonly object _previousContext = GlobalData.Context;

        protected HostTest()
        {
            Environment.SetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR", _prefsFolder);
            GlobalData.Context = new AndroidGameActivity();
            DeleteSavedFiles();
        }

        public virtual void Dispose()
        {
            DeleteSavedFiles();
            GlobalData.Context = _previousContext;
            Environment.SetEnvironmentVariable("ANDROID_SHARED_PREFS_DIR", _previousFolder);
            if (Directory.Exists(_prefsFolder))
            {
                Directory.Delete(_prefsFolder, true);
            }
        }

        /// <summary>The files the game saves in isolated storage: its state, missions, stash and top lists.</summary>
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

        protected static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Static);
                if (field != null) { return (T)field.GetValue(target); }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        protected static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>A screen's tab: the index-th labelled button of its rotation list.</summary>
        protected static UIGraphicLabelButton TabButton(GameScreen screen, int index)
        {
            return Field<List<UIComponent>>(screen, "_rotationList").OfType<UIGraphicLabelButton>().ElementAt(index);
        }

        /// <summary>The stash screen's item of that id, as shown in its list.</summary>
        protected static UIStashItem ShownItem(GameScreen stash, string itemId)
        {
            UIContainer items = Field<UIContainer>(stash, "_itemContainer");
            for (int i = 0; items.GetChild(i) != null; i++)
            {
                if (items.GetChild(i) is UIStashItem item && item.ItemId == itemId) { return item; }
            }
            throw new InvalidOperationException(itemId + " is not shown");
        }
    }

    /// <summary>
    /// The whole game started as the host starts it (RenlevanGameActivity through Stubs.AndroidHost)
    /// on the test's thread, played from another thread (a real window: run
    /// under Xvfb). The test acts on the game's thread between frames, as the player's taps do.
    /// </summary>
    public abstract class GameHarness : HostTest
    {
        protected RenlevanGameActivity _activity;
        protected RenlevanGameTemplate _game;

        /// <summary>A player who has chosen the Tap control and had today's reward: the game starts at once.</summary>
        protected static void ReturningPlayer()
        {
            Settings.WriteSetting<int>("controlscheme", 0);
            Settings.WriteSetting<int>("lastrewardday", DateTime.Today.DayOfYear);
        }

        /// <summary>
        /// Starts the app with the settings as they are and plays the script once the game screen is
        /// there; the game is ended afterwards. The game runs on this thread (MonoGame's UI thread is
        /// the first one that used it).
        /// </summary>
        protected void Play(Action script)
        {
            GlobalData.RenlevanGame = null;
            _game = null;
            _activity = new RenlevanGameActivity();
            Exception failure = null;
            Thread player = new Thread(() =>
            {
                try
                {
                    WaitUntil(() => (_game = GlobalData.RenlevanGame as RenlevanGameTemplate) != null && _game.screenManager != null, 30);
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

        /// <summary>Runs the action on the game's thread between two frames and waits for it.</summary>
        protected T OnGame<T>(Func<T> action)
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

        protected void WaitUntil(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    Assert.Fail("timed out; screens: " + (_game?.screenManager == null ? "none" : string.Join(", ",
                        Screens().Select(screen => screen.GetType().Name + (screen.IsActive ? " (active)" : "")))));
                }
                Thread.Sleep(100);
            }
        }

        protected GameScreen[] Screens()
        {
            return OnGame(() => _game.screenManager.GetScreens());
        }

        protected GameScreen TopScreen()
        {
            return Screens().LastOrDefault();
        }

        /// <summary>Waits until a screen of type T, other than the one given, is on top and shown.</summary>
        protected T WaitFor<T>(int seconds, GameScreen other = null) where T : GameScreen
        {
            T screen = null;
            WaitUntil(() => (screen = TopScreen() as T) != null && screen != other && screen.IsActive, seconds);
            return screen;
        }

        protected T Service<T>()
        {
            return (T)_game.Services.GetService(typeof(T));
        }

        private protected static ScoreDisplay Scores(MatoPeliScreen play)
        {
            return Field<ScoreDisplay>(play, "_scoreHandler");
        }

        /// <summary>The player taps a button whose tap handler is the named method of target.</summary>
        protected void Tap(object target, string handler, object sender = null)
        {
            OnGame(() => Call(target, handler, sender ?? target, null));
        }

        /// <summary>The device's Back button on a screen.</summary>
        protected void Back(GameScreen screen)
        {
            OnGame(() => Call(screen, "OnCancel"));
        }

        /// <summary>The game ends as the pause screen's "End Game" ends it.</summary>
        protected GameOverUIScreen EndGame()
        {
            MatoPeliScreen play = WaitFor<MatoPeliScreen>(60);
            OnGame(() => Call(play, "MenuExit", null, new MenuEvent(MenuEvent.MenuItem.Exit)));
            return WaitFor<GameOverUIScreen>(10);
        }
    }

    /// <summary>A game with a window and a GraphicsDevice (run under Xvfb), one update per frame as in the game.</summary>
    public class TestGame : Game
    {
        public TestGame()
        {
            new GraphicsDeviceManager(this);
            IsFixedTimeStep = false;
            Content.RootDirectory = "Android/Assets/Content";
        }
    }

    /// <summary>
    /// The game thread of a test: work posted to it (back end, social and store events) runs when the
    /// test pumps it.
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
}
