/*
 * Draws a three-color screen gradient as two quads. The top color blends to the mid color between
 * a top line and a middle line, and the mid color blends to the bottom color between the middle
 * line and a bottom line. Each line is given as a 0–1 percent, turned into a pair of angles and
 * then into points on a square twice the viewport's size centered on it, so adding the sensor
 * rotation to every angle turns the bands about the screen center. Color phasers fade vertex
 * colors toward targets set by PhaseColors. Percent phasers animate the top and bottom lines in
 * from the edges and, on a rotation change, out and back in.
 */
namespace Renlevan
{
	using System;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

    internal class ScreenGradientEffect: ScreenEffect
    {
    	/// <summary>
    	/// Angles are in radians, measured clockwise on screen from the top-center of the square.
    	/// These four mark its corners, so each edge spans a quarter circle.
    	/// </summary>
    	static float _squareTopLeftAngle = MathHelper.TwoPi - MathHelper.PiOver4;
    	static float _squareTopRightAngle = MathHelper.PiOver4;
    	static float _squareBottomRightAngle = MathHelper.Pi - MathHelper.PiOver4;
    	static float _squareBottomLeftAngle = MathHelper.Pi + MathHelper.PiOver4;
    	
    	static float _quarterCircle = MathHelper.PiOver2;
    	static float _fullCircle = MathHelper.TwoPi;
    	
    	private BasicEffect _basicEffect;
    	private VertexPositionColor[] _vertices;
    	private short[] _indices;

		private Phaser _topColorPhaser;
		private Phaser _midColorPhaser;
		private Phaser _bottomColorPhaser;
		
		private Phaser _topPercentPhaser;
		private Phaser _bottomPercentPhaser;
		
		private float _topPercent;
		private float _bottomPercent;

		private float _leftTopAngle;
		private float _rightTopAngle;
		private float _leftMidAngle;
		private float _rightMidAngle;
		private float _leftBottomAngle;
		private float _rightBottomAngle;
		
		private Vector2 _viewPortSize = Vector2.Zero;
		
		private ISensorManager _sensorManager;
		private float _currentRotation;
		
		private int _fadeInTime = 8000;
		private bool _rotate;
   	
		/// <summary>
		/// The middle line is fixed here from midPercent. The top and bottom lines are animated
		/// from the percents by the percent phasers.
		/// </summary>
		public ScreenGradientEffect( GraphicsDevice graphicsDevice, SpriteBatch spriteBatch, Color topColor, Color midColor, Color bottomColor, float topPercent, float midPercent, float bottomPercent, bool rotate, int fadeInTime )
			: base( graphicsDevice, spriteBatch )
		{
			_rotate = rotate;
			_fadeInTime = fadeInTime;
			
			_sensorManager = (ISensorManager)PlatformSupport.GlobalData.RenlevanGame.Services.GetService( typeof(ISensorManager));
			if ( _rotate )
			{
				_currentRotation = _sensorManager.GetDrawRotation();
			}
			else
			{
				_currentRotation = 0f;
			}
			_viewPortSize.X = _graphicsDevice.Viewport.Width;
			_viewPortSize.Y = _graphicsDevice.Viewport.Height;

			// A percent p becomes π/4 + p·π/2 on the right and its mirror 2π minus that on the
			// left. So 0 lands on the top corners, 1 on the bottom corners, and 0.5 on the middles
			// of the side edges, which is the viewport's vertical center.
			float midRotation = _squareTopRightAngle + _quarterCircle * midPercent;
			_leftMidAngle = _fullCircle - midRotation;
			_rightMidAngle = midRotation;
			
			_topPercent = topPercent;
			_bottomPercent = bottomPercent;
			
			_topPercentPhaser = new Phaser();
			_bottomPercentPhaser = new Phaser();
			
			// Starts the top line fading from 0 and the bottom line from 1, so the bands begin
			// spread over the whole square.
			FadeInTopBottom(null, null);

			CreateBasicEffect();
			BuildGeometry( topColor, midColor, bottomColor );
			
			_topColorPhaser = new Phaser();
			_midColorPhaser = new Phaser();
			_bottomColorPhaser = new Phaser();
			
			// A zero-length phase snaps each color phaser to its target, so later calls to
			// PhaseColors fade from these colors instead of from the phasers' default white.
			PhaseColors( topColor, midColor, bottomColor, 0 );
		}

		private void CreateBasicEffect()
		{
			_basicEffect = new BasicEffect(_graphicsDevice);
			_basicEffect.VertexColorEnabled = true;
			// Pixel coordinates with the origin at the top left and y pointing down, matching the
			// positions built by GetRotationAsSquareEdgePosition.
			_basicEffect.Projection =  Matrix.CreateOrthographicOffCenter(0f, _viewPortSize.X, _viewPortSize.Y, 0f, 0f, 10f);
			_basicEffect.View = _basicEffect.World = Matrix.Identity;
		}

		private void BuildGeometry( Color topColor, Color midColor, Color bottomColor )
		{

			// Vertices 1 and 2 are the left and right ends of the top line, 0 and 3 of the middle
			// line, and 4 and 5 of the bottom line.
			_vertices = new VertexPositionColor[6];
			_vertices[0] = new VertexPositionColor(Vector3.Zero, midColor);
			_vertices[1] = new VertexPositionColor(Vector3.Zero, topColor);
			_vertices[2] = new VertexPositionColor(Vector3.Zero, topColor);
			_vertices[3] = new VertexPositionColor(Vector3.Zero, midColor);
			_vertices[4] = new VertexPositionColor(Vector3.Zero, bottomColor);
			_vertices[5] = new VertexPositionColor(Vector3.Zero, bottomColor);
			
			UpdateVertexPositions( _currentRotation );

			// Triangles (0,1,2) and (3,0,2) fill the top band, and (4,0,3) and (5,4,3) fill the
			// bottom band.
			_indices = new short[12];
			_indices[0] = 0;
			_indices[1] = 1;
			_indices[2] = 2;
			_indices[3] = 3;
			_indices[4] = 0;
			_indices[5] = 2;
			_indices[6] = 4;
			_indices[7] = 0;
			_indices[8] = 3;
			_indices[9] = 5;
			_indices[10] = 4;
			_indices[11] = 3;
		}

		/// <summary>
		/// Positions are computed from the _currentRotation field added to each stored angle.
		/// </summary>
		private void UpdateVertexPositions( float currentAngle )
		{
			Vector2 leftTopPosition = GetRotationAsSquareEdgePosition(_currentRotation + _leftTopAngle, _viewPortSize);
			Vector2 rightTopPosition = GetRotationAsSquareEdgePosition(_currentRotation + _rightTopAngle, _viewPortSize);
			Vector2 leftMidPosition = GetRotationAsSquareEdgePosition(_currentRotation + _leftMidAngle, _viewPortSize);
			Vector2 rightMidPosition = GetRotationAsSquareEdgePosition(_currentRotation + _rightMidAngle, _viewPortSize);
			Vector2 leftBottomPosition = GetRotationAsSquareEdgePosition(_currentRotation + _leftBottomAngle, _viewPortSize);
			Vector2 rightBottomPosition = GetRotationAsSquareEdgePosition(_currentRotation + _rightBottomAngle, _viewPortSize);
			
			_vertices[1].Position.X = leftTopPosition.X;
			_vertices[1].Position.Y = leftTopPosition.Y;

			_vertices[2].Position.X = rightTopPosition.X;
			_vertices[2].Position.Y = rightTopPosition.Y;

			_vertices[0].Position.X = leftMidPosition.X;
			_vertices[0].Position.Y = leftMidPosition.Y;
			
			_vertices[3].Position.X = rightMidPosition.X;
			_vertices[3].Position.Y = rightMidPosition.Y;

			_vertices[4].Position.X = leftBottomPosition.X;
			_vertices[4].Position.Y = leftBottomPosition.Y;

			_vertices[5].Position.X = rightBottomPosition.X;
			_vertices[5].Position.Y = rightBottomPosition.Y;
		}
		
		/// <summary>
		/// Maps an angle linearly along the perimeter of a unit square, with each edge covering a
		/// quarter circle, instead of casting a ray. It then scales by twice the size and shifts
		/// back by half the size, so the square runs from −size/2 to 1.5·size, centered on the
		/// viewport. For example, angle 0 gives (0.5, 0), which on an 800-wide screen is x = 400, y
		/// = −height/2.
		/// </summary>
		private Vector2 GetRotationAsSquareEdgePosition( float angle, Vector2 scaleSize )
		{
            Vector2 adjSize = scaleSize * 0.5f;
            scaleSize *= 2f;

            Vector2 vectorResult = Vector2.Zero;
            // The remainder keeps the sign of the angle, so only angles of zero or more are
            // wrapped into 0–2π.
            angle %= _fullCircle;

            if ( angle > _squareTopRightAngle && angle < _squareBottomRightAngle )
            {
                vectorResult.X = 1f;
                vectorResult.Y = (angle - _squareTopRightAngle) / _quarterCircle;
            }
            else if ( angle >= _squareBottomRightAngle && angle <= _squareBottomLeftAngle )
            {
                vectorResult.X = 1f - ((angle - _squareBottomRightAngle) / _quarterCircle);
                vectorResult.Y = 1f;
            }
            else if ( angle > _squareBottomLeftAngle && angle < _squareTopLeftAngle )
            {
                vectorResult.X = 0f;
                vectorResult.Y = 1f - ((angle - _squareBottomLeftAngle) / _quarterCircle);
            }
            else
            {
            	vectorResult.Y = 0f;
		    	// The top edge is split at angle 0. From the top-left corner to 2π it covers the
		    	// left half, and from 0 to π/4 it covers the right half, starting at 0.5.
		    	if ( angle >= _squareTopLeftAngle )
		    	{
	                vectorResult.X = (angle - _squareTopLeftAngle) / _quarterCircle;
		    	}
		    	else
		    	{
	                vectorResult.X = 0.5f + (angle / _quarterCircle);
		    	}
            }

            return (vectorResult * scaleSize) - adjSize;
		}

		/// <summary>
		/// All three fades run four times the given time from each phaser's current color, so a
		/// time of 500 fades over 2000 ms, and 0 applies the colors at once.
		/// </summary>
		public void PhaseColors( Color topColor, Color midColor, Color bottomColor, int time )
		{
            _topColorPhaser.StartColorPhaser( time*4, _topColorPhaser.CurrentColor, topColor, Phaser.PhaseFunction.Linear);
            _midColorPhaser.StartColorPhaser( time*4, _midColorPhaser.CurrentColor, midColor, Phaser.PhaseFunction.Linear);
            _bottomColorPhaser.StartColorPhaser( time*4, _bottomColorPhaser.CurrentColor, bottomColor, Phaser.PhaseFunction.Linear);
		}

		/// <summary>
		/// Its signature lets it serve as a phaser ended handler. Passing null here clears the
		/// restart handler installed on a rotation change, so it runs once per change.
		/// </summary>
		public void FadeInTopBottom(object sender, EventArgs e)
		{
            _topPercentPhaser.StartFloatPhaser( 0, _fadeInTime, 0f, _topPercent, Phaser.PhaseFunction.Sine, Phaser.PhaseRoutine.Single, null);
            _bottomPercentPhaser.StartFloatPhaser( 0, _fadeInTime, 1f, _bottomPercent, Phaser.PhaseFunction.Sine);
		}

		public override void Update(GameTime gameTime)
		{
			_topColorPhaser.Update(gameTime);
			_midColorPhaser.Update(gameTime);
			_bottomColorPhaser.Update(gameTime);
			
			// The three color phasers always start together with the same length, so the top
			// phaser ending means all three have ended and the vertex colors can stay as they are.
			if ( !_topColorPhaser.IsEnded() )
			{
				_vertices[1].Color = _topColorPhaser.CurrentColor;
				_vertices[2].Color = _topColorPhaser.CurrentColor;
				_vertices[0].Color = _midColorPhaser.CurrentColor;
				_vertices[3].Color = _midColorPhaser.CurrentColor;
				_vertices[4].Color = _bottomColorPhaser.CurrentColor;
				_vertices[5].Color = _bottomColorPhaser.CurrentColor;
			}
			
			float rotation = _sensorManager.GetDrawRotation();
			// On a rotation change, the lines retreat to the square's edges over 100 ms. When the
			// top phaser finishes, it calls FadeInTopBottom to bring them back in at the new
			// rotation.
			if ( _rotate && rotation != _currentRotation )
			{
				_currentRotation = rotation;
				
				_topPercentPhaser.StartFloatPhaser( 0, 100, _topPercentPhaser.CurrentFloat, 0f, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, FadeInTopBottom);
            	_bottomPercentPhaser.StartFloatPhaser( 100, _bottomPercentPhaser.CurrentFloat, 1f, Phaser.PhaseFunction.Linear);
			}
			
			_topPercentPhaser.Update(gameTime);
			_bottomPercentPhaser.Update(gameTime);
			
			// Angles and vertex positions are rebuilt only while the top percent phaser runs, so a
			// rotation change reaches the geometry through the retreat phase it starts.
			if ( !_topPercentPhaser.IsEnded() )
			{
				float adjTopPercent = _squareTopRightAngle + _quarterCircle * _topPercentPhaser.CurrentFloat;
				_leftTopAngle = _fullCircle - adjTopPercent;
				_rightTopAngle = adjTopPercent;
	
				float adjBottomPercent = _squareTopRightAngle + _quarterCircle * _bottomPercentPhaser.CurrentFloat;
				_leftBottomAngle = _fullCircle - adjBottomPercent;
				_rightBottomAngle = adjBottomPercent;
				
				UpdateVertexPositions( _currentRotation );
			}
			
			base.Update (gameTime);
		}

		/// <summary>
		/// Draws the four triangles with the vertex-colored effect on whatever render target is
		/// currently set.
		/// </summary>
		public void Draw( ScreenBuffers screenBuffers )
		{
			_basicEffect.CurrentTechnique.Passes[0].Apply();
			_graphicsDevice.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, _vertices, 0, _vertices.Length, _indices, 0, _indices.Length / 3);
		}
    }
}
