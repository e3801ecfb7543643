/*
 * Defines a red explosion that matches the green one in every range except its texture, so each
 * burst sends 20 to 25 particles that slow to rest over their lifetimes.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    public class ExplosionRedParticleSystem : ParticleEngine
    {
        public ExplosionRedParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosionred";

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
            // Must follow the base call, whose Velocity and Lifetime it reads; e.g. 40 units/s
            // over 0.4 s gives an acceleration of -100 units/s².
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
