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
    // for now it just fires out fire!
    public class BossFireParticleSystem : ParticleEngine
    {
        public BossFireParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {

        }

        // messy, but need to be variated....
        protected override void InitializeConstants()
        {
            // Tuning values the base engine reads when it spawns particles.
            textureFilename = "Particles/explosion";

            minInitialSpeed = 20;
            maxInitialSpeed = 125;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.05f;
            maxLifetime = 0.5f;

            minScale = 0.01f;
            // Scale varies from 0.01 to 0.1 per particle.
            maxScale = 0.1f;

            minNumParticles = 5;
            maxNumParticles = 10;

            minRotationSpeed = -MathHelper.PiOver4; // makes it fan out!
            maxRotationSpeed = MathHelper.PiOver4;

            // Additive blending brightens where particles overlap.
            spriteBlendMode = BlendState.Additive;

            // A higher DrawOrder means this draws after components with lower values.
            DrawOrder = 200;
        }

        /// <summary>
        /// The acceleration is set so the velocity reaches zero at the end of the lifetime. For
        /// example, speed 100 with lifetime 0.25 gives acceleration -400.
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
