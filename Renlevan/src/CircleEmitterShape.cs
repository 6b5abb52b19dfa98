/*
 * Returns a spawn point on the rim of a circle of fixed radius around the emitter position. The
 * angle is random, or, when no random source is given, it is taken from the index.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Renlevan
{
    public class CircleEmitterShape : IEmitterShape
    {
        private readonly float _radius;

        public CircleEmitterShape(float radius)
        {
            _radius = radius;
        }

        public Vector2 CalculateParticlePosition(Random random, float index, Vector2 emitterPosition)
        {

            float angle = 0;

            if (random != null)
            {
                angle = (float)(random.NextDouble() * Math.PI * 2);
            }
            else
            {
                // With a null random, index is used directly as radians, so index 0 on radius 10
                // gives an offset of (10, 0).
                angle = index;
            }

            Vector2 offset = new Vector2(
                (float)Math.Cos(angle) * _radius,
                (float)Math.Sin(angle) * _radius);
            return Vector2.Add(emitterPosition, offset);
        }
    }
}
