/*
 * Sets up the base particle engine for a brief, additively blended green burst of 5 to 10 small
 * particles, each of which slows to a stop.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    public class GreenMoleculeParticleSystem : ParticleEngine
    {
        public GreenMoleculeParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosiongreen";

            minInitialSpeed = 20;
            maxInitialSpeed = 125;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.009f;
            maxLifetime = 0.03f;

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
            // Under constant acceleration this brings speed to zero exactly as the lifetime ends;
            // for example, velocity 100 with lifetime 0.02 gives acceleration -5000.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
