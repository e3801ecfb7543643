/*
 * Defines a blue burst effect on the shared particle engine. It sets the random ranges for each
 * particle, then makes every particle slow to rest over its own lifetime.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    public class BlueMoleculeParticleSystem : ParticleEngine
    {
        public BlueMoleculeParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosionblue";

            minInitialSpeed = 20;
            maxInitialSpeed = 125;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.009f; 
            maxLifetime = 0.030f;

            minScale = 0.05f;
            maxScale = 0.2f;

            minNumParticles = 5;
            maxNumParticles = 10;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = BlendState.Additive;

            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Reads Velocity and Lifetime after the base call. -Velocity/Lifetime stops a particle
            // in one lifetime, e.g. 100 units/s over 0.02 s gives -5000 units/s².
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
