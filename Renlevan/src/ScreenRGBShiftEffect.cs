using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// Splits the frame into its red, green and blue channels and draws red and blue shifted
    /// sideways in opposite directions, like a badly converged picture tube. The shift follows
    /// the phaser and flickers a little; at zero nothing is drawn.
    /// </summary>
    class ScreenRGBShiftEffect : ScreenEffect
    {
        // Largest shift in native units, scaled to pixels by the camera
        private const float MAX_SHIFT = 3f;

        // Each pass writes a single colour channel, so the three copies do not mix
        private static BlendState _redBlend = new BlendState()
        {
            ColorSourceBlend = Blend.One,
            ColorDestinationBlend = Blend.Zero,
            ColorWriteChannels = ColorWriteChannels.Red
        };
        private static BlendState _greenBlend = new BlendState()
        {
            ColorSourceBlend = Blend.One,
            ColorDestinationBlend = Blend.Zero,
            AlphaSourceBlend = Blend.One,
            AlphaDestinationBlend = Blend.Zero,
            ColorWriteChannels = ColorWriteChannels.Green | ColorWriteChannels.Alpha
        };
        private static BlendState _blueBlend = new BlendState()
        {
            ColorSourceBlend = Blend.One,
            ColorDestinationBlend = Blend.Zero,
            ColorWriteChannels = ColorWriteChannels.Blue
        };

        public ScreenRGBShiftEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch)
            : base(graphicsDevice, spriteBatch)
        {
        }

        public void Draw(ScreenBuffers screenBuffers)
        {
            if (_phaser.CurrentFloat != 0f)
            {
                float shift = MAX_SHIFT * _camera.GetPlatformZoom() * _phaser.CurrentFloat * (0.75f + 0.25f * (float)_random.NextDouble());
                Rectangle bounds = screenBuffers.Bounds;
                Rectangle redBounds = new Rectangle(bounds.X + (int)shift, bounds.Y, bounds.Width, bounds.Height);
                Rectangle blueBounds = new Rectangle(bounds.X - (int)shift, bounds.Y, bounds.Width, bounds.Height);

                _graphicsDevice.SetRenderTarget(screenBuffers.OutBuffer);
                _graphicsDevice.Clear(Color.Black);

                _spriteBatch.Begin(SpriteSortMode.Immediate, _redBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
                _spriteBatch.Draw(screenBuffers.InBuffer, redBounds, bounds, Color.White);
                _spriteBatch.End();

                _spriteBatch.Begin(SpriteSortMode.Immediate, _greenBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
                _spriteBatch.Draw(screenBuffers.InBuffer, bounds, bounds, Color.White);
                _spriteBatch.End();

                _spriteBatch.Begin(SpriteSortMode.Immediate, _blueBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
                _spriteBatch.Draw(screenBuffers.InBuffer, blueBounds, bounds, Color.White);
                _spriteBatch.End();

                screenBuffers.Swap();
            }
        }
    }
}
