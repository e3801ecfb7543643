/*
 * Runs one gamepad-driven ship. Each Update reads the pad, moves and clamps the ship, and fires
 * pooled bullets on fresh button presses. It also tracks the hit flash, shield, hull and score
 * multiplier, then advances every live bullet; Draw renders the shield, the ship and the live
 * bullets. Each weapon has a fixed bullet array built in the constructor plus a queue of idle
 * bullets: firing dequeues one, and UpdateBullets enqueues it again when it dies. Button presses
 * are found by comparing CurrentGamePadState with LastGamePadState, which Update saves as its
 * final step.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace IronCore4Player
{
    /// <summary>
    /// Stats are public fields that other game code can read and change between updates; the caps
    /// on hull and shield points are applied only inside Update.
    /// </summary>
    public class Player
    {
        InputState inputState;

        public Texture2D texture;
        public Vector2 position;
        public Vector2 speed;
        public Vector2 origin;
        public float rotation;
        public float scale;
        public bool alive;
        public bool isDestroyed = false;
        /// <summary>
        /// Milliseconds counted down once the hull reaches zero before alive is cleared; Update
        /// puts it back to 300 when it runs out.
        /// </summary>
        public double aliveFalseDelay = 300;

        /// <summary>
        /// Both are clamped to 0 through 100 in Update, and shieldAlive follows shieldPts being at
        /// least 1.
        /// </summary>
        public int shieldPts;
        public int hullPts;

        /// <summary>
        /// Ammo for the special weapons: each accepted press of the matching button spends one
        /// point.
        /// </summary>
        public int bluePts;
        public int redPts;
        public int greenPts;
        public int yellowPts;

        public int score;
        public int kills;
        /// <summary>
        /// Derived every Update from streak: below 10 gives 1, 10 to 24 gives 2, 25 to 34 gives 3,
        /// 35 to 49 gives 4, and 50 or more gives 5.
        /// </summary>
        public int multiplier;
        public int streak;

		private Texture2D shieldTexture;
        private Texture2D waterfallTexture;
        private Effect refractionEffect;
        private Vector2 shieldOrigin;
        public bool shieldAlive;
        /// <summary>
        /// While true the ship is tinted red and redDrawTime counts down; Update clears it when
        /// that timer runs out.
        /// </summary>
        public bool playerIsHit;
        /// <summary>
        /// Milliseconds left in the red hit flash; reset to 250 when it drops below zero.
        /// </summary>
        private double redDrawTime = 250;

        /// <summary>
        /// Rerolled every Update by UpdateLaserDamage, as are the other weapon damage values.
        /// </summary>
        public int laserDamage;
        public Bullet[] laserArray;

		private Game Game;

        /// <summary>
        /// Size of the laser pool and so the most lasers in flight at once; the field initializer
        /// runs before the constructor sizes the pool, so changing it afterwards does not resize
        /// laserArray.
        /// </summary>
        public int fireRate = 20;
        /// <summary>
        /// Idle lasers only: a bullet leaves on firing and returns when UpdateBullets sees it die.
        /// </summary>
        public Queue<Bullet> freeLasers;

        public int blueDamage;
        public Bullet[] blueArray;

        /// <summary>
        /// Fifty blue bullets, enough for ten five-bullet volleys in flight.
        /// </summary>
        public int blueFireRate = 50;
        public Queue<Bullet> freeBlue;

        public int redDamage;
        public Bullet[] redArray;

        /// <summary>
        /// Only one red bullet exists, so a new red shot can start only after the previous one has
        /// died.
        /// </summary>
        public int redFireRate = 1;
        public Queue<Bullet> freeRed;

        public Bullet[] greenArray;

        public int greenFireRate = 1;
        public Queue<Bullet> freeGreen;

        public int yellowDamage;
        public Bullet[] yellowArray;

        /// <summary>
        /// Must stay at least 5, because UpdateBullets indexes yellowArray[0] through
        /// yellowArray[4] directly.
        /// </summary>
        public int yellowFireRate = 5;
        public Queue<Bullet> freeYellow;

        /// <summary>
        /// Phase angles, in radians, of yellow bullets 1 to 4 around bullet 0; each grows by its
        /// own Speed every UpdateBullets call, so the four orbit at different rates.
        /// </summary>
        private Single Angle1;
        float Speed1 = 0.2f;

        private Single Angle2;
        float Speed2 = 0.25f;

        private Single Angle3;
        float Speed3 = 0.3f;

        private Single Angle4;
        float Speed4 = 0.35f;

        /// <summary>
        /// Orbit radius, in pixels, of yellow bullets 1 to 4 around bullet 0.
        /// </summary>
        float distance = 60;

        public bool Bomb = false;
        public Vector2 BombPosition;
        public double BombTime = 1000;

        /// <summary>
        /// Kept across updates so a press counts only on the update a button goes down.
        /// </summary>
        GamePadState CurrentGamePadState;
        GamePadState LastGamePadState;

		/// <summary>
		/// Loads the ship, shield and effect assets through Game.Content and puts the ship at
		/// startPosition with full shield and hull. It then fills each bullet pool, so every bullet
		/// starts idle in its queue.
		/// </summary>
		public Player(Game Game, string assetName, Vector2 startPosition, InputState inputState)
        {
            this.Game = Game;


            waterfallTexture = Game.Content.Load<Texture2D>("Effects/waterfall");
            refractionEffect = Game.Content.Load<Effect>("Effects/refraction");

            texture = Game.Content.Load<Texture2D>(assetName);
            position = startPosition;
            speed = Vector2.Zero;
            scale = 1.0f;
            rotation = 0;
			this.inputState = inputState;
            alive = true;
            isDestroyed = false;
            aliveFalseDelay = 300;
            // Center of the texture, used as the draw origin so position names the ship's center;
            // integer division drops the half pixel on odd sizes.
            origin = new Vector2(texture.Width / 2, texture.Height / 2);

            shieldPts = 100;
            hullPts = 100;

            bluePts = 0;
            redPts = 0;
            greenPts = 0;
            yellowPts = 0;

            score = 0;
            kills = 0;
            multiplier = 1;
            streak = 0;

            shieldTexture = Game.Content.Load<Texture2D>("Player/shield");
            shieldOrigin = new Vector2(shieldTexture.Width / 2, shieldTexture.Height / 2);
            shieldAlive = true;
            playerIsHit = false;
            redDrawTime = 250;

            Bomb = false;
            BombTime = 1000;

            // Every pool uses the blue bullet texture; each array keeps all bullets for updating
            // and drawing, while the queue holds only the idle ones.
            laserArray = new Bullet[fireRate];
            freeLasers = new Queue<Bullet>(fireRate);

            for (int i = 0; i < laserArray.Length; i++)
            {
                laserArray[i] = new Bullet(Game, "Player/blueBullet");
                freeLasers.Enqueue(laserArray[i]);
            }

            blueArray = new Bullet[blueFireRate];
            freeBlue = new Queue<Bullet>(blueFireRate);

            for (int i = 0; i < blueArray.Length; i++)
            {
                blueArray[i] = new Bullet(Game, "Player/blueBullet");
                freeBlue.Enqueue(blueArray[i]);
            }

            redArray = new Bullet[redFireRate];
            freeRed = new Queue<Bullet>(redFireRate);

            for (int i = 0; i < redArray.Length; i++)
            {
                redArray[i] = new Bullet(Game, "Player/blueBullet");
                freeRed.Enqueue(redArray[i]);
            }

            greenArray = new Bullet[greenFireRate];
            freeGreen = new Queue<Bullet>(greenFireRate);

            for (int i = 0; i < greenArray.Length; i++)
            {
                greenArray[i] = new Bullet(Game, "Player/blueBullet");
                freeGreen.Enqueue(greenArray[i]);
            }

            yellowArray = new Bullet[yellowFireRate];
            freeYellow = new Queue<Bullet>(yellowFireRate);

            for (int i = 0; i < yellowArray.Length; i++)
            {
                yellowArray[i] = new Bullet(Game, "Player/blueBullet");
                freeYellow.Enqueue(yellowArray[i]);
            }


        }

        #region Update

        /// <summary>
        /// Reads the pad for playerIndex, then handles movement, timers, firing, stat clamping and
        /// bullet updates in that order.
        /// </summary>
        public void Update(PlayerIndex playerIndex, GameTime gameTime)
        {
            CurrentGamePadState = GamePad.GetState(playerIndex);

            if (isDestroyed == false)
            {
                // Stick Y is positive when pushed up while screen Y grows downward, so the Y
                // component is negated.
                Vector2 thrustMove = new Vector2(1, -1);

                //move the player
                speed += CurrentGamePadState.ThumbSticks.Left * thrustMove * .75f;
                // Speed is raised before the move and damped after it. Holding the stick fully
                // right, speed settles at 6.75, since 0.9 × (6.75 + 0.75) = 6.75, and the ship
                // moves 7.5 pixels per update.
                position += speed;
                speed *= 0.9f;

                // Keeps the ship's edges within X 130 to 1150 and its top edge at or below Y 300;
                // with a 64-pixel-wide texture, X stays between 162 and 1118. Speed is not zeroed,
                // so the ship stays pinned while the stick pushes into a wall.
                if ((position.X - texture.Width / 2) < 130)
                {
                    position.X = 130 + texture.Width / 2;
                }

                if ((position.X + texture.Width / 2) > 1150)
                {
                    position.X = 1150 - texture.Width / 2;
                }

                if ((position.Y - texture.Height / 2) < 300)
                {
                    position.Y = 300 + texture.Height / 2;
                }
            }

            // Checked before shieldPts is clamped below, so negative points also switch the shield
            // off.
            if (shieldPts >= 1)
            {
                shieldAlive = true;
            }
            else shieldAlive = false;

            // The timer runs only while the flash is on; a new hit during the flash does not
            // restart it.
            if (playerIsHit == true)
            {
                redDrawTime -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            if (redDrawTime < 0)
            {
                redDrawTime = 250;
                playerIsHit = false;
            }

            // Fires one laser per press, on the update the trigger goes down, because the trigger
            // must have been up in LastGamePadState.
            if (CurrentGamePadState.IsButtonDown(Buttons.RightTrigger) &&
            LastGamePadState.IsButtonUp(Buttons.RightTrigger))
            {
                FireBullet();
            }

            // Requires five free blue bullets so a volley is never partial; the five shots spread
            // sideways at -5, -2, 0, 2 and 5 pixels per step.
            if (CurrentGamePadState.IsButtonDown(Buttons.X) &&
            LastGamePadState.IsButtonUp(Buttons.X) && bluePts >= 1 && freeBlue.Count >= 5)
            {
                FireBlueBullets(new Vector2(0, -10));
                FireBlueBullets(new Vector2(-2, -10));
                FireBlueBullets(new Vector2(2, -10));
                FireBlueBullets(new Vector2(-5, -10));
                FireBlueBullets(new Vector2(5, -10));
                bluePts--;
            }

            if (CurrentGamePadState.IsButtonDown(Buttons.B) &&
            LastGamePadState.IsButtonUp(Buttons.B) && redPts >= 1)
            {
                FireRedBullets(new Vector2(0, -6));
                redPts--;
            }

            if (CurrentGamePadState.IsButtonDown(Buttons.A) &&
            LastGamePadState.IsButtonUp(Buttons.A) && greenPts >= 1)
            {
                FireGreenBullets(new Vector2(0, -4));

                greenPts--;
            }

            // All five yellow bullets leave with the same speed, and UpdateBullets then moves
            // bullets 1 to 4 in circles around bullet 0.
            if (CurrentGamePadState.IsButtonDown(Buttons.Y) &&
            LastGamePadState.IsButtonUp(Buttons.Y) && yellowPts >= 1 && freeYellow.Count >= 5)
            {
                FireYellowBullets(new Vector2(0, -6));
                FireYellowBullets(new Vector2(0, -6));
                FireYellowBullets(new Vector2(0, -6));
                FireYellowBullets(new Vector2(0, -6));
                FireYellowBullets(new Vector2(0, -6));
                yellowPts--;
            }

            // Hull above 100 is cut back. At zero or below the ship counts as destroyed, which
            // stops movement and hides the ship and its bullets in Draw.
            if (hullPts > 100) { hullPts = 100; }
            else if (hullPts <= 0)
            {
                hullPts = 0;

                // The explosion starts once, on the update the ship is destroyed.
                if (!isDestroyed)
                {
                    InGameScreen.particleSys.ExplosionBlue.AddParticles(position);
                    ScreenManager.ExplodeSound();
                }
                isDestroyed = true;

                // Counts down only while the hull stays at zero; at 60 updates per second, alive
                // turns false after 18 updates.
                aliveFalseDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                if (aliveFalseDelay < 0)
                {
                    alive = false;
                    aliveFalseDelay = 300;
                }
            }

            if (shieldPts > 100) { shieldPts = 100; }
            else if (shieldPts < 0) { shieldPts = 0; }

            // A streak of 30 passes only the third test, giving a multiplier of 3.
            if (streak < 10) { multiplier = 1; }
            if (streak >= 10 && streak < 25) { multiplier = 2; }
            if (streak >= 25 && streak < 35) { multiplier = 3; }
            if (streak >= 35 && streak < 50) { multiplier = 4; }
            if (streak >= 50) { multiplier = 5; }



            // Damage is rerolled after the bullets move, so the damage values change every update.
            UpdateBullets(gameTime);
            UpdateLaserDamage();

            // Saved last so the next Update compares against this update's buttons; without it, a
            // held button would fire on every update.
            LastGamePadState = CurrentGamePadState;
        }

        #endregion

        #region Draw

        /// <summary>
        /// Opens and closes its own SpriteBatch passes, so no Begin may be active on spriteBatch
        /// when this is called.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (shieldAlive == true)
            {
                // Immediate mode issues the shield draw at once, so the refraction pass applied
                // between Begin and Draw affects it.
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                // The scroll is driven by game time through GameData.MoveInCircle, which keeps the
                // refraction moving.
                refractionEffect.Parameters["DisplacementScroll"]
                    .SetValue(GameData.MoveInCircle(gameTime, 1.0f));

                refractionEffect.CurrentTechnique.Passes[0].Apply();

                // Set after Apply, which binds the effect's own textures.
                Game.GraphicsDevice.Textures[1] = waterfallTexture;

                spriteBatch.Draw(shieldTexture, position, null,
                    Color.White, rotation,
                    shieldOrigin,
                    1.0f, SpriteEffects.None, 0.9f);

                spriteBatch.End();


                // A second, plain pass draws the shield again at the ship's scale with default
                // blending.
                spriteBatch.Begin();

                //draw a temporary halo behind the ship
                spriteBatch.Draw(shieldTexture, position, null,
                    Color.White, rotation,
                    shieldOrigin,
                    scale, SpriteEffects.None, 1.0f);

                spriteBatch.End();
            }

            spriteBatch.Begin();
            // Bullets are drawn only while the ship survives, although UpdateBullets keeps moving
            // them.
            if (isDestroyed == false)
            {
                //main ship
                if (playerIsHit == true)
                {
                    spriteBatch.Draw(texture, position, null,
                       Color.Red, rotation,
                       origin, scale, SpriteEffects.None, 1.0f);
                }
                else
                {
                    spriteBatch.Draw(texture, position, null,
                        Color.White, rotation,
                        origin, scale, SpriteEffects.None, 1.0f);



                }

                foreach (Bullet bullet in laserArray) { if (bullet.alive) { bullet.Draw(spriteBatch); } }
                foreach (Bullet bullet in blueArray) { if (bullet.alive) { bullet.Draw(spriteBatch); } }
                foreach (Bullet bullet in redArray) { if (bullet.alive) { bullet.Draw(spriteBatch); } }
                foreach (Bullet bullet in greenArray) { if (bullet.alive) { bullet.Draw(spriteBatch); } }
                foreach (Bullet bullet in yellowArray) { if (bullet.alive) { bullet.Draw(spriteBatch); } }
            }
            spriteBatch.End();


        }

        #endregion

        #region Fire Bullets

        #region FireRegularBullet

        /// <summary>
        /// Dequeues until it finds an idle laser, then launches it 13 pixels above the ship's
        /// center at 10 pixels per step upward, and stops. A dequeued bullet that is still alive is
        /// not put back; it re-enters the queue when UpdateBullets sees it die.
        /// </summary>
        private void FireBullet()
        {
            for (int i = 0; i < fireRate && freeLasers.Count > 0; i++)
            {
                Bullet bullet = freeLasers.Dequeue();

                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.position = new Vector2(position.X, position.Y - 13);
                    bullet.speed = new Vector2(0, -10);

                    ScreenManager.laserEffect.Play();

                    break;
                }
            }
        }
        #endregion

        #region FireBlueBullet

        /// <summary>
        /// Works like FireBullet, using the blue pool and the given speed; each call launches at
        /// most one bullet, so Update calls it once per bullet of a volley.
        /// </summary>
        private void FireBlueBullets(Vector2 speed)
        {
            for (int i = 0; i < blueFireRate && freeBlue.Count > 0; i++)
            {
                Bullet bullet = freeBlue.Dequeue();

                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.position = new Vector2(position.X, position.Y - 13);
                    bullet.speed = speed;

                    ScreenManager.laserBlue.Play();

                    break;
                }
            }
        }
        #endregion

        #region FireRedBullet

        /// <summary>
        /// Launches the single red bullet if the queue holds it idle, playing two sounds together.
        /// </summary>
        private void FireRedBullets(Vector2 speed)
        {
            for (int i = 0; i < redFireRate && freeRed.Count > 0; i++)
            {
                Bullet bullet = freeRed.Dequeue();

                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.position = new Vector2(position.X, position.Y - 13);
                    bullet.speed = speed;

                    ScreenManager.laserGreen.Play();
                    ScreenManager.laserBlue.Play();

                    break;
                }
            }
        }
        #endregion

        #region FireGreenBullet

        /// <summary>
        /// Same pooled launch for the single green bullet, with one sound.
        /// </summary>
        private void FireGreenBullets(Vector2 speed)
        {
            for (int i = 0; i < greenFireRate && freeGreen.Count > 0; i++)
            {
                Bullet bullet = freeGreen.Dequeue();

                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.position = new Vector2(position.X, position.Y - 13);
                    bullet.speed = speed;

                    ScreenManager.laserGreen.Play();

                    break;
                }
            }
        }
        #endregion

        #region FireYellowBullets

        /// <summary>
        /// Launches one yellow bullet per call; Update's five calls empty the five-bullet pool.
        /// </summary>
        private void FireYellowBullets(Vector2 speed)
        {
            for (int i = 0; i < yellowFireRate && freeYellow.Count > 0; i++)
            {
                Bullet bullet = freeYellow.Dequeue();

                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.position = new Vector2(position.X, position.Y - 13);
                    bullet.speed = speed;

                    ScreenManager.laserGreen.Play();
                    ScreenManager.laserBlue.Play();

                    break;
                }
            }
        }
        #endregion

        #endregion

        #region Update Bullets

        /// <summary>
        /// For each pool, moves every live bullet and kills it once its Y falls below 10. It then
        /// emits the bullet's trail particles and re-enqueues it if alive is false by then. Dead
        /// bullets are skipped, so a bullet returns to its queue only on the update it dies here.
        /// </summary>
        private void UpdateBullets(GameTime gameTime)
        {


            foreach (Bullet bullet in laserArray)
            {
                if (bullet.alive)
                {
                    bullet.Update(Game, gameTime);

                    // Only the top edge is checked, because every shot fired in this class starts
                    // moving upward.
                    if (bullet.position.Y < 10)
                    {
                        bullet.alive = false;
                    }

                    // Particles are still added on the update the bullet dies, at its last
                    // position.
                    InGameScreen.particleSys.NormalLaserTrail.AddParticles(bullet.position);

                    if (!bullet.alive)
                    {
                        freeLasers.Enqueue(bullet);
                    }
                }
            }

            foreach (Bullet bullet in blueArray)
            {
                if (bullet.alive)
                {
                    bullet.Update(Game, gameTime);

                    if (bullet.position.Y < 10)
                    {
                        bullet.alive = false;
                    }

                    InGameScreen.particleSys.BlueAtoms.AddParticles(bullet.position);

                    if (!bullet.alive)
                    {
                        freeBlue.Enqueue(bullet);
                    }
                }
            }

            foreach (Bullet bullet in redArray)
            {
                if (bullet.alive)
                {
                    bullet.Update(Game, gameTime);

                    if (bullet.position.Y < 10)
                    {
                        bullet.alive = false;
                    }

                    // Five pairs of emissions per update give the red shot a denser trail.
                    InGameScreen.particleSys.RedAtoms.AddParticles(bullet.position);
                    InGameScreen.particleSys.BossFireTrail.AddParticles(bullet.position);
                    InGameScreen.particleSys.RedAtoms.AddParticles(bullet.position);
                    InGameScreen.particleSys.BossFireTrail.AddParticles(bullet.position);
                    InGameScreen.particleSys.RedAtoms.AddParticles(bullet.position);
                    InGameScreen.particleSys.BossFireTrail.AddParticles(bullet.position);
                    InGameScreen.particleSys.RedAtoms.AddParticles(bullet.position);
                    InGameScreen.particleSys.BossFireTrail.AddParticles(bullet.position);
                    InGameScreen.particleSys.RedAtoms.AddParticles(bullet.position);
                    InGameScreen.particleSys.BossFireTrail.AddParticles(bullet.position);

                    if (!bullet.alive)
                    {
                        freeRed.Enqueue(bullet);
                    }
                }
            }

            foreach (Bullet bullet in greenArray)
            {
                if (bullet.alive)
                {
                    bullet.Update(Game, gameTime);

                    if (bullet.position.Y < 10)
                    {
                        bullet.alive = false;
                    }

                    InGameScreen.particleSys.GreenAtoms.AddParticles(bullet.position);

                    // Spins the green bullet a quarter radian per update.
                    bullet.rotation += 0.25f;

                    if (!bullet.alive)
                    {
                        freeGreen.Enqueue(bullet);
                    }
                }
            }

            foreach (Bullet bullet in yellowArray)
            {
                if (bullet.alive)
                {
                    bullet.Update(Game, gameTime);

                    if (bullet.position.Y < 10)
                    {
                        bullet.alive = false;
                    }

                    InGameScreen.particleSys.YellowAtoms.AddParticles(bullet.position);
                    InGameScreen.particleSys.FireYellowTrail.AddParticles(bullet.position);

                    if (!bullet.alive)
                    {
                        freeYellow.Enqueue(bullet);
                    }
                }
            }

            #region Shooting Instructions

            // Bullets 1 to 4 are placed every update, alive or not, at distance from bullet 0;
            // with Angle1 at 0, bullet 1 sits 60 pixels right of it. This runs after their own
            // Update, so the orbit overrides any move from their own speed.
            Angle1 += Speed1;
            Angle2 += Speed2;
            Angle3 += Speed3;
            Angle4 += Speed4;

            yellowArray[1].position = yellowArray[0].position
                + new Vector2((float)Math.Cos(Angle1) * (distance)
                , (float)Math.Sin(Angle1) * (distance));

            yellowArray[2].position = yellowArray[0].position
                + new Vector2((float)Math.Cos(Angle2) * (distance)
                , (float)Math.Sin(Angle2) * (distance));

            yellowArray[3].position = yellowArray[0].position
                + new Vector2((float)Math.Cos(Angle3) * (distance)
                , (float)Math.Sin(Angle3) * (distance));

            yellowArray[4].position = yellowArray[0].position
                + new Vector2((float)Math.Cos(Angle4) * (distance)
                , (float)Math.Sin(Angle4) * (distance));

            // Each orbiting bullet also spins at its own rate.
            yellowArray[1].rotation += 0.1f;
            yellowArray[2].rotation += 0.15f;
            yellowArray[3].rotation += 0.2f;
            yellowArray[4].rotation += 0.25f;

            #endregion
        }

        /// <summary>
        /// Picks fresh damage values each update from GameData.Random; the two arguments set each
        /// weapon's range.
        /// </summary>
        private void UpdateLaserDamage()
        {
            laserDamage = GameData.Random.Next(3, 10);
            blueDamage = GameData.Random.Next(10, 15);
            redDamage = GameData.Random.Next(15, 30);
            yellowDamage = GameData.Random.Next(10, 25);
        }

        #endregion

        /// <summary>
        /// Axis-aligned box the size of the full texture, centered on position; it ignores scale
        /// and rotation.
        /// </summary>
        public Rectangle CollisionRect
        {
            get
            {
                return new Rectangle((int)position.X - texture.Width / 2, (int)position.Y - texture.Height / 2, texture.Width, texture.Height);
            }
        }
    }
}
