/*
 * Overlays an LED-style pattern on the native display area in two passes. A black raster is
 * alpha-blended first to darken the area, then a white highlight is added on top to brighten it.
 * Both passes share the position, origin, scale and phaser fade. LoadContent must run before Draw,
 * because it loads both textures and derives the position and origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
	class ScreenLEDRasterEffect : ScreenEffect
	{
		Texture2D _rasterTexture;
		Texture2D _highlightTexture;
		
		Rectangle _nativeDisplayBounds;
		Vector2 _position;
		Vector2 _origin;
		float _scale;

		Color _rasterColor;
		Color _highlightColor;
		
		public ScreenLEDRasterEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch) : base(graphicsDevice, spriteBatch)
		{
			_nativeDisplayBounds = _camera.GetDisplayBoundsAsNative();
			_scale = 496.0f / 512.0f;
			
			_rasterColor = Color.Black;
			// Scaling Color.White by 0.7 scales every channel, alpha included, so the additive
			// pass starts at about 70 percent strength before the phaser fade is applied.
			_highlightColor = Color.White * 0.7f;
		}

		public override void LoadContent(ContentManager content)
		{
			_rasterTexture = content.Load<Texture2D>("Graphics/Effects/raster_led");
			_highlightTexture = content.Load<Texture2D>("Graphics/Effects/raster_led_highlight");

			// Setup calculations for draw
			_position = new Vector2(_nativeDisplayBounds.X, _nativeDisplayBounds.Y) * _scale;
			_origin = new Vector2(_rasterTexture.Bounds.Center.X, _rasterTexture.Bounds.Center.Y);		
		}
		
		public void Draw(ScreenBuffers screenBuffers)
		{
			if (_phaser.CurrentFloat != 0.0f)
			{
				_spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearWrap, null, RasterizerState.CullNone, null, _camera.GetGameMatrix(Vector2.One));
				
				// Draw raster
				_spriteBatch.Draw(_rasterTexture,
								  _position,
								  _nativeDisplayBounds,
				                  _rasterColor * _phaser.CurrentFloat,
				                  0, _origin,
								  _scale,
								  SpriteEffects.None, 0);
				
				// The batch ends here because the highlight needs additive blending, and a
				// SpriteBatch keeps one blend state per Begin/End pair. Drawing the highlight
				// second puts the brightening over the darkened result.
				_spriteBatch.End();
				
				// Draw highlight
				_spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive, SamplerState.LinearWrap, null, RasterizerState.CullNone, null, _camera.GetGameMatrix(Vector2.One));
				
				_spriteBatch.Draw(_highlightTexture,
								  _position,
								  _nativeDisplayBounds,
				                  _highlightColor * _phaser.CurrentFloat,
				                  0, _origin,
								  _scale,
								  SpriteEffects.None, 0);
				
				_spriteBatch.End();
			}
		}
	}
}
