/*
 * Positions a pause-button sprite in one display corner for each device orientation and reports
 * whether the player is touching or tapping it. The constructor fixes all four corner positions
 * once, from the camera's native display bounds. Update then reads a fade alpha for each
 * orientation and moves the single hit rectangle to the corner of the current orientation.
 * HandleInput converts touch and tap positions into the same native coordinates before testing
 * that rectangle, so Update should run before HandleInput each frame for the test to use the
 * current corner. Draw renders every corner whose alpha is above zero, so two rotated copies can
 * show at once while the alphas cross-fade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using PlatformSupport;

namespace Renlevan
{
	public class PauseButton
    {
        #region _FIELDS
        private ISensorManager _sensorManager = null;
        private Camera2D _camera = null;
        /// <summary>
        /// Scratch values reused for each position tested in HandleInput; the point is the vector
        /// truncated toward zero, because the hit test uses Rectangle.Contains with a Point.
        /// </summary>
        private Vector2 _nativeTouchVector = Vector2.Zero;
        private Point _nativeTouchPoint = Point.Zero;
        private Rectangle _spriteRect = Rectangle.Empty;
        private Vector2 _spriteOrigin = Vector2.Zero;
        private Vector2 _upPosition = Vector2.Zero;
        private Vector2 _downPosition = Vector2.Zero;
        private Vector2 _leftPosition = Vector2.Zero;
        private Vector2 _rightPosition = Vector2.Zero;
        /// <summary>
        /// Rotations for the corners other than top-left: a half turn for bottom-right, three
        /// quarter turns for bottom-left and one quarter turn for top-right, each drawn about the
        /// sprite's centre.
        /// </summary>
        private float _downRotation = MathHelper.Pi;
        private float _leftRotation = MathHelper.PiOver2 + MathHelper.Pi;
        private float _rightRotation = MathHelper.PiOver2;
        /// <summary>
        /// Width and height are set once in the constructor; only X and Y change afterwards, in
        /// Update.
        /// </summary>
        private Rectangle _buttonArea = Rectangle.Empty;
        /// <summary>
        /// Both flags are cleared at the start of every HandleInput, so they describe only the most
        /// recent call.
        /// </summary>
        private bool _backButtonTouched = false;
        private bool _backButtonTapped = false;
        private Texture2D _spriteSheet;
        private float _upAlpha = 0.0f;
        private float _downAlpha = 0.0f;
        private float _leftAlpha = 0.0f;
        private float _rightAlpha = 0.0f;
        private float _upRotation = 0;
        #endregion

        #region _PUBLIC_METHODS
        /// <summary>
        /// True when the first active touch point lies inside the hit area. Tapped is true only
        /// when a tap gesture in the same input batch landed there.
        /// </summary>
        public bool Touched { get { return _backButtonTouched; } }
        public bool Tapped { get { return _backButtonTapped; } }
        #endregion

        #region _CONSTRUCTORS_INITS
        /// <summary>
        /// The sprite map must contain a "pausebutton" entry, or the Dictionary indexer throws
        /// KeyNotFoundException. The camera held in global data must be a Camera2D, or the explicit
        /// cast throws.
        /// </summary>
        public PauseButton(Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap)
        {
            var game = PlatformSupport.GlobalData.RenlevanGame;
            _sensorManager = (ISensorManager)game.Services.GetService(typeof(ISensorManager));
            _camera = (Camera2D)PlatformSupport.GlobalData.Camera;
            var _boundsRect = _camera.GetDisplayBoundsAsNative();

            _spriteSheet = spriteSheet;

            // initial sprite data setup
            _spriteRect = spriteMap["pausebutton"];
            _spriteOrigin.X = _spriteRect.Width / 2f;
            _spriteOrigin.Y = _spriteRect.Height / 2f;

            // button detection area should encompass back button
            // any touch detected outside this area is screen touch pause
            _buttonArea.Width = _spriteRect.Width + 40;
            // The extra 40 pixels all lie to the right of and below the sprite, because Update
            // puts the area's top-left at the sprite's top-left. For example, a 48×48 sprite gets
            // an 88×88 area that reaches 40 pixels past its right and bottom edges.
            _buttonArea.Height = _spriteRect.Height + 40;

            // calc action button sprite draw and collision position as if back up (native size)
            Vector2 border = new Vector2(16, 16) + _spriteOrigin;
            // Each position is the sprite centre, 16 pixels plus half the sprite in from two
            // edges. With bounds 0,0 to 480,800 and a 48×48 sprite, border is 40: up is (40,40),
            // down is (440,760), left is (40,760) and right is (440,40).
            _upPosition.X = (float)(_boundsRect.Left + border.X);
            _upPosition.Y = (float)(_boundsRect.Top + border.Y);
            _downPosition.X = (float)(_boundsRect.Right - border.X);
            _downPosition.Y = (float)(_boundsRect.Bottom - border.Y);
            // The X and Y border parts are swapped for the quarter-turned corners, because a
            // sprite rotated 90 degrees has its height lying horizontally. This keeps the same
            // 16-pixel gap for non-square sprites.
            _leftPosition.X = (float)(_boundsRect.Left + border.Y); 
            _leftPosition.Y = (float)(_boundsRect.Bottom - border.X);
            _rightPosition.X = (float)(_boundsRect.Right - border.Y); 
            _rightPosition.Y = (float)(_boundsRect.Top + border.X); 
        }
        #endregion

        #region _GAME_FUNCTIONS
        public void Update(GameTime gameTime)
        {
            _upAlpha = _sensorManager.GetDrawPortraitUpAlpha();
            _downAlpha = _sensorManager.GetDrawPortraitDownAlpha();
            _leftAlpha = _sensorManager.GetDrawLandscapeLeftAlpha();
            _rightAlpha = _sensorManager.GetDrawLandscapeRightAlpha();

            // For an orientation not listed here, the area keeps its previous corner. Before the
            // first Update it sits at 0,0.
            switch (_sensorManager.GetOrientation())
            {
                case DeviceOrientation.PortraitUp:
                    _buttonArea.X = (int)(_upPosition.X - _spriteOrigin.X);
                    _buttonArea.Y = (int)(_upPosition.Y - _spriteOrigin.Y);
                    break;
                case DeviceOrientation.PortraitDown:
                    _buttonArea.X = (int)(_downPosition.X - _spriteOrigin.X);
                    _buttonArea.Y = (int)(_downPosition.Y - _spriteOrigin.Y);
                    break;
                case DeviceOrientation.LandscapeLeft:
                    _buttonArea.X = (int)(_leftPosition.X - _spriteOrigin.X);
                    _buttonArea.Y = (int)(_leftPosition.Y - _spriteOrigin.Y);
                    break;
                case DeviceOrientation.LandscapeRight:
                    _buttonArea.X = (int)(_rightPosition.X - _spriteOrigin.X);
                    _buttonArea.Y = (int)(_rightPosition.Y - _spriteOrigin.Y);
                    break;
            }
        }

        public void HandleInput(GameTime gameTime, InputState input)
        {
            _backButtonTouched = false;
            _backButtonTapped = false;

            // accel and touch handlers return VSCREEN coords
            // input.TouchState coords are PSCREEN/NATIVE, but need to be converted to VSCREEN
            // as back button area fixed in viewport Top and Left
            if (input.TouchState.Count > 0)
            {
                // Only the first touch point is tested, so any other fingers never set Touched.
                _nativeTouchVector = _camera.PlatformToNative(input.TouchState[0].Position);

                _nativeTouchPoint.X = (int)_nativeTouchVector.X;
                _nativeTouchPoint.Y = (int)_nativeTouchVector.Y;

                // convert touchstate data into screen position like gestures
                if (_buttonArea.Contains(_nativeTouchPoint))
                {
                    _backButtonTouched = true;
                }
            }

            // Every gesture in the batch is examined and gesture types other than Tap are ignored.
            // Any tap inside the area sets the flag, and later taps outside it do not clear it.
            foreach (GestureSample gesture in input.Gestures)
            {
                switch (gesture.GestureType)
                {
                    case GestureType.Tap:
                        _nativeTouchVector = _camera.PlatformToNative(gesture.Position);

                        _nativeTouchPoint.X = (int)_nativeTouchVector.X;
                        _nativeTouchPoint.Y = (int)_nativeTouchVector.Y;

                        if (_buttonArea.Contains(_nativeTouchPoint))
                        {
                            _backButtonTapped = true;
                        }
                        break;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Matrix hudMatrix)
        {
            // Each Draw opens and closes its own batch, so the caller must not already have this
            // SpriteBatch begun, or XNA throws InvalidOperationException. Positions are in native
            // coordinates and are transformed by hudMatrix.
            spriteBatch.Begin(
                SpriteSortMode.BackToFront,
                null,
                SamplerState.PointClamp,
                null,
                null,
                null,
                hudMatrix);

            // A corner is skipped entirely when its alpha is zero. Otherwise its white tint is
            // scaled by the alpha, and all four share layer depth 0.6.
            if (_upAlpha > 0)
            {
                spriteBatch.Draw(
                    _spriteSheet,
                    _upPosition,
                    _spriteRect,
                    Color.White * _upAlpha,
                    _upRotation,
                    _spriteOrigin,
                    1.0f,
                    SpriteEffects.None,
                    0.6f);
            }

            if (_downAlpha > 0)
            {
                spriteBatch.Draw(
                    _spriteSheet,
                    _downPosition,
                    _spriteRect,
                    Color.White * _downAlpha,
                    _downRotation,
                    _spriteOrigin,
                    1.0f,
                    SpriteEffects.None,
                    0.6f);
            }

            if (_leftAlpha > 0)
            {
                spriteBatch.Draw(
                    _spriteSheet,
                    _leftPosition,
                    _spriteRect,
                    Color.White * _leftAlpha,
                    _leftRotation,
                    _spriteOrigin,
                    1.0f,
                    SpriteEffects.None,
                    0.6f);
            }

            if (_rightAlpha > 0)
            {
                spriteBatch.Draw(
                    _spriteSheet,
                    _rightPosition,
                    _spriteRect,
                    Color.White * _rightAlpha,
                    _rightRotation,
                    _spriteOrigin,
                    1.0f,
                    SpriteEffects.None,
                    0.6f);
            }

            spriteBatch.End();
        }
        #endregion

    }
}
