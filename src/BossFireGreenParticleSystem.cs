#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    /// <summary>
    /// Green fire trail of boss and player shots, like the grey one in green.
    /// </summary>
    public class BossFireGreenParticleSystem : ParticleEngine
    {
        public BossFireGreenParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/fireGreen";

            minInitialSpeed = 20;
            maxInitialSpeed = 125;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.05f;
            maxLifetime = 0.5f;

            minScale = 0.01f;
            maxScale = 0.1f;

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
            // This will set the particles velocity to 0 at the end of its life.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
