/*
 * Sweeps a translucent dark bar across the screen in a loop while the base effect's phaser is
 * above zero. RollbarCompleted alternates two phases: a 3000 ms sweep of the bar's corner from an
 * offscreen start to the far edge, chosen by device orientation, then a 1000 ms pause. Each phase
 * calls back into RollbarCompleted when it ends. Update moves the four quad corners from the
 * sweep's current position, and Draw renders them as two triangles through a BasicEffect.
 */
using System;
using System.Linq;

using PlatformSupport;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    internal class ScreenRollbarEffect : ScreenEffect
    {
        /// <summary>
        /// Black multiplied by 0.2 gives a colour at one fifth of full alpha, shared by all four
        /// vertices.
        /// </summary>
        private static Color _drawColor = (Color.Black * 0.2f);

        private ISensorManager _sensorManager;
        private Phaser _rollbarPhaser;

        /// <summary>
        /// True during a sweep and false during a pause; Update and Draw touch the quad only while
        /// it is true.
        /// </summary>
        private bool _rollbarActive = false;

        private float _screenHeight;
        private float _screenWidth;
        private float _rollbarWidth;
        private float _rollbarHeight;

        private BasicEffect _basicEffect;
        private VertexPositionColor[] _vertices;
        private short[] _indices;

        // Rollbar Corners
        private Vector2 _topRightOffset = Vector2.Zero;
        private Vector2 _bottomLeftOffset = Vector2.Zero;
        private Vector2 _bottomRightOffset = Vector2.Zero;

        public ScreenRollbarEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch) : base (graphicsDevice, spriteBatch)
        {
            _sensorManager = (ISensorManager)GlobalData.RenlevanGame.Services.GetService(typeof(ISensorManager));

            _rollbarPhaser = new Phaser();

            _screenWidth = _graphicsDevice.Viewport.Width;
            _screenHeight = _graphicsDevice.Viewport.Height;
            // The bar thickness is 15 percent of viewport height, for example 120 pixels on an 800
            // pixel tall viewport. The same value is used for landscape sweeps.
            _rollbarHeight = _screenHeight * 0.15f;

            _vertices = new VertexPositionColor[4];
            _vertices[0] = new VertexPositionColor(Vector3.Zero, _drawColor);
            _vertices[1] = new VertexPositionColor(Vector3.Zero, _drawColor);
            _vertices[2] = new VertexPositionColor(Vector3.Zero, _drawColor);
            _vertices[3] = new VertexPositionColor(Vector3.Zero, _drawColor);

            _indices = new short[6];
            // Vertex 0 is the moving corner, and vertices 1, 2 and 3 are it plus the three
            // offsets; triangles 0-1-2 and 2-1-3 together cover the quad.
            _indices[0] = 0;
            _indices[1] = 1;
            _indices[2] = 2;
            _indices[3] = 2;
            _indices[4] = 1;
            _indices[5] = 3;

            _basicEffect = new BasicEffect(_graphicsDevice);
            _basicEffect.VertexColorEnabled = true;
            // Bottom is the viewport height and top is zero, so vertex positions are pixels with y
            // growing downward.
            _basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, _screenWidth, _screenHeight, 0, 0, 10);
            _basicEffect.View = _basicEffect.World = Matrix.Identity;

            // this will toggle the rollbar in or out
            RollbarCompleted(null, null);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // The bar's own phaser advances only while the effect is visible, so the sweep cycle
            // holds where it is while the effect is faded out.
            if (_phaser.CurrentFloat > 0.0f)
            {
                _rollbarPhaser.Update(gameTime);

                if (_rollbarActive)
                {
                    _vertices[0].Position.X = _rollbarPhaser.CurrentVector2.X;
                    _vertices[0].Position.Y = _rollbarPhaser.CurrentVector2.Y;

                    _vertices[1].Position.X = _rollbarPhaser.CurrentVector2.X + _topRightOffset.X;
                    _vertices[1].Position.Y = _rollbarPhaser.CurrentVector2.Y + _topRightOffset.Y;

                    _vertices[2].Position.X = _rollbarPhaser.CurrentVector2.X + _bottomLeftOffset.X;
                    _vertices[2].Position.Y = _rollbarPhaser.CurrentVector2.Y + _bottomLeftOffset.Y;

                    _vertices[3].Position.X = _rollbarPhaser.CurrentVector2.X + _bottomRightOffset.X;
                    _vertices[3].Position.Y = _rollbarPhaser.CurrentVector2.Y + _bottomRightOffset.Y;
                }
            }
        }

        private void RollbarCompleted(object sender, EventArgs e)
        {
            // A finished sweep starts the pause. The float phaser's value is not used here, only
            // its completion callback.
            if (_rollbarActive)
            {
                _rollbarActive = false;
                _rollbarPhaser.StartFloatPhaser(0, 1000, 0.0f, 1.0f, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, RollbarCompleted);
            }
            else
            {
                _rollbarActive = true;

                Vector2 start = Vector2.Zero;
                Vector2 end = Vector2.Zero;

                // An orientation not listed here leaves start and end at zero, so the bar holds
                // still, and keeps the offsets from the previous sweep.
                switch (_sensorManager.GetOrientation())
                {
                    case DeviceOrientation.PortraitUp:
                        // With a 480 by 800 viewport, the bar starts at y=-120, fully above the
                        // screen, and slides down to y=800, just below it, spanning the full
                        // width.
                        start = new Vector2(0, -_rollbarHeight);
                        end = new Vector2(0, _screenHeight);
                        _topRightOffset = new Vector2(_screenWidth, 0);
                        _bottomLeftOffset = new Vector2(0, _rollbarHeight);
                        _bottomRightOffset = new Vector2(_screenWidth, _rollbarHeight);
                        break;
                    case DeviceOrientation.PortraitDown:
                        start = new Vector2(0, _screenHeight);
                        end = new Vector2(0, -_rollbarHeight);
                        _topRightOffset = new Vector2(-_screenWidth, 0);
                        _bottomLeftOffset = new Vector2(0, -_rollbarHeight);
                        _bottomRightOffset = new Vector2(-_screenWidth, -_rollbarHeight);
                        break;
                    case DeviceOrientation.LandscapeLeft:
                        start = new Vector2(-_rollbarHeight, _screenHeight);
                        end = new Vector2(_screenWidth, _screenHeight);
                        _topRightOffset = new Vector2(0, -_screenHeight);
                        _bottomLeftOffset = new Vector2(_rollbarHeight, 0);
                        _bottomRightOffset = new Vector2(_rollbarHeight, -_screenHeight);
                        break;
                    case DeviceOrientation.LandscapeRight:
                        start = new Vector2(_screenWidth + _rollbarHeight, 0);
                        end = new Vector2(0, 0);
                        _topRightOffset = new Vector2(0, _screenHeight);
                        _bottomLeftOffset = new Vector2(-_rollbarHeight, 0);
                        _bottomRightOffset = new Vector2(-_rollbarHeight, _screenHeight);
                        break;
                }
                _rollbarPhaser.StartVector2Phaser(0, 3000, start, end, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, RollbarCompleted);
            }
        }

        public void Draw(ScreenBuffers screenBuffers)
        {
            if (_phaser.CurrentFloat > 0.0f)
            {
                if(_rollbarActive)
                {
                    // The BasicEffect's first pass supplies the pixel projection and vertex
                    // colours before the indexed draw of two triangles.
                    _basicEffect.CurrentTechnique.Passes[0].Apply();
                    _graphicsDevice.DrawUserIndexedPrimitives<VertexPositionColor>(PrimitiveType.TriangleList, _vertices, 0, _vertices.Length, _indices, 0, _indices.Length / 3);
                }
            }
        }
    }
}
