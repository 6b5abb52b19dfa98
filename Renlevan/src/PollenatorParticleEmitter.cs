/*
 * Configures a burst of 30 to 45 small particles. Each is launched at a speed of 300 to 400 with
 * no acceleration and lives exactly two seconds, fading from black to dark olive green and
 * shrinking from scale 2 to 0.
 */
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class PollenatorParticleEmitter : ParticleEmitter
    {
        public PollenatorParticleEmitter(Game game) : base(game)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Graphics/Particles/4x4pixel";

            minInitialSpeed = 300;
            maxInitialSpeed = 400;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 2.0f;
            maxLifetime = 2.0f;

            minScale = 0.5f;
            maxScale = 0.5f;

            minNumParticles = 30;
            maxNumParticles = 45;

            startColor = Color.Black;
            endColor = Color.DarkOliveGreen;

            startScale = 2.0f;
            endScale = 0.0f;

            blendState = BlendState.AlphaBlend;
        }

        protected override void InitializeParticle(Particle p, Vector2 where, Color color)
        {
            // In XNA, Color * 0.5f scales all four channels, so black becomes half-transparent
            // black; other colours pass through unchanged.
            if ( color == Color.Black )
            {
                color *= 0.5f;
            }

            base.InitializeParticle(p, where, color);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
