/*
 * Draws a pale-green LCD raster texture over the game's native display area, faded by the
 * inherited phaser value. The constructor fixes the bounds, scale and tint. LoadContent must run
 * before Draw, because it loads the texture and derives the position and origin from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
	class ScreenLCDRasterEffect : ScreenEffect
	{
		Texture2D _rasterTexture;
		
		Rectangle _nativeDisplayBounds;
		Vector2 _position;
		Vector2 _origin;
		float _scale;

		Color _rasterColor;
		
		public ScreenLCDRasterEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch) : base(graphicsDevice, spriteBatch)
		{
			_nativeDisplayBounds = _camera.GetDisplayBoundsAsNative();
			_scale = 496.0f / 512.0f;
			
			_rasterColor = new Color(170, 204, 153);
		}

		public override void LoadContent(ContentManager content)
		{
			// Load appropriate raster
			if (_graphicsDevice.Viewport.Width <= 320)
			{
				// Viewports up to 320 pixels wide get raster_lcd1 and wider ones get raster_lcd4;
				// for example, a width of 320 picks lcd1 and a width of 321 picks lcd4.
				_rasterTexture = content.Load<Texture2D>("Graphics/Effects/raster_lcd1");
			}
			else
			{
				_rasterTexture = content.Load<Texture2D>("Graphics/Effects/raster_lcd4");
			}
			
			// Setup calculations for draw
			_position = new Vector2(_nativeDisplayBounds.X, _nativeDisplayBounds.Y) * _scale;
			// The origin is the texture centre, so the centre of the sprite lands on the scaled
			// native corner computed just above.
			_origin = new Vector2(_rasterTexture.Bounds.Center.X, _rasterTexture.Bounds.Center.Y);
			
		}
		
		public void Draw(ScreenBuffers screenBuffers)
		{
			if (_phaser.CurrentFloat != 0.0f)
			{
				// Draw raster
				_spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.LinearWrap, null, RasterizerState.CullNone, null, _camera.GetGameMatrix(Vector2.One));
				
				_spriteBatch.Draw(_rasterTexture,
								  _position,
								  _nativeDisplayBounds,
				                  _rasterColor * _phaser.CurrentFloat,
				                  0, _origin,
								  _scale,
								  SpriteEffects.None, 0);
				
				_spriteBatch.End();
			}
		}
	}
}
