#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace IronCore4Player
{
    /// <summary>
    /// The exhaust behind each ship, started at two points every frame: a few short-lived sparks.
    /// </summary>
    public class PlayerExhaustParticleSystem : ParticleEngine
    {
        public PlayerExhaustParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "Particles/explosionblue";

            minInitialSpeed = 10;
            maxInitialSpeed = 40;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.05f;
            maxLifetime = 0.2f;

            minScale = 0.02f;
            maxScale = 0.05f;

            minNumParticles = 1;
            maxNumParticles = 3;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            spriteBlendMode = BlendState.Additive;

            DrawOrder = 200;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // The sparks stop where they die, so the trail stays behind the ship.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

    }
}
