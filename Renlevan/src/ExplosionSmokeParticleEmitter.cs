/*
 * Smoke emitter for explosions that only sets the base class ranges: slower, larger, longer-lived
 * particles than the flash, with negative acceleration along each particle's direction so they
 * slow down.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Renlevan
{
    public class ExplosionSmokeParticleEmitter : ParticleEmitter
    {

        public ExplosionSmokeParticleEmitter(Game game)
            : base(game)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "smoke";

            minInitialSpeed = 20;
            maxInitialSpeed = 200;

            // min is larger than max here, and RandomBetween still returns a value between -50 and
            // -10.
            minAcceleration = -10;
            maxAcceleration = -50;

            minLifetime = 1.0f;
            maxLifetime = 2.5f;

            minScale = 1.0f;
            maxScale = 2f;

            minNumParticles = 10;
            maxNumParticles = 20;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            blendState = BlendState.AlphaBlend;
        }
    }
}
