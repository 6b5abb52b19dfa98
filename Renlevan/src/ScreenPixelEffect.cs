using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// Pixelation effect. No level activates it (ScreenEffectType has no member for it), so it
    /// only runs the phaser it inherits and draws nothing.
    /// </summary>
    class ScreenPixelEffect : ScreenEffect
    {
        public ScreenPixelEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch)
            : base(graphicsDevice, spriteBatch)
        {
        }
    }
}
