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
    public class ExplosionBlueParticleSystem : ParticleEngine
    {

        /// <summary>
        /// howManyEffects is passed straight through to ParticleEngine.
        /// </summary>
        public ExplosionBlueParticleSystem(Game game, int howManyEffects)
            : base(game, howManyEffects) { }

        protected override void InitializeConstants()
        {
            // Blue explosion: 20 to 25 particles at a fixed 0.3 scale.
            textureFilename = "Particles/explosionblue";

            // Set the values that'll affect how the particles move
            minInitialSpeed = 20;
            maxInitialSpeed = 65;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            // Set the values that'll affect how the particles fade
            minLifetime = .3f;
            maxLifetime = .9f;
            minScale = .3f;
            // Since the minimum equals the maximum, every particle has the same scale.
            maxScale = .3f;

            // Set the values that'll affect how many particles are created
            minNumParticles = 20;
            maxNumParticles = 25;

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
