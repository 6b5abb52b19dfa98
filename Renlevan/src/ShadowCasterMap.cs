using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// A screen-wide map of everything that casts shadows, at a fraction of the screen's
    /// resolution set by the precision. Casters are given in native coordinates; the camera's game
    /// matrix places them as the scene is drawn.
    /// </summary>
    public class ShadowCasterMap
    {
        private GraphicsDevice _graphicsDevice;
        private SpriteBatch _spriteBatch;
        private Camera2D _camera;
        private RenderTarget2D _map;
        private Matrix _transform;
        private float _ratio;

        /// <summary>
        /// The casters drawn in the last pass; transparent where nothing blocks the light.
        /// </summary>
        public RenderTarget2D Map
        {
            get { return _map; }
        }

        /// <summary>
        /// Native coordinates to map texels, as used for the last pass.
        /// </summary>
        public Matrix Transform
        {
            get { return _transform; }
        }

        public ShadowCasterMap(PrecisionSettings precision, GraphicsDevice graphicsDevice, SpriteBatch spriteBatch)
        {
            _graphicsDevice = graphicsDevice;
            _spriteBatch = spriteBatch;
            _camera = (Camera2D)PlatformSupport.GlobalData.Camera;

            // VeryLow keeps a fifth of the screen's resolution, VeryHigh all of it.
            _ratio = ((int)precision + 1) / 5f;
            // Sized to the viewport at construction, like the screen buffers.
            _map = new RenderTarget2D(_graphicsDevice, (int)(_graphicsDevice.Viewport.Width * _ratio), (int)(_graphicsDevice.Viewport.Height * _ratio),
                false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
        }

        /// <summary>
        /// Starts a pass: casters added until EndGeneratingShadowCasterMap are drawn into the map.
        /// With keepCasters the casters of the previous pass stay in the map.
        /// </summary>
        public void StartGeneratingShadowCasteMap(bool keepCasters)
        {
            _transform = _camera.GetGameMatrix(Vector2.One) * Matrix.CreateScale(_ratio);

            _graphicsDevice.SetRenderTarget(_map);
            if (!keepCasters)
            {
                _graphicsDevice.Clear(Color.Transparent);
            }
            _spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone, null, _transform);
        }

        /// <summary>
        /// Draws a caster's texture with its top-left corner at position, stretched to width by
        /// height native units.
        /// </summary>
        public void AddShadowCaster(Texture2D texture, Vector2 position, int width, int height)
        {
            _spriteBatch.Draw(texture, position, null, Color.White, 0f, Vector2.Zero,
                new Vector2((float)width / texture.Width, (float)height / texture.Height), SpriteEffects.None, 0f);
        }

        /// <summary>
        /// The map stays the render target: whoever draws next sets its own.
        /// </summary>
        public void EndGeneratingShadowCasterMap()
        {
            _spriteBatch.End();
        }
    }
}
