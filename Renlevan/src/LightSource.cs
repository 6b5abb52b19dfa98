/*
 * Holds one light sprite and draws it centred on a position, stretched so that its half-width
 * matches a range, with its colour faded by an alpha the caller supplies.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Renlevan
{
    public class LightSource
    {
        private Vector2 position;
        private Vector2 center;
        /// <summary>
        /// Distance from the centre to the edge of the drawn light; Draw turns it into a scale
        /// factor.
        /// </summary>
        private float range;
        private Color color;

        private Texture2D lightTexture;
        private Rectangle lightTextureRect;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Range
        {
            get { return range; }
            set { range = value; }
        }
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }
        public Texture2D LightTexture
        {
            get { return lightTexture; }
            set { lightTexture = value; }
        }


        public LightSource(Texture2D texture, Rectangle rectangle, Color color, float range, Vector2 position)
        {
            lightTexture = texture;
            lightTextureRect = rectangle;
            this.color = color;
            this.range = range;
            this.position = position;

            //center of the light texture
            center = new Vector2(lightTextureRect.Width, lightTextureRect.Height) * 0.5f;
        }

        /// <summary>
        /// With the origin at the centre of the source rectangle, the light's middle sits on
        /// Position. Scale is range / (half width), so a 256-wide rectangle with range 64 draws at
        /// 0.5, a 64-pixel radius. Layer depth is 1.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float alpha)
        {
            spriteBatch.Draw(lightTexture, position, lightTextureRect, color * alpha, 0, center,
                range / (lightTextureRect.Width / 2f), SpriteEffects.None, 1);
        }

    }
}
