/*
 * Covers the screen buffer in screen space with a black scanline pattern. An upright and a rotated
 * version are blended by the orientation weights that the sensor service reports. Both textures
 * are drawn every frame in which the phaser value is non-zero, each faded by its own weight, so a
 * change of orientation cross-fades between them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformSupport;

namespace Renlevan
{
	class ScreenScanlineRasterEffect : ScreenEffect
	{
		Texture2D _rasterTexture;
		Texture2D _rasterRotatedTexture;
		
		float _scale;

		Color _rasterColor;
		
		ISensorManager _sensorManager;
		
		public ScreenScanlineRasterEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch) : base(graphicsDevice, spriteBatch)
		{
			// At scale 2 each texel spans 2 by 2 pixels. Because the source rectangle is the size
			// of the buffer, LinearWrap repeats the texture over an area twice the buffer's width
			// and height.
			_scale = 2f;
			
			_rasterColor = Color.Black;
			
			_sensorManager = (ISensorManager)GlobalData.RenlevanGame.Services.GetService(typeof(ISensorManager));
		}

		public override void LoadContent(ContentManager content)
		{
			_rasterTexture = content.Load<Texture2D>("Graphics/Effects/raster_scanline");
			_rasterRotatedTexture = content.Load<Texture2D>("Graphics/Effects/raster_scanline_rotated");
		}
		
		public void Draw(ScreenBuffers screenBuffers)
		{
			if (_phaser.CurrentFloat != 0.0f)
			{
				// Determine orientation
				float portraitAlpha = _sensorManager.GetDrawPortraitUpAlpha() + _sensorManager.GetDrawPortraitDownAlpha();
				// For example, with portraitAlpha at 1 and landscapeAlpha at 0, only the upright
				// pattern stays visible.
				float landscapeAlpha = _sensorManager.GetDrawLandscapeLeftAlpha() + _sensorManager.GetDrawLandscapeRightAlpha();
				
				// Draw raster
				_spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearWrap, DepthStencilState.Default, RasterizerState.CullNone);
				
				_spriteBatch.Draw(_rasterTexture,
								  Vector2.Zero,
								  screenBuffers.Bounds,
				                  _rasterColor * _phaser.CurrentFloat * portraitAlpha,
				                  0, Vector2.Zero,
								  _scale,
								  SpriteEffects.None, 0);
				
				_spriteBatch.Draw(_rasterRotatedTexture,
								  Vector2.Zero,
								  screenBuffers.Bounds,
				                  _rasterColor * _phaser.CurrentFloat * landscapeAlpha,
				                  0, Vector2.Zero,
								  _scale,
								  SpriteEffects.None, 0);
				
				
				_spriteBatch.End();
			}
		}
	}
}
