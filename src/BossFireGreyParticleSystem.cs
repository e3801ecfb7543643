#region Using Statements
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace IronCore4Player
{
    /// <summary>
    /// A type of ParticleSystem - this one looks like
    /// a fireball with black smoke.  Adapted from an
    /// XNA sample.
    /// </summary>
    public class BossFireGreyParticleSystem : ParticleEngine
    {

        /// <summary>
        /// howManyEffects is passed straight through to ParticleEngine.
        /// </summary>
        public BossFireGreyParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects) { }

        protected override void InitializeConstants()
        {
            // Grey fire: it lives longer than the red burst but is drawn smaller.
            textureFilename = "Particles/fireGrey";

            // Set the values that'll affect how the particles move
            minInitialSpeed = 20;
            maxInitialSpeed = 125;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            // Set the values that'll affect how the particles fade
            minLifetime = .05f;
            // At a speed of 125 and a lifetime of 0.5, the particle slows by 250 per second and
            // travels 125 × 0.5 / 2 ≈ 31 before stopping.
            maxLifetime = .5f;
            minScale = .01f;
            // Scales run from 0.01 to 0.1 of the texture size.
            maxScale = .1f;

            // Set the values that'll affect how many particles are created
            minNumParticles = 5;
            maxNumParticles = 10;

            // Having some slight randomness in the direction the
            // particles shoot makes for a more interesting effect.
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            // use additive blending
            spriteBlendMode = BlendState.Additive;

            // Give Particle Systems a relatively high DrawOrder
            // setting to ensure particle effects will draw over most
            // other objects.  But set them behind the ScreenManager,
            // never in front of it.
            DrawOrder = 200;
        }

        /// <summary>
        /// We're using some randomness in the settings we use to create
        /// fire.  This override does some additional randomizing for the
        /// particles when this system creates them.
        /// </summary>
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // allow the base class to do everything normally
            base.InitializeParticle(p, where);
            // then give the particle some acceleration that will make it look
            // like fire and smoke.
            p.Acceleration = -p.Velocity / p.Lifetime;
            // This will set the particles velocity to 0 at the end
            // of its life, no matter what its starting speed is.
        }
    }
}
