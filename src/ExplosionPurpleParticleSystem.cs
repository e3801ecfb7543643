using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace IronCore4Player
{
    // This is a particle engine, but with variations!
    // this one fires out a purple explosion!
    public class ExplosionPurpleParticleSystem : ParticleEngine
    {
        public ExplosionPurpleParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {

        }

        /// <summary>
        /// Sets the tuning values the base engine reads when it spawns particles.
        /// </summary>
        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosionpurple";

            minInitialSpeed = 20;
            maxInitialSpeed = 65;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.3f;
            maxLifetime = 0.9f;

            minScale = 0.3f;
            // Min and max are equal, so every particle has the same scale.
            maxScale = 0.3f;

            minNumParticles = 20;
            maxNumParticles = 25;

            minRotationSpeed = -MathHelper.PiOver4; // makes it fan out!
            maxRotationSpeed = MathHelper.PiOver4;

            // Additive blending brightens where particles overlap.
            spriteBlendMode = BlendState.Additive;

            // A higher DrawOrder means this draws after components with lower values.
            DrawOrder = 200;
        }

        /// <summary>
        /// The acceleration is set so the velocity reaches zero exactly at the end of the lifetime
        /// (v + a*t = 0). For example, speed 60 with lifetime 0.5 gives acceleration -120.
        /// </summary>
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // first let it do its work
            base.InitializeParticle(p, where);

            // then decelerate it smoothly to a stop
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
