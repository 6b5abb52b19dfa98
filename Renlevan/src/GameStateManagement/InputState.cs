using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// The input of one frame, read once by the ScreenManager and handed to the top screen.
    /// </summary>
    public class InputState
    {
        public TouchCollection TouchState;

        /// <summary>
        /// The gestures read this frame; screens may add their own samples.
        /// </summary>
        public readonly List<GestureSample> Gestures = new List<GestureSample>();

        KeyboardState _currentKeyboardState;
        KeyboardState _lastKeyboardState;
        GamePadState _currentGamePadState;
        GamePadState _lastGamePadState;

        /// <summary>
        /// True in the frame the device's Back button goes down: Escape on a keyboard, or Back on
        /// the first game pad.
        /// </summary>
        internal bool IsNewBackPress
        {
            get
            {
                return (_currentKeyboardState.IsKeyDown(Keys.Escape) && _lastKeyboardState.IsKeyUp(Keys.Escape))
                    || (_currentGamePadState.IsButtonDown(Buttons.Back) && _lastGamePadState.IsButtonUp(Buttons.Back));
            }
        }

        internal void Update()
        {
            _lastKeyboardState = _currentKeyboardState;
            _lastGamePadState = _currentGamePadState;
            _currentKeyboardState = Keyboard.GetState();
            _currentGamePadState = GamePad.GetState(PlayerIndex.One);

            TouchState = TouchPanel.GetState();

            Gestures.Clear();
            while (TouchPanel.IsGestureAvailable)
            {
                Gestures.Add(TouchPanel.ReadGesture());
            }
        }
    }
}
