/*
 * Drives a real ScreenManager inside a TestGame one frame at a time and checks the order in which
 * it calls into its screens. LogScreen appends "name event" lines to a static log, counts cancels,
 * and can opt out of being covered. The constructor clears that log, registers an IScreenFactory
 * service, adds the manager as a component and runs a first frame. Tests then add screens and
 * either run a fixed number of frames or poll with a 5-second limit. Escape presses are faked by
 * editing Keyboard's private static key list, and Dispose releases the key again.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Renlevan.Tests
{
    /// <summary>
    /// The screen system in a running game (a real window and GraphicsDevice: run under Xvfb).
    /// </summary>
    [Collection("GraphicsDevice")]
    public class ScreenManagerTests : IDisposable
    {
        /// <summary>
        /// A screen that records what the screen system does to it in a log shared by all.
        /// </summary>
        public class LogScreen : PhoneScreen
        {
            /// <summary>
            /// One list shared by every LogScreen across all tests; the test constructor clears it
            /// so that each test sees only its own entries.
            /// </summary>
            public static List<string> Log = new List<string>();
            public string Name = "screen";
            /// <summary>
            /// Incremented by OnCancel; the Escape test uses it to count how many times the back
            /// action fired.
            /// </summary>
            public int Cancels;
            /// <summary>
            /// Taken from the latest Update, so it reflects the most recent frame only.
            /// </summary>
            public bool LastOtherScreenHasFocus;
            // Like the playfield: stays shown under the screens above it.
            public bool StaysShown;

            public LogScreen() : base(true) { }

            /// <summary>
            /// The serializable flag decides whether Activate brings the screen back after
            /// Deactivate. An off time of zero lets ExitScreen remove the screen without waiting
            /// for a frame.
            /// </summary>
            public LogScreen(string name, bool serializable, double offSeconds, GestureType gestures) : base(true)
            {
                Name = name;
                IsSerializable = serializable;
                TransitionOffTime = TimeSpan.FromSeconds(offSeconds);
                EnabledGestures = gestures;
            }

            /// <summary>
            /// Write-only; the Escape test shows that clearing it stops Escape from reaching
            /// OnCancel.
            /// </summary>
            public bool BackEnabled { set { _backButtonEnabled = value; } }

            public override void Activate(bool instancePreserved) { Log.Add(Name + " Activate " + instancePreserved); }
            public override void Deactivate() { Log.Add(Name + " Deactivate"); }
            public override void Unload() { Log.Add(Name + " Unload"); }
            public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
            {
                // With StaysShown, the base class is told the screen is never covered, while
                // otherScreenHasFocus still passes through unchanged.
                base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen && !StaysShown);
                LastOtherScreenHasFocus = otherScreenHasFocus;
            }
            public override void HandleInput(GameTime gameTime, InputState input)
            {
                // Logs whether a non-null InputState arrived before the base class handles it, so
                // tests can tell which screen received the input.
                Log.Add(Name + " HandleInput " + (input != null));
                base.HandleInput(gameTime, input);
            }
            protected override void OnCancel() { Cancels++; }
            public override void PreDraw(GameTime gameTime) { Log.Add(Name + " PreDraw"); }
            public override void Draw(GameTime gameTime)
            {
                // Logs whether no render target is bound at draw time; the first test expects
                // True.
                Log.Add(Name + " Draw " + (ScreenManager.GraphicsDevice.GetRenderTargets().Length == 0));
            }
        }

        readonly TestGame _game;
        readonly ScreenManager _screenManager;

        public ScreenManagerTests()
        {
            // Log is static and survives earlier tests, so it is cleared before any screen can
            // write to it.
            LogScreen.Log.Clear();
            _game = new TestGame();
            _game.Services.AddService(typeof(IScreenFactory), new ScreenFactory());
            _screenManager = new ScreenManager(_game);
            _game.Components.Add(_screenManager);
            // One frame before any test step lets the game initialise its components, including
            // the screen manager.
            _game.RunOneFrame();
        }

        public void Dispose()
        {
            // Keyboard's key list is static, so an Escape left held here would still be down in
            // the next test.
            SetEscape(false);
            _game.Dispose();
        }

        void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) { _game.RunOneFrame(); }
        }

        /// <summary>Adds the screen for player one and runs a frame.</summary>
        LogScreen Shown(LogScreen screen)
        {
            _screenManager.AddScreen(screen, PlayerIndex.One);
            RunFrames(1);
            return screen;
        }

        /// <summary>Runs frames while the condition holds, 5 s at most.</summary>
        void RunFramesWhile(Func<bool> condition)
        {
            // Wall-clock limit: the loop stops when the condition fails or after 5 s, whichever
            // comes first, and callers assert afterwards.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (condition() && DateTime.Now < end) { RunFrames(1); }
        }

        /// <summary>
        /// Holds the Escape key down or lets it go, as the window's key events do.
        /// </summary>
        static void SetEscape(bool down)
        {
            // Reaches the private static key list that Keyboard.GetState reads; this relies on the
            // field name "_keys".
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Removing first keeps at most one Escape entry, however often the key is set down.
            keys.Remove(Keys.Escape);
            if (down) { keys.Add(Keys.Escape); }
        }

        [Fact]
        public void AddedScreenIsActivatedGetsInputAndDrawsAfterPreDraw()
        {
            LogScreen screen = Shown(new LogScreen("a", true, 0, GestureType.Tap));

            // After one frame a new screen is activated as not preserved, receives non-null input,
            // and has PreDraw run before Draw with no render target bound.
            Assert.Equal(new[] { "a Activate False", "a HandleInput True", "a PreDraw", "a Draw True" }, LogScreen.Log);
            Assert.True(screen.IsActive);
            Assert.Equal(PlayerIndex.One, screen.ControllingPlayer);
            Assert.NotNull(_screenManager.Font);
        }

        [Fact]
        public void PopupAboveTakesTheInputAndTheGestures()
        {
            LogScreen below = new LogScreen("below", true, 0, GestureType.Tap) { StaysShown = true };
            LogScreen popup = new LogScreen("popup", false, 0, GestureType.Flick | GestureType.Hold);
            _screenManager.AddScreen(below, PlayerIndex.One);
            // A null controlling player and no serialization, like a popup.
            _screenManager.AddScreen(popup, null);
            RunFrames(2);

            // The lower screen receives no input while the popup is above it, even though
            // StaysShown keeps it from being covered.
            Assert.DoesNotContain("below HandleInput True", LogScreen.Log);
            Assert.Contains("popup HandleInput True", LogScreen.Log);
            Assert.True(below.LastOtherScreenHasFocus);
            Assert.False(below.IsActive);
            Assert.Equal(GestureType.Flick | GestureType.Hold, TouchPanel.EnabledGestures);

            // The popup goes at once (no off-transition): the screen below has the input and gestures again.
            popup.ExitScreen();
            // Checked without running a frame: with a zero off time, the gestures switch back as
            // soon as ExitScreen is called.
            Assert.Equal(GestureType.Tap, TouchPanel.EnabledGestures);
            RunFrames(1);
            Assert.Contains("below HandleInput True", LogScreen.Log);
        }

        [Fact]
        public void ExitScreenRemovesTheScreenAfterItsTransition()
        {
            LogScreen screen = Shown(new LogScreen("a", true, 0.2, GestureType.None));

            screen.ExitScreen();
            // With a 0.2 s off time, one frame is not enough to end the transition, so the screen
            // stays in the list and is not unloaded.
            RunFrames(1);
            Assert.Contains(screen, _screenManager.GetScreens());
            Assert.DoesNotContain("a Unload", LogScreen.Log);

            // Polls until the transition ends and the manager removes and unloads the screen.
            RunFramesWhile(() => _screenManager.GetScreens().Length > 0);
            Assert.Empty(_screenManager.GetScreens());
            Assert.Contains("a Unload", LogScreen.Log);
        }

        [Fact]
        public void EscapeCallsOnCancelOnlyWhileBackIsEnabled()
        {
            LogScreen screen = Shown(new LogScreen("a", true, 0, GestureType.None));

            SetEscape(true);
            // Escape held for three frames gives one cancel, so a held key counts once and not
            // once per frame.
            RunFrames(3);
            Assert.Equal(1, screen.Cancels);

            SetEscape(false);
            // Releasing the key for a frame makes the next Escape a fresh press.
            RunFrames(1);
            screen.BackEnabled = false;
            SetEscape(true);
            RunFrames(1);
            // That fresh press arrives with back disabled, so the count stays at one.
            Assert.Equal(1, screen.Cancels);
        }

        [Fact]
        public void LoadingScreenBringsItsScreensInOnceTheOthersAreGone()
        {
            LogScreen old = Shown(new LogScreen("old", true, 0.3, GestureType.None));

            LogScreen next = new LogScreen("next", true, 0, GestureType.None);
            LoadingScreen.Load(_screenManager, true, PlayerIndex.One, next);
            RunFrames(1);
            // After one frame, the screen to load is not yet in the list while the old screen is
            // still transitioning off for 0.3 s.
            Assert.DoesNotContain(next, _screenManager.GetScreens());

            RunFramesWhile(() => !LogScreen.Log.Contains("next Activate False"));

            // The old screen is unloaded before the new one is activated.
            Assert.True(LogScreen.Log.IndexOf("old Unload") < LogScreen.Log.IndexOf("next Activate False"));
            // Only the loaded screen remains, so the loading screen has removed itself as well.
            Assert.Equal(new GameScreen[] { next }, _screenManager.GetScreens());
            Assert.Equal(PlayerIndex.One, next.ControllingPlayer);
        }

        [Fact]
        public void DeactivateThenActivateBringsBackTheSerializableScreens()
        {
            LogScreen game = new LogScreen("game", true, 0, GestureType.None);
            LogScreen popup = new LogScreen("popup", false, 0, GestureType.None);
            // Player Two is used so that the restored screen's controlling player can be told
            // apart from the default.
            _screenManager.AddScreen(game, PlayerIndex.Two);
            _screenManager.AddScreen(popup, null);
            RunFrames(1);

            _screenManager.Deactivate();
            Assert.Contains("game Deactivate", LogScreen.Log);
            Assert.Contains("popup Deactivate", LogScreen.Log);

            // Activate returns true and rebuilds only the serializable screen, as a new LogScreen
            // that keeps player Two. Both original instances are unloaded.
            Assert.True(_screenManager.Activate(false));
            GameScreen[] screens = _screenManager.GetScreens();
            Assert.Single(screens);
            Assert.IsType<LogScreen>(screens[0]);
            Assert.NotSame(game, screens[0]);
            Assert.Equal(PlayerIndex.Two, screens[0].ControllingPlayer);
            Assert.Contains("game Unload", LogScreen.Log);
            Assert.Contains("popup Unload", LogScreen.Log);

            // What was saved comes back once only.
            Assert.False(_screenManager.Activate(false));
        }
    }
}
