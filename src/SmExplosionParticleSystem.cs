/*
 * Defines a small explosion using the blue explosion texture, with lifetimes of 0.1 to 0.5 seconds
 * and 10 to 15 particles per burst, each slowing to rest.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    public class SmExplosionParticleSystem : ParticleEngine
    {
        public SmExplosionParticleSystem(Game game, int howManyEffects)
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

            minLifetime = 0.1f;
            maxLifetime = 0.5f;

            minScale = 0.08f;
            maxScale = 0.17f;

            minNumParticles = 10;
            maxNumParticles = 15;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = BlendState.Additive;

            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Overrides the zero acceleration range after the base call. For example, 125 units/s
            // over 0.5 s gives -250 units/s², so speed reaches zero as the lifetime ends.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
