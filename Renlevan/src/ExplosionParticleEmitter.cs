/*
 * Explosion flash emitter: it sets the base class ranges for fast, short-lived, spinning particles
 * with an additive blend state, and makes each particle brake to a stop over its own lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Renlevan
{
    public class ExplosionParticleEmitter : ParticleEmitter
    {
 
        public ExplosionParticleEmitter(Game game)
            : base(game)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "explosion";

            minInitialSpeed = 40;
            maxInitialSpeed = 500;

            minAcceleration = 000.0f;
            maxAcceleration = 0000.0f;

            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            minScale = 0.3f;
            maxScale = 1.0f;

            minNumParticles = 20;
            maxNumParticles = 25;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            blendState = BlendState.Additive;
        }


        protected override void InitializeParticle(Particle p, Vector2 where, Color color)
        {
            base.InitializeParticle(p, where, color);

            // Chosen so that Velocity + Acceleration * Lifetime is zero: speed 300 with lifetime
            // 0.5 gets a deceleration of 600 per second per second, so the particle is at rest as
            // it expires.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
