/*
 * Draws a tinted raster texture over the game view as a screen effect whose strength follows the
 * base effect's phaser value. LoadContent picks the textures by viewport width and sets the draw
 * position and origin. Draw renders one wrapped sprite, only while that value is non-zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Renlevan
{
    class ScreenGameboyRasterEffect : ScreenEffect
    {
        Texture2D _rasterTexture;
        Texture2D _highlightTexture;
        Rectangle _nativeDisplayBounds;
        Vector2 _position;
        Vector2 _origin;
        float _scale;
        Color _rasterColor;
        Color _highlightColor;

        public ScreenGameboyRasterEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch)
            :base(graphicsDevice, spriteBatch)
        {
            _nativeDisplayBounds = _camera.GetDisplayBoundsAsNative();
            _scale = 0.96875f;
            _rasterColor = Color.Black * 0.8f;
            _highlightColor = Color.White;
        }

        public override void LoadContent(ContentManager content)
        {
            // Viewports 320 pixels wide or narrower get the raster_lcd1 set; wider ones get
            // raster_gameboy.
            if (_graphicsDevice.Viewport.Width <= 320)
            {
                _rasterTexture = content.Load<Texture2D>("Graphics/Effects/raster_lcd1");
                _highlightTexture = content.Load<Texture2D>("Graphics/Effects/raster_led_highlight");
            }
            else
            {
                _rasterTexture = content.Load<Texture2D>("Graphics/Effects/raster_gameboy");
                _highlightTexture = content.Load<Texture2D>("Graphics/Effects/raster_lcd4_highlight");
            }

            // Position and drawn size are scaled by the same factor.
            _position = new Vector2(_nativeDisplayBounds.X, _nativeDisplayBounds.Y) * _scale;
            _origin = new Vector2(_rasterTexture.Bounds.Center.X, _rasterTexture.Bounds.Center.Y);
        }

        public void Draw(ScreenBuffers screenBuffers)
        {
            if (_phaser.CurrentFloat != 0)
            {
                // LinearWrap sampling with a source rectangle the size of the native display
                // repeats the texture across that area when the rectangle is larger than the
                // texture. The color is 80% black times the phaser value, so a value of 0.5 gives
                // 40% opacity.
                _spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.LinearWrap, null, RasterizerState.CullNone, null, _camera.GetGameMatrix(Vector2.One));
                _spriteBatch.Draw(_rasterTexture, _position, _nativeDisplayBounds, _rasterColor * _phaser.CurrentFloat, 0, _origin, _scale, SpriteEffects.None, 0);
                _spriteBatch.End();
            }
        }


    }
}
