using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// Where a screen is in its life: fading in, shown, fading out, or hidden under another screen.
    /// </summary>
    enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }

    /// <summary>
    /// A layer of the game (the playfield, a menu, a popup). The ScreenManager updates, feeds
    /// and draws the screens it holds; the top one that is showing gets the input.
    /// </summary>
    public abstract class GameScreen
    {
        public ScreenManager ScreenManager { get; internal set; }

        /// <summary>
        /// The player given to AddScreen; null for popups that any player may use.
        /// </summary>
        public PlayerIndex? ControllingPlayer { get; internal set; }

        public TimeSpan TransitionOnTime { get; protected set; }
        public TimeSpan TransitionOffTime { get; protected set; }

        /// <summary>
        /// 0 when fully shown, 1 when fully gone; a screen starts gone and fades in.
        /// </summary>
        public float TransitionPosition { get; private set; } = 1f;
        public float TransitionAlpha { get { return 1f - TransitionPosition; } }

        /// <summary>
        /// True while the screen is showing (or fading in) and no screen above it has the input.
        /// </summary>
        public bool IsActive
        {
            get { return !_otherScreenHasFocus && (ScreenState == ScreenState.TransitionOn || ScreenState == ScreenState.Active); }
        }

        /// <summary>
        /// The gestures the ScreenManager hands to TouchPanel while this screen is on top.
        /// </summary>
        public GestureType EnabledGestures { get; protected set; }

        /// <summary>
        /// Whether ScreenManager.Deactivate saves this screen so Activate can bring it back.
        /// </summary>
        public bool IsSerializable { get; protected set; } = true;

        internal ScreenState ScreenState { get; set; } = ScreenState.TransitionOn;
        internal bool IsExiting { get; set; }

        bool _otherScreenHasFocus;

        /// <summary>
        /// Called when the screen is added (instancePreserved false) or when the game comes back
        /// with the screen still in memory (true).
        /// </summary>
        public virtual void Activate(bool instancePreserved) { }

        /// <summary>
        /// Called when the game goes to the background.
        /// </summary>
        public virtual void Deactivate() { }

        /// <summary>
        /// Called when the screen is removed from the manager.
        /// </summary>
        public virtual void Unload() { }

        /// <summary>
        /// Runs the transition: out while exiting or covered, in otherwise. An exiting screen
        /// removes itself once it has faded out.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            _otherScreenHasFocus = otherScreenHasFocus;

            if (IsExiting)
            {
                ScreenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, TransitionOffTime, 1))
                {
                    ScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                ScreenState = UpdateTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                ScreenState = UpdateTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves TransitionPosition towards 0 (direction -1) or 1 (direction 1); false once it is there.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta = 1f;
            if (time > TimeSpan.Zero)
            {
                delta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            }

            TransitionPosition += delta * direction;

            if ((direction < 0 && TransitionPosition <= 0f) || (direction > 0 && TransitionPosition >= 1f))
            {
                TransitionPosition = MathHelper.Clamp(TransitionPosition, 0f, 1f);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called only on the top screen that is showing.
        /// </summary>
        public virtual void HandleInput(GameTime gameTime, InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        /// <summary>
        /// Fades the screen out and then removes it; a screen with no off-transition goes at once.
        /// </summary>
        public void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
            }
            else
            {
                IsExiting = true;
            }
        }
    }
}
