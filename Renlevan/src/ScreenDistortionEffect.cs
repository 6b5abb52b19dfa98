/*
 * Warps the screen by drawing the input buffer through a grid of textured triangles whose texture
 * coordinates are moved while the vertex positions stay fixed. Each Update rewrites every UV,
 * either from the barrel distortion or from the defaults, and then, while a ripple is running,
 * displaces those fresh UVs outward from the ripple centre. Because of that rewrite, displacements
 * do not pile up from frame to frame. Draw then renders InBuffer through the mesh into OutBuffer
 * and swaps the pair, so Update must run before Draw for the current frame's warp to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using PlatformSupport;

namespace Renlevan
{
	internal class ScreenDistortionEffect : ScreenEffect
	{
		private BasicEffect _basicEffect;

		public VertexPositionTexture[] Vertices { get; set; }

		public short[] Indices { get; set; }

		public Vector2[] DefaultCoordinates { get; set; }

		public int Width { get; protected set; }

		public int Height { get; protected set; }

		public Vector2 CellSize { get; protected set; }

		/// <summary>
		/// Ripple centre in grid pixel space, the same space as GetUV0 multiplied by the grid size.
		/// </summary>
		private Vector2 _rippleCenter = Vector2.Zero;
		private Phaser _rippleIntensityPhaser = new Phaser();

		private List<Spring> _springList;

		/// <summary>
		/// Cells split the viewport evenly, so an 800x480 viewport with 20 columns and 12 rows
		/// gives 40x40-pixel cells.
		/// </summary>
		public ScreenDistortionEffect( GraphicsDevice graphicsDevice, SpriteBatch spriteBatch, int columns, int rows ) : base( graphicsDevice, spriteBatch )
		{ 
			_phaseInFunction = Phaser.PhaseFunction.Sine;
			_phaseOutFunction = Phaser.PhaseFunction.SmoothStepBackEnd;
			_camera = (Camera2D)PlatformSupport.GlobalData.Camera;

			_springList = new List<Spring>();

			// The ripple phaser starts at zero, so no ripple displacement runs until StartRipple
			// restarts it.
			_rippleIntensityPhaser.StartIntPhaser( 0, 0, 0, Phaser.PhaseFunction.Linear );

			float cellWidth = (float)graphicsDevice.Viewport.Width / (float)columns;
			float cellHeight = (float)graphicsDevice.Viewport.Height / (float)rows;

			var cellSize = new Vector2( cellWidth, cellHeight );
			BuildGeometry( columns, rows, cellSize );
			CreateBasicEffect();
		}

		private double _elapsedMilliseconds;

		/// <summary>
		/// Width and Height count cells, not pixels, so the grid has (Width+1)*(Height+1) vertices
		/// and two triangles per cell.
		/// </summary>
		public void BuildGeometry( int colums, int rows, Vector2 cellSize )
		{
			Width = colums;
			Height = rows;
			CellSize = cellSize;


			DefaultCoordinates = new Vector2[ ( ( Width + 1 ) * ( Height + 1 ) ) ];
			Vertices = new VertexPositionTexture[ ( ( Width + 1 ) * ( Height + 1 ) ) ];
			// Six indices per cell; the indices are stored as short, so the vertex count must stay
			// within the short range.
			Indices = new short[ Width * Height * 2 * 3 ];



			for (int x = 0; x < Width + 1; x++)
			{
				for (int y = 0; y < Height + 1; y++)
				{
					// Vertices are stored row by row, so the vertex at column x and row y sits at
					// y*(Width+1)+x.
					int i = y * (Width + 1) + x;
					DefaultCoordinates[ i ] = GetDefaultUV( i );
					var vPT = new VertexPositionTexture();
					// Positions are in viewport pixels, which the projection in CreateBasicEffect
					// maps straight to the screen.
					vPT.Position = new Vector3( new Vector2( x, y ) * CellSize, 0f );
					vPT.TextureCoordinate = DefaultCoordinates[ i ];
					Vertices[ i ] = vPT;
				}
			}


			int iCount = 0;

			for (int x = 0; x < Width; x++)
			{
				for (int y = 0; y < Height; y++)
				{
					// The four corners of the cell: top-left, top-right, bottom-left and
					// bottom-right.
					int i0 = y*(Width+1) + x;
					int i1 = y*(Width+1) + x + 1;
					int i2 = (y+1)*(Width+1) + x;
					int i3 = (y+1)*(Width+1) + x + 1;


					Indices[ iCount ] =  (short)i0;
					Indices[ iCount+1 ] =  (short)i1;
					Indices[ iCount+2 ] =  (short)i2;

					Indices[ iCount+3 ] =  (short)i2;
					Indices[ iCount+4 ] =  (short)i1;
					Indices[ iCount+5 ] =  (short)i3;

					iCount+=6;
				}
			}

		}


		public void CreateBasicEffect()
		{

			_basicEffect = new BasicEffect( _graphicsDevice );
			_basicEffect.TextureEnabled = true;

			int  width = _graphicsDevice.Viewport.Width;
			int  height = _graphicsDevice.Viewport.Height;

			// Top is 0 and bottom is height, so y grows downward to match the pixel-space vertex
			// positions, which lie at z=0 inside the 0..10 depth range.
			_basicEffect.Projection = Matrix.CreateOrthographicOffCenter( 0, width, height, 0, 0, 10 );
			_basicEffect.View = Matrix.Identity;
			_basicEffect.World = Matrix.Identity;


		}

		public override void Update( GameTime gameTime )
		{
			base.Update( gameTime );
			// Milliseconds is only the millisecond component of total time (0 to 999), so
			// GetRippleScale's wave restarts every second.
			_elapsedMilliseconds = gameTime.TotalGameTime.Milliseconds;
			// This resets every UV from its default, which is why the ripple below can apply its
			// full displacement each frame.
			SetBarrelEffect( _camera.NativeToGame( Vector2.Zero, Vector2.One ) );

			if( !_rippleIntensityPhaser.IsEnded() )
			{
				_rippleIntensityPhaser.Update( gameTime );
				// The displacement swings at 20 radians per second, and its amplitude is the
				// phaser's current value.
				float intensity = (float) Math.Sin(gameTime.TotalGameTime.TotalSeconds*20 )*_rippleIntensityPhaser.CurrentInt;
				ApplyRipple( _rippleCenter, intensity );
			}
		}

		public void Draw( ScreenBuffers screenBuffers )
		{
			_graphicsDevice.SetRenderTarget( screenBuffers.OutBuffer );
			// Clamp keeps UVs pushed outside 0..1 sampling the edge pixels instead of wrapping.
			_graphicsDevice.SamplerStates[ 0 ] = SamplerState.LinearClamp;
			_basicEffect.Texture = screenBuffers.InBuffer;
			_basicEffect.CurrentTechnique.Passes[ 0 ].Apply();
			// Indices.Length/3 is the triangle count, 2*Width*Height.
			_graphicsDevice.DrawUserIndexedPrimitives( PrimitiveType.TriangleList, Vertices, 0, Vertices.Length, Indices, 0, Indices.Length / 3 );

			// After the swap, the next effect reads this output as its input.
			screenBuffers.Swap();
		}

		public void ResetUVs()
		{
			for( int i=0;i<Vertices.Length;i++ )
			{
				Vertices[ i ].TextureCoordinate = DefaultCoordinates[ i ];
			}
		}

		public Vector2 GetUV0( int index )
		{
			return Vertices[ index ].TextureCoordinate;
		}

		public void SetUV0( int index, Vector2 value )
		{
			Vertices[ index ].TextureCoordinate = value;
		}

		public Vector2 GetDefaultUV( int index )
		{
			// With Width 20, index 25 gives x=4 and y=1, so the default UV is (0.2, 1/Height).
			int x = index%( Width + 1 );
			int y = index/( Width + 1 );

			Vector2 defaultUV = new Vector2( ( float )x/( float )( Width ), ( float )y/( float )( Height ) );

			return defaultUV;
		}

		public void ApplyPinch( Vector2 center, float intensity )
		{
			Vector2 gridSize = new Vector2( Width, Height )*CellSize;
			for( int i=0;i<Vertices.Length;i++ )
			{
				Vector2 point = GetUV0( i )*gridSize;
				Vector2 dist = point - center;
				float distMag = dist.Length();
				float inverseDistMag = -distMag;
				if( distMag != 0.0f ) dist.Normalize();
				// A positive intensity pushes the point that many pixels away from the centre. A
				// negative one pulls it inward, but never more than its own distance, so a point
				// 30 px away with intensity -50 lands exactly on the centre.
				Vector2 displace = dist*Math.Max( intensity, inverseDistMag );
				Vector2 finalPos = point + displace;
				SetUV0( i, finalPos/gridSize );
			}
		}

		public void StartRipple( Vector2 center, int intensity, int duration )
		{
			_rippleCenter = center;
			_rippleIntensityPhaser.StartIntPhaser( duration, intensity, 0, Phaser.PhaseFunction.Linear );

		}

		/// <summary>
		/// Same displacement as ApplyPinch, with the centre in grid pixels; ripples inward stop at
		/// the centre in the same way.
		/// </summary>
		private void ApplyRipple( Vector2 center, float intensity )
		{
			Vector2 gridSize = new Vector2( Width, Height ) * CellSize;
			for (int i = 0; i < Vertices.Length; i++)
			{
				Vector2 point = GetUV0( i ) * gridSize;
				Vector2 dist = point - center;
				float distMag = dist.Length();
				float inverseDistMag = -distMag;
				if( dist.Length() != 0.0f ) dist.Normalize();
				Vector2 displace = dist * Math.Max( intensity, inverseDistMag );
				Vector2 finalPos = point + displace;
				SetUV0( i, finalPos / gridSize );
			}
		}

		public void SetBarrelEffect( Vector2 center )
		{
			Vector2 gridSize = new Vector2( Width, Height )*CellSize;

			// With a 480-pixel-tall grid the offset is 160/480, about 0.333.
			float offset = 160.0f/gridSize.Y;

			// Any nonzero phaser value, negative included, applies the barrel; only exactly zero
			// falls back to the default UVs.
			if( _phaser.CurrentFloat != 0f )
			{
				for( int i=0;i<Vertices.Length;i++ )
				{
					Vector2 point = GetDefaultUV( i )*gridSize;
					Vector2 dist = ( point - center )*_phaser.CurrentFloat;
					float distMag = 1f - dist.Length()/( gridSize.Y );
					// With phaser 1, a vertex 240 px from the centre on a 480 grid gets distMag
					// 0.5 and factor 0.15-0.333=-0.183. The negative lerp pushes its sample point
					// 18.3% further away from the centre.
					Vector2 finalPos = Vector2.Lerp( point, center, distMag*0.3f-offset );
					SetUV0( i, finalPos/gridSize );
				}
			}
			else
			{
				ResetUVs();
			}

		}

		public Vector2 GetDisplacement( Vector2 pos, Vector2 center, Vector2 gridSize )
		{
			Vector2 displacedPos = pos;
			// Uses the same lerp as SetBarrelEffect with the factor negated, moving pos the
			// opposite way. It returns pos unchanged when the phaser is zero or negative.
			if( _phaser.CurrentFloat > 0f )
			{
				float offset = 160.0f/gridSize.Y;

				Vector2 dist = ( pos - center )*_phaser.CurrentFloat;
				float distMag = 1f - dist.Length()/( gridSize.Y );
				displacedPos = Vector2.Lerp( pos, center, distMag*-0.3f+offset );
			}

			return displacedPos;
		}

		public float GetRippleScale()
		{
			// The result ranges from 1 up to 1+0.1*intensity, so an intensity of 5 gives at most
			// 1.5.
			return 1.0f+(float)Math.Abs(Math.Sin(_elapsedMilliseconds*0.01f)*_rippleIntensityPhaser.CurrentInt*0.1f);
		}

		/// <summary>
		/// A damped spring that pulls Value toward TargetValue with force
		/// -Stiffness*offset-Damping*Velocity.
		/// </summary>
		public class Spring
		{
			public float Value;
			public float TargetValue;
			public float Stiffness;
			public float Damping;
			public float Mass;

			public float Velocity;
			public Vector2 DrawPosition;


			public Spring( float mass, float damping, float stiffness, float initialValue, Vector2 drawPosition )
			{
				Mass = mass;
				Damping = damping;
				Stiffness = stiffness;
				Velocity = 0f;
				DrawPosition = drawPosition;
				TargetValue = 0f;

				Value = initialValue;
			}

			public Spring( float mass, float damping, float stiffness ) : this( mass, damping, stiffness, 0f, Vector2.Zero )
			{
				;
			}

			/// <summary>
			/// The defaults are mass 1, damping 10 and stiffness 100, with a target of 0.
			/// </summary>
			public Spring( float initialValue ) : this( 1f, 10f, 100f, initialValue, Vector2.Zero )
			{
				;
			}


			public void Update( float elapsedMilliSeconds )
			{
				float x = Value - TargetValue;
				float f = -Stiffness * ( x ) - Damping * Velocity;

				float a = f / Mass;

				// Velocity is updated first and the new velocity moves Value. For example, Value
				// 1, stiffness 100 and step 0.01 give velocity -1 and Value 0.99.
				Velocity += a * elapsedMilliSeconds;
				Value += Velocity * elapsedMilliSeconds;
			}
		}


		/// <summary>
		/// Stores a spring that starts at intensity and is tagged with centre as its draw position.
		/// </summary>
		public void ApplySpring( Vector2 center, float intensity, float mass, float damping, float stiffness )
		{
			Spring spring = new Spring( mass, damping, stiffness, intensity, center );
			_springList.Add( spring );
		}

	}

}
