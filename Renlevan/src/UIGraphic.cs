/*
 * Shows one texture, either loaded by name from "Graphics/" or given directly. Layout sizes it
 * from the texture bounds times the scale; ScaleToSize can first replace the scale so the texture
 * stretches to a target size. Draw then renders the whole texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Renlevan
{
    public class UIGraphic : UIContent
    {
        private Texture2D _singleSprite;
        private string _singleSpriteName;

        /// <summary>
        /// Zero means no target size, so the current scale is kept.
        /// </summary>
        private Vector2 _scaleSize = Vector2.Zero;

        public UIGraphic(ContentManager contentManager)
            : base(contentManager)
        {
        }

        public UIGraphic(ContentManager contentManager, string graphicName)
            : base(contentManager)
        {
            SetGraphic(graphicName);
            LoadContent();
        }

        public void SetGraphic(string singleSpriteName)
        {
            _singleSpriteName = singleSpriteName;
            // Clearing the texture lets the LoadContent call below load the new name, since
            // LoadContent loads only when no texture is held.
            _singleSprite = null;
            LoadContent();
        }

        public void SetGraphic(Texture2D singleSprite)
        {
            // The stored name stays as it was; LoadContent will not replace this texture because
            // it loads only while none is held.
            _singleSprite = singleSprite;
        }

        public void ScaleToSize(Vector2 size)
        {
            _scaleSize = size;
        }

        public override void CalculateDrawPosition(UICollection parentContainer, UIComponent previousChild, int positionTransitionTime = 0)
        {
            // Without a texture the component is not laid out.
            if (_singleSprite != null)
            {
                if (_scaleSize != Vector2.Zero)
                {
                    // Scale per axis: a 64x32 texture with a target of 128x128 gets scale (2, 4),
                    // so the axes can stretch differently.
                    _scale = new Vector2(_scaleSize.X / _singleSprite.Bounds.Width, _scaleSize.Y / _singleSprite.Bounds.Height);
                }

                _drawSize = new Vector2(_singleSprite.Bounds.Width, _singleSprite.Bounds.Height) * _scale;
                base.CalculateDrawPosition(parentContainer, previousChild, positionTransitionTime);
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();
            if (_singleSprite == null && _singleSpriteName != null)
            {
                _singleSprite = _contentManager.Load<Texture2D>("Graphics/" + _singleSpriteName);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset)
        {
            if (_preDrawn)
            {
                base.Draw(spriteBatch, matrix, transitionAlpha, collectionOffset);

                if (_singleSprite != null)
                {
                    // Its own batch per draw with the caller's matrix; the texture's full bounds
                    // serve as the source rectangle.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, matrix);
                    spriteBatch.Draw(_singleSprite,
                        _positionInParent + collectionOffset,
                        _singleSprite.Bounds,
                        _drawColor * transitionAlpha * _effectAlpha,
                        _effectRotation,
                        _drawOrigin,
                        _scale * _effectScale,
                        SpriteEffects.None,
                        0.5f);
                    spriteBatch.End();
                }
            }
        }
    }
}
