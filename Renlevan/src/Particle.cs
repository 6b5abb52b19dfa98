/*
 * Holds one pooled particle's state. Initialize resets it for a new life, Update integrates
 * motion, spin and size over elapsed seconds, and Active reports whether its age is still under
 * its lifetime, which the emitter checks to recycle it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;


namespace Renlevan
{
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity; // per second

        public Vector2 Acceleration; // per second
        public Color Color;

        float lifetime;
        public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        float timeSinceStart;
        public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }

        float scale;
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Total scale change from start to end of life, which Update spreads evenly per second.
        /// </summary>
        float scaleDiff;

        float rotation;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        float rotationSpeed;
        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        /// <summary>
        /// A particle that was never initialized has both values at zero, so it counts as inactive.
        /// </summary>
        public bool Active
        {
            get
            {
                return TimeSinceStart < Lifetime;
            }
        }

        public void Initialize(Vector2 position, Vector2 velocity, float rotation, 
            Vector2 acceleration, float lifetime, float startScale, float endScale, 
            float rotationSpeed, Color color)
        {
            Random rand = new Random();
            Position = position;
            Velocity = velocity;
            Acceleration = acceleration;
            Lifetime = lifetime;
            Scale = startScale;
            scaleDiff = endScale - startScale;
            RotationSpeed = rotationSpeed;
            Color = color;

            TimeSinceStart = 0.0f;

            // keep rotation relative to animation
            if (rotation >= 0)
            {
                Rotation = rotation;
            }
            else
            {
                // A negative rotation asks for a random start angle: Next(0, 628) / 100 gives 0.00
                // to 6.27 radians, just under a full turn.
                Rotation = (float)rand.Next(0, 628) / 100;
            }
            
        }

        public void Update(float dt)
        {
            // Velocity is updated before position, so this frame's acceleration already moves the
            // particle.
            Velocity += Acceleration * dt;
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;
            // Example: start 4, end 1 and lifetime 1.5 give a scaleDiff of -3, so a 0.1 second
            // step lowers Scale by 0.2.
            Scale += scaleDiff * (dt / lifetime);

            TimeSinceStart += dt;
        }
    }
}
