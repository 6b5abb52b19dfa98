/*
 * Rising smoke column: every half second of game time it releases a puff of 7 to 14 particles at
 * Position, each heading nearly straight up and drifting right, then lets the base update move and
 * recycle them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;


namespace Renlevan
{
    public class SmokePlumeParticleEmitter : ParticleEmitter
    {
        const float TimeBetweenSmokePlumePuffs = 0.5f; 

        float timeTillPuff;

        public SmokePlumeParticleEmitter(Game game)
            : base(game)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "smoke";

            minInitialSpeed = 20;
            maxInitialSpeed = 100;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 5.0f;
            maxLifetime = 7.0f;

            minScale = 0.5f;
            maxScale = 1f;

            minNumParticles = 7;
            maxNumParticles = 15;

            minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
            maxRotationSpeed = MathHelper.PiOver4 / 2.0f;

            blendState = BlendState.AlphaBlend;

            timeTillPuff = 0.0f;
        }

        protected override Vector2 PickRandomDirection()
        {
            // Angles of 80 to 100 degrees with Y negated point upward on screen, within 10 degrees
            // of vertical.
            float angle = RandomBetween(MathHelper.ToRadians(80), MathHelper.ToRadians(100));
            Vector2 direction = Vector2.Zero;
            direction.X = (float)Math.Cos(angle);
            direction.Y = -(float)Math.Sin(angle);

            return direction;
        }

        protected override void InitializeParticle(Particle p, Vector2 where, Color color)
        {
            base.InitializeParticle(p, where, color);

            // Adds a rightward push of 10 to 50 to the zero acceleration the ranges set.
            p.Acceleration.X += RandomBetween(10f, 50f);
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            Color color = Color.White;
            
            // timeTillPuff starts at 0, so the first update puffs at once. The timer is reset
            // rather than carried over, so a long frame adds no extra puffs.
            timeTillPuff -= dt;
            if (timeTillPuff < 0.0f)
            {
                AddParticles(Position, color);
                timeTillPuff = TimeBetweenSmokePlumePuffs;
            }

            base.Update(gameTime);
        }
    }
}
