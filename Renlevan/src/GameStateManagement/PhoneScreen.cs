using Microsoft.Xna.Framework;
using PlatformSupport;
using Renlevan;

namespace GameStateManagement
{
    /// <summary>
    /// Base of every screen of the phone game: it holds the game's camera, answers the device's
    /// Back button (Escape on the desktop) with OnCancel while back is enabled, and draws in two
    /// passes (PreDraw into render targets, then Draw to the back buffer).
    /// </summary>
    public class PhoneScreen : GameScreen
    {
        protected Camera2D _camera;

        /// <summary>
        /// While set, a press of Back calls OnCancel.
        /// </summary>
        protected bool _backButtonEnabled;

        public PhoneScreen(bool backButtonEnabled)
        {
            _backButtonEnabled = backButtonEnabled;
            _camera = (Camera2D)GlobalData.Camera;
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            base.HandleInput(gameTime, input);

            if (_backButtonEnabled && input.IsNewBackPress)
            {
                OnCancel();
            }
        }

        /// <summary>
        /// Back was pressed. Only a hook: the screens decide themselves whether they leave.
        /// </summary>
        protected virtual void OnCancel() { }

        /// <summary>
        /// Called on every shown screen before any screen draws to the back buffer, so a screen
        /// can render into its own targets here.
        /// </summary>
        public virtual void PreDraw(GameTime gameTime) { }

        /// <summary>
        /// Called on every screen when the game is sent to the background.
        /// </summary>
        public virtual void Pause() { }
    }
}
