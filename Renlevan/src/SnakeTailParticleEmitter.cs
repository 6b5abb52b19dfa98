/*
 * Trail emitter with a pool of 500 pixel particles that barely move, live 5 to 20 seconds and
 * shrink from full to half scale. Each is placed with a small random jitter around the requested
 * point and slowed to rest by the end of its life.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class SnakeTailParticleEmitter : ParticleEmitter
    {

        public SnakeTailParticleEmitter(Game game)
            : base(game)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Graphics/Particles/4x4pixel";

            minInitialSpeed = 0;
            maxInitialSpeed = 3;

            minAcceleration = 000.0f;
            maxAcceleration = 0000.0f;

            minLifetime = 5f;
            maxLifetime = 20.0f;

            minNumParticles = 100;
            maxNumParticles = 500;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            startColor = Color.Black;
            endColor = Color.DarkOliveGreen;

            startScale = 1.0f;
            endScale = 0.5f;

            blendState = BlendState.AlphaBlend;
        }


        protected override void InitializeParticle(Particle p, Vector2 where, Color color)
        {
            where.X += 10 - random.Next(20);
            where.Y += 10 - random.Next(20);
            // Next(20) gives 0 to 19, so each coordinate has moved by -9 to 10 pixels before the
            // base class uses it.
            base.InitializeParticle(p, where, color);

            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

    }
}
