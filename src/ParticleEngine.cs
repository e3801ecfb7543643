using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    /// <summary>
    /// Base of every particle system: a fixed pool of particles, started in bursts by
    /// AddParticles and drawn fading out over their lifetime. Each system sets its texture and
    /// ranges in InitializeConstants.
    /// </summary>
    public abstract class ParticleEngine : DrawableGameComponent
    {
        /// <summary>
        /// How many bursts can be alive at once; with maxNumParticles it sizes the pool.
        /// </summary>
        int howManyEffects;

        Particle[] particles;
        Queue<Particle> freeParticles;

        Texture2D texture;
        Vector2 origin;
        SpriteBatch spriteBatch;

        protected string textureFilename;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;
        protected int minNumParticles;
        protected int maxNumParticles;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        protected BlendState spriteBlendMode;

        protected ParticleEngine(Game game, int howManyEffects)
            : base(game)
        {
            this.howManyEffects = howManyEffects;
        }

        protected abstract void InitializeConstants();

        public override void Initialize()
        {
            InitializeConstants();

            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(particles.Length);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }

            base.Initialize();
        }

        protected override void LoadContent()
        {
            texture = Game.Content.Load<Texture2D>(textureFilename);
            origin = GameData.GetOrigin(texture);
            spriteBatch = new SpriteBatch(GraphicsDevice);

            base.LoadContent();
        }

        /// <summary>
        /// Starts a burst of min to max particles at where, as many as the free pool holds.
        /// </summary>
        public void AddParticles(Vector2 where)
        {
            int numParticles = GameData.Random.Next(minNumParticles, maxNumParticles + 1);

            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                InitializeParticle(freeParticles.Dequeue(), where);
            }
        }

        /// <summary>
        /// Starts one particle at where, heading in a random direction, with speed,
        /// acceleration, lifetime, scale and rotation speed drawn from the ranges.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            float angle = RandomBetween(0, MathHelper.TwoPi);
            Vector2 direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

            p.Initialize(where,
                direction * RandomBetween(minInitialSpeed, maxInitialSpeed),
                direction * RandomBetween(minAcceleration, maxAcceleration),
                RandomBetween(minLifetime, maxLifetime),
                RandomBetween(minScale, maxScale),
                RandomBetween(minRotationSpeed, maxRotationSpeed));
        }

        static float RandomBetween(float min, float max)
        {
            return min + (float)GameData.Random.NextDouble() * (max - min);
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(dt);

                    // Freed in the frame its life runs out.
                    if (!p.Active)
                        freeParticles.Enqueue(p);
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, spriteBlendMode);

            foreach (Particle p in particles)
            {
                if (!p.Active)
                    continue;

                // Fully opaque at birth, gone at the end of its life.
                float alpha = 1 - p.TimeSinceStart / p.Lifetime;

                spriteBatch.Draw(texture, p.Position, null, Color.White * alpha, p.Rotation, origin,
                    p.Scale, SpriteEffects.None, 0);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
