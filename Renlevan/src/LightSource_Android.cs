using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// A light that casts shadows. ShadowMapResolver renders its lit area, shadows included, into
    /// RenderTarget, and Draw puts that area over a circle of Radius around Position.
    /// </summary>
    public class LightSource_Android
    {
        private GraphicsDevice _graphicsDevice;
        private LightAreaQuality _quality;
        private RenderTarget2D _renderTarget;
        private int _radius;

        public Vector2 Position { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// In native units. A new radius sizes a new render target.
        /// </summary>
        public int Radius
        {
            get { return _radius; }
            set
            {
                if (value != _radius)
                {
                    _radius = value;
                    CreateRenderTarget();
                }
            }
        }

        public RenderTarget2D RenderTarget
        {
            get { return _renderTarget; }
        }

        public LightSource_Android(GraphicsDevice graphicsDevice, int radius, LightAreaQuality quality, Color color)
        {
            _graphicsDevice = graphicsDevice;
            _quality = quality;
            _radius = radius;
            Color = color;
            CreateRenderTarget();
        }

        private void CreateRenderTarget()
        {
            if (_renderTarget != null)
            {
                _renderTarget.Dispose();
            }
            // The area is the light's diameter square; VeryLow keeps a fifth of its texels per
            // side, VeryHigh all of them.
            int size = (int)(_radius * 2 * ((int)_quality + 1) / 5f);
            _renderTarget = new RenderTarget2D(_graphicsDevice, size, size);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_renderTarget, new Rectangle((int)Position.X - _radius, (int)Position.Y - _radius, _radius * 2, _radius * 2), Color);
        }
    }
}
