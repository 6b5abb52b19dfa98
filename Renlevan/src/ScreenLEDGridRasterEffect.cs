/*
 * Overlays an LED grid look on the game picture: a dark grid texture centred under the game
 * matrix, plus an additive highlight tiled across the native display bounds. Both are faded by the
 * base effect's phaser.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Renlevan
{
    internal class ScreenLEDGridRasterEffect : ScreenEffect
    {
        private Texture2D _rasterTexture;
        private Texture2D _highlightTexture;

        private Rectangle _nativeDisplayBounds;

        private Vector2 _rasterPosition;
        private Vector2 _highlightPosition;

        private Vector2 _rasterOrigin;
        private Vector2 _highlightOrigin;

        private float _rasterScale;
        private float _highlightScale;

        private Color _rasterColor;
        private Color _highlightColor;

        public ScreenLEDGridRasterEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch) : base(graphicsDevice, spriteBatch)
        {
            _nativeDisplayBounds = _camera.GetDisplayBoundsAsNative();

            // The highlight is drawn at 0.96875 scale, and LoadContent scales its position by the
            // same factor.
            _highlightScale = 96.875f / 100.0f;
            _rasterScale = 1.0f;

            _rasterColor = Color.Black;
            _highlightColor = Color.White * 0.7f;
        }

        public override void LoadContent(ContentManager content)
        {
            _rasterTexture = content.Load<Texture2D>("Graphics/Effects/raster_ledgrid");
            _highlightTexture = content.Load<Texture2D>("Graphics/Effects/raster_led_highlight");

            _rasterPosition = Vector2.Zero;
            // The grid's origin is its centre, so drawing at position zero under the game matrix
            // centres the texture on the matrix origin.
            _rasterOrigin = new Vector2(_rasterTexture.Width, _rasterTexture.Height) * 0.5f;

            _highlightPosition = new Vector2(_nativeDisplayBounds.X, _nativeDisplayBounds.Y) * _highlightScale;
            _highlightOrigin = new Vector2(_highlightTexture.Bounds.Center.X, _highlightTexture.Bounds.Center.Y);
        }

        public void Draw(ScreenBuffers screenBuffers, Matrix gameMatrix)
        {
            // At a phase of zero nothing is drawn; otherwise both colours are multiplied by the
            // phase, so the overlay fades in and out with it.
            if(_phaser.CurrentFloat != 0.0f)
            {
                _spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, gameMatrix);
                _spriteBatch.Draw(_rasterTexture, _rasterPosition, _rasterTexture.Bounds, _rasterColor * _phaser.CurrentFloat, 0.0f, _rasterOrigin, _rasterScale, SpriteEffects.None, 0.5f);
                _spriteBatch.End();


                // With the wrapping sampler, a source rectangle the size of the native display
                // tiles the highlight texture across it, and additive blending brightens what lies
                // below.
                _spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive, SamplerState.LinearWrap, null, RasterizerState.CullNone, null, _camera.GetGameMatrix(Vector2.One));
                _spriteBatch.Draw(_highlightTexture, _highlightPosition, _nativeDisplayBounds, _highlightColor * _phaser.CurrentFloat, 0.0f, _highlightOrigin, _highlightScale, SpriteEffects.None, 0.0f);
                _spriteBatch.End();
            }
        }
    }
}
