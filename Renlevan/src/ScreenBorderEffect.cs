/*
 * Draws a solid frame over the screen edges with BasicEffect, plus a thinner frame of fixed width.
 * The main frame fills the space between the enlarged viewport bounds and a rectangle the caller
 * supplies. The constructor sets the rectangles and the starting colour first, because both vertex
 * builders read them. Update recolours both vertex arrays from a colour phaser, scaled by the base
 * class phaser so the frame fades with the effect. Draw and DrawSmall send the arrays straight
 * from memory as triangle lists.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// Effect to draw a border around the screen
    /// </summary>
    public class ScreenBorderEffect : ScreenEffect
    {
        // effect
        Matrix                  _drawMatrix;
        /// <summary>
        /// Shared by both frames; its projection maps viewport pixels directly, so vertex positions
        /// are given in pixels.
        /// </summary>
        BasicEffect             _basicEffect;
        /// <summary>
        /// Twelve corners of the frame; _indices joins them into four bands of two triangles each.
        /// </summary>
        VertexPositionColor[]   _vertices;
        Int16[]                 _indices;

        VertexPositionColor[]   _smallVertices;
        Int16[]                 _smallIndices;

        // phaser to fade in/out
        Phaser                  _colorPhaser = new Phaser();

        Rectangle               _innerRect = Rectangle.Empty;
        Rectangle               _outerRect = Rectangle.Empty;
        Rectangle               _smallRect = Rectangle.Empty;
        /// <summary>
        /// Pixels the outer rectangle extends past each viewport edge, so the frame's outer edges
        /// lie outside the viewport.
        /// </summary>
        int                     _overScan  = 2;

        public ScreenBorderEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch,
                                  Color initialColor, Rectangle innerRect) : base(graphicsDevice, spriteBatch)
        {
            _outerRect = graphicsDevice.Viewport.Bounds;
            _innerRect = innerRect;
            _outerRect.Inflate(_overScan, _overScan);
            // A zero-length phase from the colour to itself gives CurrentColor a value before
            // BuildGeometry copies it into the vertices.
            _colorPhaser.StartColorPhaser(0, initialColor, initialColor, Phaser.PhaseFunction.Linear);

            CreateBasicEffect();
            BuildGeometry();
           
            BuildSmallBorder();
        }

        public void SetNewColor(Color borderColor, int phaseTime)
        {
            // Blends from the colour shown now, so a change made during a fade continues without a
            // jump.
            _colorPhaser.StartColorPhaser(phaseTime, _colorPhaser.CurrentColor, borderColor, Phaser.PhaseFunction.Linear);
        }
        
        void CreateBasicEffect()
        {
            int width = _graphicsDevice.Viewport.Width;
            int height = _graphicsDevice.Viewport.Height;

            // create basic effect
            _basicEffect = new BasicEffect(_graphicsDevice);
            _basicEffect.VertexColorEnabled = true;
            // Top 0 and bottom height make y grow downward as in screen pixels; the vertices sit
            // at z 0, inside the 0 to 10 depth range.
            _basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, width, height, 0, 0, 10);
            _basicEffect.View = _basicEffect.World = Matrix.Identity;
        }


        void BuildGeometry()
        {
            _vertices = new VertexPositionColor[12];
            _vertices[0] = new VertexPositionColor(new Vector3(_outerRect.Left, _innerRect.Top, 0), _colorPhaser.CurrentColor);
            _vertices[1] = new VertexPositionColor(new Vector3(_outerRect.Left, _outerRect.Top, 0), _colorPhaser.CurrentColor);
            _vertices[2] = new VertexPositionColor(new Vector3(_outerRect.Right, _outerRect.Top, 0), _colorPhaser.CurrentColor);
            _vertices[3] = new VertexPositionColor(new Vector3(_outerRect.Right, _innerRect.Top, 0), _colorPhaser.CurrentColor);

            _vertices[4] = new VertexPositionColor(new Vector3(_outerRect.Left, _innerRect.Bottom, 0), _colorPhaser.CurrentColor);
            _vertices[5] = new VertexPositionColor(new Vector3(_innerRect.Left, _innerRect.Bottom, 0), _colorPhaser.CurrentColor);
            _vertices[6] = new VertexPositionColor(new Vector3(_innerRect.Left, _innerRect.Top, 0), _colorPhaser.CurrentColor);
            _vertices[7] = new VertexPositionColor(new Vector3(_innerRect.Right, _innerRect.Top, 0), _colorPhaser.CurrentColor);
            _vertices[8] = new VertexPositionColor(new Vector3(_innerRect.Right, _innerRect.Bottom, 0), _colorPhaser.CurrentColor);
            _vertices[9] = new VertexPositionColor(new Vector3(_outerRect.Right, _innerRect.Bottom, 0), _colorPhaser.CurrentColor);
            _vertices[10] = new VertexPositionColor(new Vector3(_outerRect.Left, _outerRect.Bottom, 0), _colorPhaser.CurrentColor);
            _vertices[11] = new VertexPositionColor(new Vector3(_outerRect.Right, _outerRect.Bottom, 0), _colorPhaser.CurrentColor);

            // Vertices 0 to 3 form the top band across the full width, and 0, 4, 5 and 6 the left
            // band between the inner top and bottom. Vertices 3, 7, 8 and 9 form the right band,
            // and 4, 9, 10 and 11 the bottom band. The 24 indices give 8 triangles.
            _indices = new Int16[]
            {
                0, 1, 2,
                3, 0, 2,
                4, 0, 6,
                5, 4, 6,
                8, 7, 3,
                9, 8, 3,
                10, 4, 9,
                11, 10, 9
            };
        }

        void BuildSmallBorder()
        {
            // build scaled back rect
            _smallRect = _outerRect;
            // Moving in by twice the overscan from the inflated bounds leaves a band of _overScan
            // pixels inside the viewport. For a 1280 by 720 viewport the outer rect is (-2, -2,
            // 1284, 724) and the small rect becomes (2, 2, 1276, 716), so the band spans x -2 to
            // 2.
            _smallRect.X += _overScan * 2;
            _smallRect.Y += _overScan * 2;
            _smallRect.Width -= (_overScan * 4);
            _smallRect.Height -= (_overScan * 4);

            _smallVertices = new VertexPositionColor[12];
            // Black only until the first Update while the effect is visible, which writes the same
            // colour into these and the main vertices.
            _smallVertices[0] = new VertexPositionColor(new Vector3(_outerRect.Left, _smallRect.Top, 0), Color.Black);
            _smallVertices[1] = new VertexPositionColor(new Vector3(_outerRect.Left, _outerRect.Top, 0), Color.Black);
            _smallVertices[2] = new VertexPositionColor(new Vector3(_outerRect.Right, _outerRect.Top, 0), Color.Black);
            _smallVertices[3] = new VertexPositionColor(new Vector3(_outerRect.Right, _smallRect.Top, 0), Color.Black);

            _smallVertices[4] = new VertexPositionColor(new Vector3(_outerRect.Left, _smallRect.Bottom, 0), Color.Black);
            _smallVertices[5] = new VertexPositionColor(new Vector3(_smallRect.Left, _smallRect.Bottom, 0), Color.Black);
            _smallVertices[6] = new VertexPositionColor(new Vector3(_smallRect.Left, _smallRect.Top, 0), Color.Black);
            _smallVertices[7] = new VertexPositionColor(new Vector3(_smallRect.Right, _smallRect.Top, 0), Color.Black);
            _smallVertices[8] = new VertexPositionColor(new Vector3(_smallRect.Right, _smallRect.Bottom, 0), Color.Black);
            _smallVertices[9] = new VertexPositionColor(new Vector3(_outerRect.Right, _smallRect.Bottom, 0), Color.Black);
            _smallVertices[10] = new VertexPositionColor(new Vector3(_outerRect.Left, _outerRect.Bottom, 0), Color.Black);
            _smallVertices[11] = new VertexPositionColor(new Vector3(_outerRect.Right, _outerRect.Bottom, 0), Color.Black);

            _smallIndices = new Int16[]
            {
                0, 1, 2,
                3, 0, 2,
                4, 0, 6,
                5, 4, 6,
                8, 7, 3,
                9, 8, 3,
                10, 4, 9,
                11, 10, 9
            };
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // While the base phaser reads zero nothing changes, and the colour phaser does not
            // advance either.
            if (_phaser.CurrentFloat != 0.0f)
            {
                _colorPhaser.Update(gameTime);

                // Multiplying by the base phaser value scales every channel including alpha,
                // fading the frame with the effect.
                Color color = _colorPhaser.CurrentColor * _phaser.CurrentFloat;
                // Both arrays hold 12 vertices, so one loop over _vertices.Length covers each.
                for (int i = 0; i < _vertices.Length; i++)
                {
                    _vertices[i].Color = color;
                    _smallVertices[i].Color = color;
                }
            }
        }

        public void Draw(ScreenBuffers screenBuffers)
        {
            // skip if we're not even doing anything with this effect
            if (_phaser.CurrentFloat != 0.0f)
            {
                // Applying the pass sets the orthographic projection from CreateBasicEffect before
                // the draw from user memory.
                _basicEffect.CurrentTechnique.Passes[0].Apply();
                _graphicsDevice.DrawUserIndexedPrimitives<VertexPositionColor>(PrimitiveType.TriangleList, _vertices, 0, _vertices.Length, _indices, 0, _indices.Length / 3);
            }
        }

        public void DrawSmall(ScreenBuffers screenBuffers)
        {
            // Unlike Draw, this runs whatever the base phaser reads, so before any visible Update
            // the small frame draws in black.
            _basicEffect.CurrentTechnique.Passes[0].Apply();
            _graphicsDevice.DrawUserIndexedPrimitives<VertexPositionColor>(PrimitiveType.TriangleList, _smallVertices, 0, _smallVertices.Length, _smallIndices, 0, _smallIndices.Length / 3);
        }


    }
}
