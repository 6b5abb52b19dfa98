/*
 * Emitter for fragments of breaking fruit: small pixel-texture particles start at four times size
 * and shrink to normal scale. Like the explosion emitter, each one decelerates to rest by the end
 * of its life.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class FruitBreakParticleEmitter : ParticleEmitter
    {

        public FruitBreakParticleEmitter(Game game)
            : base(game)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Graphics/Particles/4x4pixel";

            minInitialSpeed = 70;
            maxInitialSpeed = 80;

            minAcceleration = 000.0f;
            maxAcceleration = 0000.0f;

            minLifetime = 0.5f;
            maxLifetime = 1.5f;

            minScale = 0.5f;
            maxScale = 1.5f;

            minNumParticles = 20;
            maxNumParticles = 25;

            minRotationSpeed = -5f;
            maxRotationSpeed = 5f;

            startColor = Color.Black;
            endColor = Color.DarkOliveGreen;

            // Draw later multiplies Scale by 0.75 rising to 1.0, so a fragment is drawn at 3 times
            // texture size at birth and at 1 times at the end.
            startScale = 4.0f;
            endScale = 1.0f;

            blendState = BlendState.AlphaBlend;
        }


        protected override void InitializeParticle(Particle p, Vector2 where, Color color)
        {
            // Color * 0.5f scales all four channels, so a black request becomes half-transparent
            // black before the base class stores it.
            if (color == Color.Black)
            {
                color *= 0.5f;
            }
            base.InitializeParticle(p, where, color);

            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

    }
}
