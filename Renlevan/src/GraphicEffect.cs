/*
 * Base for graphic effects: it stores the graphics device and sprite batch, takes the camera from
 * GlobalData.Camera as a Camera2D, and offers empty Update and Draw methods for subclasses to
 * override.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using PlatformSupport;

namespace Renlevan
{
    public class GraphicEffect
    {
        protected GraphicsDevice _graphicsDevice;
        protected SpriteBatch _spriteBatch;
        protected ContentManager _content;
        protected Camera2D _camera;

        public GraphicEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch)
        {
            _graphicsDevice = graphicsDevice;
            _spriteBatch = spriteBatch;
            // The cast throws InvalidCastException if GlobalData.Camera is not a Camera2D;
            // LoadContent fetches the camera again, picking up one assigned after construction.
            _camera = (Camera2D)GlobalData.Camera;
        }

        public virtual void LoadContent(ContentManager content)
        {
            _content = content;

            _camera = (Camera2D)GlobalData.Camera;
        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void Draw(GameTime gameTime, float endpointScale, int endPointOffset, float alpha, BlendState blendState)
        {

        }
    }
}
