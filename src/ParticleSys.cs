/*
 * Creates every particle effect the game uses, registers each as a game component so the framework
 * runs it, and hands them out through read-only properties. Initialize must run before any
 * property is read, because every field stays null until then. Each constructor gets a different
 * count as its second argument, from 6 for the large explosion up to 200 for the boss fire trail.
 * Callers reach an effect only through this object, so adding an effect means a field, a creation
 * step in Initialize and a getter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace IronCore4Player
{
    public class ParticleSys : GameComponent
    {
        /// <summary>
        /// Explosion effects: one per color, plus large and small variants.
        /// </summary>
        ExplosionBlueParticleSystem explosionBlue;
        ExplosionRedParticleSystem explosionRed;
        ExplosionYellowParticleSystem explosionYellow;
        ExplosionGreenParticleSystem explosionGreen;
        ExplosionPurpleParticleSystem explosionPurple;
        LgExplosionParticleSystem lgExplosion;
        SmExplosionParticleSystem smExplosion;

        /// <summary>
        /// Trail and exhaust effects for lasers, player ships and the boss fire colors.
        /// </summary>
        LaserTrailParticleSystem normalLaserTrail;
        PlayerExhaustParticleSystem playerExhaust;
        BossFireParticleSystem bossfireTrail;
        BossFireGreenParticleSystem fireGreenTrail;
        BossFireYellowParticleSystem fireYellowTrail;
        BossFireGreyParticleSystem fireGreyTrail;

        /// <summary>
        /// Molecule bursts in four colors, each tuned for very short particle lifetimes.
        /// </summary>
        BlueMoleculeParticleSystem blueAtoms;
        RedMoleculeParticleSystem redAtoms;
        GreenMoleculeParticleSystem greenAtoms;
        YellowMoleculeParticleSystem yellowAtoms;
              

        /// <summary>
        /// Only stores the game; no particle system exists until Initialize runs.
        /// </summary>
        public ParticleSys(Game Game)
            : base(Game)
        { }

        /// <summary>
        /// Builds all seventeen systems and adds each one to Game.Components straight after
        /// creating it, so the game updates and draws it alongside its other components.
        /// base.Initialize runs last, once the list is complete.
        /// </summary>
        public override void Initialize()
        {
            // initialize the particle systems
            explosionBlue = new ExplosionBlueParticleSystem(this.Game, 25);
            // Each system's own DrawOrder, set in its InitializeConstants, decides where it is
            // drawn among the components, not the order of these Add calls.
            this.Game.Components.Add(explosionBlue);

            explosionRed = new ExplosionRedParticleSystem(this.Game, 25);
            this.Game.Components.Add(explosionRed);

            explosionYellow = new ExplosionYellowParticleSystem(this.Game, 25);
            this.Game.Components.Add(explosionYellow);

            explosionGreen = new ExplosionGreenParticleSystem(this.Game, 25);
            this.Game.Components.Add(explosionGreen);

            explosionPurple = new ExplosionPurpleParticleSystem(this.Game, 25);
            this.Game.Components.Add(explosionPurple);

            // Large explosions get the smallest count of any system, 6.
            lgExplosion = new LgExplosionParticleSystem(this.Game, 6);
            this.Game.Components.Add(lgExplosion);

            smExplosion = new SmExplosionParticleSystem(this.Game, 35);
            this.Game.Components.Add(smExplosion);

            playerExhaust = new PlayerExhaustParticleSystem(this.Game, 100);
            this.Game.Components.Add(playerExhaust);

            normalLaserTrail = new LaserTrailParticleSystem(this.Game, 60);
            this.Game.Components.Add(normalLaserTrail);


            // The boss fire trail gets the largest count, 200.
            bossfireTrail = new BossFireParticleSystem(this.Game, 200);
            this.Game.Components.Add(bossfireTrail);

            fireGreenTrail = new BossFireGreenParticleSystem(this.Game, 100);
            this.Game.Components.Add(fireGreenTrail);

            fireYellowTrail = new BossFireYellowParticleSystem(this.Game, 100);
            this.Game.Components.Add(fireYellowTrail);

            fireGreyTrail = new BossFireGreyParticleSystem(this.Game, 75);
            this.Game.Components.Add(fireGreyTrail);

            // The four molecule systems get different counts (100, 50, 35, 75), even where their
            // other settings match.
            blueAtoms = new BlueMoleculeParticleSystem(this.Game, 100);
            this.Game.Components.Add(blueAtoms);

            redAtoms = new RedMoleculeParticleSystem(this.Game, 50);
            this.Game.Components.Add(redAtoms);

            greenAtoms = new GreenMoleculeParticleSystem(this.Game, 35);
            this.Game.Components.Add(greenAtoms);

            yellowAtoms = new YellowMoleculeParticleSystem(this.Game, 75);
            this.Game.Components.Add(yellowAtoms);			
            // Ensure the base initialize gets called too
            base.Initialize();
        }


        /// <summary>
        /// Like every getter below, this returns null if read before Initialize has run.
        /// </summary>
        public ExplosionBlueParticleSystem ExplosionBlue
        {
            get { return this.explosionBlue; }
        }

        public ExplosionRedParticleSystem ExplosionRed
        {
            get { return this.explosionRed; }
        }

        public ExplosionYellowParticleSystem ExplosionYellow
        {
            get { return this.explosionYellow; }
        }

        public ExplosionGreenParticleSystem ExplosionGreen
        {
            get { return this.explosionGreen; }
        }

        public ExplosionPurpleParticleSystem ExplosionPurple
        {
            get { return this.explosionPurple; }
        }

        public LgExplosionParticleSystem LgExplosion
        {
            get { return this.lgExplosion; }
        }

        public SmExplosionParticleSystem SmExplosion
        {
            get { return this.smExplosion; }
        }

        public LaserTrailParticleSystem NormalLaserTrail
        {
            get { return this.normalLaserTrail; }
        }

        public PlayerExhaustParticleSystem PlayerExhaust
        {
            get { return this.playerExhaust; }
        }

        public BossFireParticleSystem BossFireTrail
        {
            get { return this.bossfireTrail; }
        }

        public BossFireGreenParticleSystem FireGreenTrail
        {
            get { return this.fireGreenTrail; }
        }

        public BossFireYellowParticleSystem FireYellowTrail
        {
            get { return this.fireYellowTrail; }
        }

        public BossFireGreyParticleSystem FireGreyTrail
        {
            get { return this.fireGreyTrail; }
        }

        public BlueMoleculeParticleSystem BlueAtoms
        {
            get { return this.blueAtoms; }
        }

        public RedMoleculeParticleSystem RedAtoms
        {
            get { return this.redAtoms; }
        }

        public GreenMoleculeParticleSystem GreenAtoms
        {
            get { return this.greenAtoms; }
        }

        public YellowMoleculeParticleSystem YellowAtoms
        {
            get { return this.yellowAtoms; }
        }
            
    }
}
