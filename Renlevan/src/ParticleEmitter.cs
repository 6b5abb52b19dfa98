/*
 * Abstract base for pooled particle emitters. Subclasses fill the protected min/max ranges in
 * InitializeConstants. Initialize then builds a fixed array of maxNumParticles particles, all
 * queued as free, and LoadContent loads the texture, so both must run before Update or Draw.
 * Particles leave the free queue through Emit, Burst or AddParticles, each of which stops once the
 * queue is empty, and Update returns them when their lifetime runs out. Draw renders every active
 * particle, fading it in and out over its life.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Renlevan
{
    public abstract class ParticleEmitter
    {
        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;

        public Vector2 Position;

        public Color EmitColor = Color.White;

        public int ParticlesPerSecond;
        
		/// <summary>
		/// Fraction of a particle owed by Emit between frames; it is below one after each call.
		/// </summary>
		private float particlePartToEmit;

        private Game game;
        private Texture2D texture;
        private Vector2 origin;

        protected Random random;

        /// <summary>
        /// Fixed pool created by Initialize; freeParticles holds the ones not in use.
        /// </summary>
        private Particle[] particles;
        private Queue<Particle> freeParticles;

        //particle properties - these are the min and max for our random value generators
        protected int minNumParticles;
        protected int maxNumParticles;
        protected string textureFilename;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;

        protected float minAcceleration;
        protected float maxAcceleration;

        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        protected float minLifetime;
        protected float maxLifetime;

        protected float minScale;
        protected float maxScale;

        public Color startColor;
        public Color endColor;
        
        protected float startScale;
        protected float endScale;

        protected BlendState blendState;

        protected abstract void InitializeConstants();

        public int FreeParticleCount
        {
            get { return freeParticles.Count; }
        }

        public int MaxNumParticles
        {
            get { return maxNumParticles; }
        }

        protected ParticleEmitter(Game game)
        {
            this.game = game;
            random = new Random();

        }

        /// <summary>
        /// Defaults are set before InitializeConstants, so a subclass only overrides the colours
        /// and scales it needs. Calling Initialize again discards the old pool along with any live
        /// particles.
        /// </summary>
        public void Initialize()
        {
            startColor = Color.White;
            endColor = Color.White;
            startScale = 1.0f;
            endScale = 1.0f;
            InitializeConstants();

            //initialize queues, load content, and set up our particle array
            particles = new Particle[maxNumParticles];
            freeParticles = new Queue<Particle>(maxNumParticles);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }

            particlePartToEmit = 0.0f;
        }

        public void LoadContent()
        {
                     
            if (String.IsNullOrEmpty(textureFilename))
            {
                // If this happens, create a subclass of ParticleEmitter, and set the textureFilename in the InitializeConstants
                // and fill in a texture.

                const string message = "Set textureFilename in InitializeConstants() of this particle emitter subclass";
                throw new InvalidOperationException(message);
            }

            texture = game.Content.Load<Texture2D>(textureFilename);
            // The texture centre becomes the origin for rotating and scaling each particle;
            // integer division drops half a pixel on odd sizes.
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        public void AddParticles(Vector2 where, Color color)
        {
            // The cast truncates, so with 20 and 25 the count is 20 to 24.
            int numParticles = (int)RandomBetween(minNumParticles, maxNumParticles);

            for (int i = 0; i < numParticles && freeParticles.Count > 0; ++i)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where, color);
            }
        }

        public void Emit(float dt, Color color)
        {
            // accumulate how many particles to emit
            // and then only fire off ones for now
            particlePartToEmit += dt * ParticlesPerSecond;
            // Example: ParticlesPerSecond 30 at dt 1/60 adds 0.5 per call, so one particle leaves
            // every second frame. Whole particles that could not leave because the pool was empty
            // are dropped, not owed.
            for (int i = 0; i < (int)particlePartToEmit && freeParticles.Count > 0; ++i)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, Position, color);
            }

            // use frational part we did not shoot off, if any
            particlePartToEmit -= (int)particlePartToEmit;
        }

        // allows for an explosion of particles with default lifetime set by min/max in 
        // Initialize functions
        public void Burst(int numParticles, Color color)
        {
            for (int i = 0; i < numParticles && freeParticles.Count > 0; ++i)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, Position, color);
            }
        }

        /// <summary>
        /// Lifetime is overwritten after InitializeParticle, so values a subclass derived from the
        /// first lifetime, such as Acceleration, stay as they were computed.
        /// </summary>
        public void Burst(int numParticles, Color color, float minLifetime, float maxLifetime)
        {
            for (int i = 0; i < numParticles && freeParticles.Count > 0; ++i)
            {
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, Position, color);
                p.Lifetime = RandomBetween(minLifetime, maxLifetime);
            }
        }

        /// <summary>
        /// Picks a random direction plus a random speed, acceleration, lifetime and spin within the
        /// subclass ranges. Speed and acceleration both point along that one direction, and a
        /// rotation of -1 makes Particle choose a random start angle. Subclass overrides call this
        /// first and then adjust the particle.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where, Color color)
        {
            Vector2 direction = PickRandomDirection();

            float velocity = RandomBetween(minInitialSpeed, maxInitialSpeed);
            float acceleration = RandomBetween(minAcceleration, maxAcceleration);
            float lifetime = RandomBetween(minLifetime, maxLifetime);
            float rotationSpeed = RandomBetween(minRotationSpeed, maxRotationSpeed);

            p.Initialize(
                where,
                velocity * direction,
                -1,
                acceleration * direction,
                lifetime,
                startScale,
                endScale,
                rotationSpeed,
                color);
        }

        protected virtual Vector2 PickRandomDirection()
        {
            float angle = RandomBetween(0, MathHelper.TwoPi);
            return new Vector2(
                (float)Math.Cos(angle),
                (float)Math.Sin(angle)
                );
        }

        protected float RandomBetween(float min, float max)
        {
            // Uniform in [min, max), and still valid when min exceeds max, giving a value between
            // the two.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Continuous emission at ParticlesPerSecond runs first, so new particles also advance this
        /// frame. A particle goes back to the free queue only on the update that ends its life, so
        /// it is enqueued once.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            Emit(dt, EmitColor);

            foreach (Particle particle in particles)
            {
                if (particle.Active)
                {
                    particle.Update(dt);

                    if(!particle.Active)
                    {
                        freeParticles.Enqueue(particle);
                    }
                }
            }
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Length; ++i)
            {
                Particle particle = particles[i];

                if (particle.Active)
                {
                    // progressMid is 0 at birth and death and 1 halfway: at progress 0.25 the
                    // colour is scaled by 0.75 and the size by 0.8125.
                    float progress = particle.TimeSinceStart / particle.Lifetime;
                    float progressMid = 4.0f * progress * (1.0f - progress);
                    Color color = particle.Color * progressMid;
                    float scale = particle.Scale * (0.75f + 0.25f * progress);
                    spriteBatch.Draw(texture, particle.Position, null, color, particle.Rotation, origin, scale, SpriteEffects.None, 0f);
                }
            }
        }
    }

}
