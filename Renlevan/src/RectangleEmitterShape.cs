/*
 * Returns a spawn point spread uniformly over a width-by-height box centred on the emitter
 * position. Without a random source it returns the emitter position itself, and the index is not
 * used.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Renlevan
{
    public class RectangleEmitterShape : IEmitterShape
    {
        private readonly int width;
        private readonly int height;

        public RectangleEmitterShape(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Vector2 CalculateParticlePosition(Random random, float index, Vector2 emitterPosition)
        {
            float offsetX = width / 2.0f;
            float offsetY = height / 2.0f;
            Vector2 offset = Vector2.Zero;


            if (random != null)
            {
                // With width 10 the X offset falls in [-5, 5).
                offset.X = (float)((offsetX - -offsetX) * random.NextDouble() + -offsetX);
                offset.Y = (float)((offsetY - -offsetY) * random.NextDouble() + -offsetY);
            }
            return Vector2.Add(emitterPosition, offset);
        }
    }
}
