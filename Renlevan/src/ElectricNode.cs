using System;
using Microsoft.Xna.Framework;

namespace Renlevan
{
    /// <summary>
    /// One node of an ElectricFlow arc. It wanders about its base position, drifting towards a
    /// random point within its radius and picking a new one when it gets there, so the arc
    /// keeps wobbling. With a radius of zero it stays exactly on the base position.
    /// </summary>
    public class ElectricNode
    {
        static Random _random = new Random();

        Vector2 _basePosition = Vector2.Zero;
        float _radius;
        float _speedFactor;     // Units moved per millisecond

        // Current and target offsets from the base position
        Vector2 _offset = Vector2.Zero;
        Vector2 _targetOffset = Vector2.Zero;

        public Vector2 Position { get; private set; }

        /// <summary>
        /// Sets where the node sits and how far and fast it wobbles. The wobble carries on from
        /// where it was, so the arc does not jump when its end points move.
        /// </summary>
        public void SetParams(Vector2 basePos, float radius, float speedFactor)
        {
            _basePosition = basePos;
            _radius = radius;
            _speedFactor = speedFactor;

            // Keep the wobble inside the new radius
            if (_offset.Length() > _radius)
            {
                _offset = (_radius > 0) ? Vector2.Normalize(_offset) * _radius : Vector2.Zero;
            }
            if (_targetOffset.Length() > _radius)
            {
                _targetOffset = _offset;
            }

            Position = _basePosition + _offset;
        }

        public void Update(GameTime gameTime)
        {
            float step = _speedFactor * gameTime.ElapsedGameTime.Milliseconds;
            Vector2 toTarget = _targetOffset - _offset;

            if (toTarget.Length() <= step)
            {
                // Arrived: pick the next point to drift to, anywhere within the radius
                _offset = _targetOffset;
                float angle = (float)(_random.NextDouble() * MathHelper.TwoPi);
                float distance = (float)Math.Sqrt(_random.NextDouble()) * _radius;
                _targetOffset = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * distance;
            }
            else
            {
                _offset += Vector2.Normalize(toTarget) * step;
            }

            Position = _basePosition + _offset;
        }
    }
}
