/*
 * Defines a green explosion on the shared particle engine with a fixed scale of 0.3 and 20 to 25
 * particles per burst, each braking to rest by the end of its life.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    public class ExplosionGreenParticleSystem : ParticleEngine
    {
        public ExplosionGreenParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosiongreen";

            minInitialSpeed = 20;
            maxInitialSpeed = 65;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.3f;
            maxLifetime = 0.9f;

            minScale = 0.3f;
            maxScale = 0.3f;

            minNumParticles = 20;
            maxNumParticles = 25;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = BlendState.Additive;

            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Replaces the zero acceleration range. -Velocity/Lifetime brakes linearly to a stop,
            // e.g. 60 units/s with a 0.6 s lifetime gives -100 units/s².
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
