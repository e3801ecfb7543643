/*
 * Defines a yellow molecule burst with the same ranges as the blue one: 5 to 10 tiny, very
 * short-lived particles that brake to a stop.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    public class YellowMoleculeParticleSystem : ParticleEngine
    {
        public YellowMoleculeParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosionyellow";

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
            // Lifetimes are 0.009 to 0.030 s, so braking is steep: 20 units/s over 0.01 s gives
            // -2000 units/s². The positive minimum lifetime keeps this division finite.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
