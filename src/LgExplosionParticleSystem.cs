#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    /// <summary>
    /// The large explosion of a rammed or bombed ship: many big, slow-fading fragments.
    /// </summary>
    public class LgExplosionParticleSystem : ParticleEngine
    {
        public LgExplosionParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosion";

            minInitialSpeed = 40;
            maxInitialSpeed = 250;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.5f;
            maxLifetime = 1.5f;

            minScale = 0.3f;
            maxScale = 0.6f;

            minNumParticles = 30;
            maxNumParticles = 40;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = BlendState.Additive;

            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Each fragment slows to a stop as its life ends.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
