// Stands in for MonoGame's Android host (MonoGame.Framework.Android: AndroidGameActivity and
// Game.Activity). As on Android, the activity puts the game's View into Game.Services, is started and
// resumed once before the graphics device is created, leaves and comes back with the window's focus
// (the surface, and with it the device's resources, is lost meanwhile) and is destroyed when the
// window closes. Its UI thread is the game thread: work posted to it runs in the game's Update.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Views;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Activity
    {
        enum State { Created, Resumed, Stopped, Destroyed }

        static AndroidGameActivity current;
        Game game;
        State state;

        public AndroidGameActivity ()
        {
            current = this;
        }

        /// <summary>The running activity: the last one created.</summary>
        internal static AndroidGameActivity Current {
            get { return current; }
        }

        /// <summary>The game the running activity hosts, once it has read Game.Activity.</summary>
        internal static Game CurrentGame {
            get { return current == null ? null : current.game; }
        }

        /// <summary>
        /// Called when the game reads Game.Activity: the first time a game does so (in its constructor),
        /// the activity joins it as MonoGame's Android host does.
        /// </summary>
        internal void Attach ()
        {
            Game instance = (Game) typeof (Game).GetProperty ("Instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue (null);
            if (instance == null || instance == game)
                return;
            game = instance;
            state = State.Created;
            game.Services.AddService (typeof (View), new View (this));
            // The mouse is the touch screen (the touch panel exists once the game's window does).
            TouchPanel.EnableMouseTouchPoint = true;
            TouchPanel.EnableMouseGestures = true;
            MouseTouch.Watch ();
            game.Components.Add (new UiThreadPump (game, this));
            // Started and resumed once, before the device is created; if the game has made its device
            // already, before its components are initialized.
            GraphicsDeviceManager graphics = game.Services.GetService (typeof (IGraphicsDeviceManager)) as GraphicsDeviceManager;
            if (graphics != null) {
                // Full screen on Android is the device's screen itself: no display mode is changed.
                graphics.HardwareModeSwitch = false;
                // There is no window manager here to make a window full screen: the window takes the screen's size.
                if (graphics.GraphicsDevice == null)
                    graphics.PreparingDeviceSettings += (sender, e) => {
                        Start ();
                        FillScreen (graphics, e.GraphicsDeviceInformation.PresentationParameters);
                    };
            }
            // MonoGame deletes a disposed device's GL context at its game's next frame; the contexts of games
            // closed before this one went with their SDL session, and deleting them now would crash (the
            // tests start several games in one process).
            ((System.Collections.Generic.List<IntPtr>) typeof (GraphicsDevice).GetField ("_disposeContexts", BindingFlags.Static | BindingFlags.NonPublic).GetValue (null)).Clear ();
            game.Deactivated += (sender, e) => Leave ();
            game.Activated += (sender, e) => ComeBack ();
            game.Exiting += (sender, e) => Destroy ();
        }

        void Start ()
        {
            if (state != State.Created)
                return;
            PerformStart ();
            PerformResume ();
            state = State.Resumed;
        }

        static void FillScreen (GraphicsDeviceManager graphics, PresentationParameters parameters)
        {
            if (!graphics.IsFullScreen)
                return;
            parameters.IsFullScreen = false;
            parameters.BackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            parameters.BackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
        }

        /// <summary>The window lost its focus: the app leaves the screen.</summary>
        void Leave ()
        {
            if (state != State.Resumed)
                return;
            OnWindowFocusChanged (false);
            PerformPause ();
            PerformStop ();
            state = State.Stopped;
        }

        /// <summary>The window has its focus again: the app comes back, on a new surface.</summary>
        void ComeBack ()
        {
            if (state != State.Stopped)
                return;
            if (game.GraphicsDevice != null)
                game.GraphicsDevice.ResourcesLost = true;
            PerformRestart ();
            PerformStart ();
            PerformResume ();
            state = State.Resumed;
            OnWindowFocusChanged (true);
        }

        /// <summary>The window closes: the app is finished.</summary>
        void Destroy ()
        {
            if (state == State.Resumed) {
                PerformPause ();
                PerformStop ();
            }
            if (state != State.Destroyed)
                PerformDestroy ();
            state = State.Destroyed;
        }

        /// <summary>Runs on the game thread every update: the work posted to the UI thread, and the Back button (Escape).</summary>
        sealed class UiThreadPump : GameComponent
        {
            readonly AndroidGameActivity activity;
            bool backDown;

            public UiThreadPump (Game game, AndroidGameActivity activity)
                : base (game)
            {
                this.activity = activity;
            }

            public override void Initialize ()
            {
                activity.Start ();
            }

            public override void Update (GameTime gameTime)
            {
                UiThreadContext context = SynchronizationContext.Current as UiThreadContext;
                if (context != null)
                    context.RunPending ();
                bool down = Keyboard.GetState ().IsKeyDown (Keys.Escape);
                if (down && !backDown)
                    activity.OnBackPressed ();
                backDown = down;
            }
        }
    }

    /// <summary>The UI thread's synchronization context: posted work waits for the game thread's next update.</summary>
    sealed class UiThreadContext : SynchronizationContext
    {
        readonly ConcurrentQueue<Action> pending = new ConcurrentQueue<Action> ();

        public override void Post (SendOrPostCallback d, object state)
        {
            pending.Enqueue (() => d (state));
        }

        public override void Send (SendOrPostCallback d, object state)
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim ()) {
                Post (s => { try { d (s); } finally { done.Set (); } }, state);
                done.Wait ();
            }
        }

        public override SynchronizationContext CreateCopy ()
        {
            return this;
        }

        internal void RunPending ()
        {
            Action action;
            while (pending.TryDequeue (out action))
                action ();
        }
    }

    public static class AndroidGameExtensions
    {
        extension (Game)
        {
            /// <summary>The activity hosting the game; the first read joins the activity to the game.</summary>
            public static AndroidGameActivity Activity {
                get {
                    AndroidGameActivity activity = AndroidGameActivity.Current;
                    if (activity != null)
                        activity.Attach ();
                    return activity;
                }
            }
        }
    }
}
