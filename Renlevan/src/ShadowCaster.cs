using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// A shape that blocks light: a polygon around Position, filled once into a texture that is
    /// drawn into the shadow caster map.
    /// </summary>
    public class ShadowCaster
    {
        private Vector2 _position;
        private Vector2 _origin;
        private Texture2D _texture;

        /// <summary>
        /// The point the polygon's vectors are relative to, in native coordinates.
        /// </summary>
        public Vector2 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Where Position lies in the texture, measured from its top-left corner.
        /// </summary>
        public Vector2 Origin
        {
            get { return _origin; }
        }

        public Texture2D Texture
        {
            get { return _texture; }
        }

        public ShadowCaster(Game game, List<Vector2> vectorList, Color color, Vector2 position)
        {
            _position = position;

            // The texture covers the polygon's bounding box, one texel per native unit.
            Vector2 min = vectorList[0];
            Vector2 max = vectorList[0];
            foreach (Vector2 vector in vectorList)
            {
                min = Vector2.Min(min, vector);
                max = Vector2.Max(max, vector);
            }
            int left = (int)Math.Floor(min.X);
            int top = (int)Math.Floor(min.Y);
            int width = Math.Max(1, (int)Math.Ceiling(max.X) - left);
            int height = Math.Max(1, (int)Math.Ceiling(max.Y) - top);
            _origin = new Vector2(-left, -top);

            // A texel is filled when its centre is inside the polygon (even-odd rule, so concave
            // outlines work too).
            Color[] texels = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Vector2 point = new Vector2(left + x + 0.5f, top + y + 0.5f);
                    bool inside = false;
                    for (int i = 0, j = vectorList.Count - 1; i < vectorList.Count; j = i++)
                    {
                        Vector2 a = vectorList[i];
                        Vector2 b = vectorList[j];
                        if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < (b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                        {
                            inside = !inside;
                        }
                    }
                    if (inside)
                    {
                        texels[y * width + x] = color;
                    }
                }
            }
            _texture = new Texture2D(game.GraphicsDevice, width, height);
            _texture.SetData(texels);
        }
    }
}
