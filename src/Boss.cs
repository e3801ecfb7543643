/*
 * Runs a boss enemy. The constructor sets health and a fixed-size bullet pool for one of five boss
 * types. UpdateBoss moves the ship with random drift held inside a screen region, rolls a
 * per-frame chance to fire a volley, then calls UpdateBullets; DrawBoss draws the ship, a health
 * bar and every live bullet. Bullets live in five static array/queue pairs, one per type: the
 * arrays hold every bullet and the queues hold those free to fire, so fire methods take from a
 * queue and UpdateBullets puts each bullet back when it dies. UpdateBullets and DrawBullets walk
 * all five arrays, so a boss of each type must have been constructed before either runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    /// <summary>
    /// Boss class
    /// </summary>
    public class Boss : EnemyShip
    {
        /// <summary>
        /// Declared with new to hide the base class member of the same name; DrawBoss stretches
        /// this texture to show remaining health.
        /// </summary>
        new Texture2D hullBar;
        /// <summary>
        /// Tint for the ship sprite in DrawBoss; white draws the texture with its own colours.
        /// </summary>
        Color color;

        /// <summary>
        /// Selects health, pool size, bullet sprite and firing pattern. Only 0 to 4 are handled;
        /// any other value leaves the pools and MaxHealth unset by this constructor and fires
        /// nothing in UpdateBoss.
        /// </summary>
        public int BossType;

        public int laserDamage;
        /// <summary>
        /// Pool for type 0: the array owns every bullet for updating and drawing, the queue lists
        /// the ones not in flight. These are static, so a second boss of the same type replaces
        /// both; the same holds for the four pairs below.
        /// </summary>
        public static Bullet[] laserArray0;
        public static Queue<Bullet> freeBossLasers0;

        public static Bullet[] laserArray1;
        public static Queue<Bullet> freeBossLasers1;

        public static Bullet[] laserArray2;
        public static Queue<Bullet> freeBossLasers2;

        public static Bullet[] laserArray3;
        public static Queue<Bullet> freeBossLasers3;

        public static Bullet[] laserArray4;
        public static Queue<Bullet> freeBossLasers4;

        /// <summary>
        /// Places the boss above the screen at Y -400, moving straight down 2 per frame, then
        /// builds the pool for its type. Each pool gets fireRate bullets, all queued as free, so
        /// the pool size equals fireRate, which the fire methods also use as their search limit.
        /// </summary>
        public Boss(Game Game, string asset, int bossType)
            : base(Game, asset)
        {
            BossType = bossType;
            position = new Vector2(640, -400);
            speed = new Vector2(0, 2);
            hullBar = Game.Content.Load<Texture2D>("Hud/redBar");
            color = Color.White;

            // Each branch has the same shape: set MaxHealth, set fireRate, allocate array and
            // queue of that size, fill both with new bullets using the type's sprite. Type 4 must
            // allocate 10 because UpdateBullets indexes laserArray4[0] through [9], and type 1
            // needs at least 4 for laserArray1[0] through [3].
            if (bossType == 0)
            {
                this.MaxHealth = 500;
                fireRate = 2;

                laserArray0 = new Bullet[fireRate];
                freeBossLasers0 = new Queue<Bullet>(fireRate);

                for (int i = 0; i < laserArray0.Length; i++)
                {
                    laserArray0[i] = new Bullet(Game, "EnemySprites/greenBullet");

                    freeBossLasers0.Enqueue(laserArray0[i]);
                }
            }
            else if (bossType == 1)
            {
                this.MaxHealth = 1000;
                fireRate = 4;

                laserArray1 = new Bullet[fireRate];
                freeBossLasers1 = new Queue<Bullet>(fireRate);

                for (int i = 0; i < laserArray1.Length; i++)
                {
                    laserArray1[i] = new Bullet(Game, "EnemySprites/greyBullet");

                    freeBossLasers1.Enqueue(laserArray1[i]);
                }
            }
            else if (bossType == 2)
            {
                this.MaxHealth = 1500;
                fireRate = 4;

                laserArray2 = new Bullet[fireRate];
                freeBossLasers2 = new Queue<Bullet>(fireRate);

                for (int i = 0; i < laserArray2.Length; i++)
                {
                    laserArray2[i] = new Bullet(Game, "EnemySprites/redBullet");

                    freeBossLasers2.Enqueue(laserArray2[i]);
                }
            }
            else if (bossType == 3)
            {
                this.MaxHealth = 2000;
                fireRate = 5;

                laserArray3 = new Bullet[fireRate];
                freeBossLasers3 = new Queue<Bullet>(fireRate);

                for (int i = 0; i < laserArray3.Length; i++)
                {
                    laserArray3[i] = new Bullet(Game, "EnemySprites/redBullet");

                    freeBossLasers3.Enqueue(laserArray3[i]);
                }
            }
            else if (bossType == 4)
            {
                this.MaxHealth = 2500;
                fireRate = 10;

                laserArray4 = new Bullet[fireRate];
                freeBossLasers4 = new Queue<Bullet>(fireRate);

                for (int i = 0; i < laserArray4.Length; i++)
                {
                    laserArray4[i] = new Bullet(Game, "EnemySprites/greenBullet");

                    freeBossLasers4.Enqueue(laserArray4[i]);
                }
            }
        }

        /// <summary>
        /// Per-frame step: move, adjust speed, clamp health, maybe fire, then advance bullets.
        /// Speed changed here takes effect on the next call's position update.
        /// </summary>
        public void UpdateBoss(Game Game, GameTime gameTime)
        {
            position += speed;

            // Once the boss has descended to Y 200, speed is replaced every frame by random
            // components from -3 to 2, since Random.Next excludes its upper bound, ending the
            // straight entry descent. While Y is below 200 the previous speed carries over.
            if (position.Y >= 200)
                speed = new Vector2(GameData.Random.Next(-3, 3), GameData.Random.Next(-3, 3));

            // Right-edge steering: when X plus half the texture width reaches 1150, X speed drops
            // by 1 or 2 and Y speed shifts by one either way. Example: X 1100 with a 120-wide
            // texture gives 1160, so the boss is pushed left. These checks adjust the speed just
            // chosen above rather than replacing it.
            if (position.X + (this.texture.Width / 2) >= 1150)
            {
                speed.X -= GameData.Random.Next(1, 3);

                switch (GameData.Random.Next(2))
                {
                    case 0 :
                        speed.Y++;
                        break;
                    case 1:
                        speed.Y--;
                        break;
                }
            }

            // Mirror of the right-edge check: a left edge at or below 130 raises X speed by 1 or
            // 2.
            if (position.X - (this.texture.Width / 2) <= 130)
            {
                speed.X += GameData.Random.Next(1, 3);

                switch (GameData.Random.Next(2))
                {
                    case 0:
                        speed.Y++;
                        break;
                    case 1:
                        speed.Y--;
                        break;
                }
            }

            // At Y 350 or more, lower on screen, Y speed drops by 1 or 2 so the boss heads back
            // up, with a one-step random change to X speed.
            if (position.Y >= 350)
            {
                speed.Y -= GameData.Random.Next(1, 3);

                switch (GameData.Random.Next(2))
                {
                    case 0:
                        speed.X++;
                        break;
                    case 1:
                        speed.X--;
                        break;
                }
            }

            // At Y 130 or less the boss is pushed down; between 130 and 200 nothing replaces
            // speed, so this push persists until Y reaches 200.
            if (position.Y <= 130)
            {
                speed.Y += GameData.Random.Next(1, 3);

                switch (GameData.Random.Next(2))
                {
                    case 0:
                        speed.X++;
                        break;
                    case 1:
                        speed.X--;
                        break;
                }
            }

            // Keeps Health at 0 or more, so the health bar width in DrawBoss never goes negative.
            if (this.Health < 0)
                this.Health = 0;

            // Firing needs enough free bullets for the whole volley, a random roll, and the boss
            // inside the screen rectangle. Next(10) <= 1 passes for 0 or 1, a 2-in-10 chance per
            // frame.
            switch (BossType)
            {
                case 0 :
                    if (Boss.freeBossLasers0.Count >= 2 && GameData.Random.Next(10) <= 1 && !IsOutOfBounds(Game1.SCREEN_RECT))
                    {
                        // Only rolls 0 and 1 fire, so a passed check fires on half of those
                        // frames; each choice launches two bullets, a straight pair or an angled
                        // pair.
                        switch (GameData.Random.Next(4))
                        {
                            case 0 :
                                Type0FireBullet1();
                                Type0FireBullet2();
                                break;
                            case 1 :
                                Type0FireBullet3();
                                Type0FireBullet4();
                                break;
                        }
                    }

                    break;

                case 1 :
                    // Types 1 to 3 fire volleys of 4, 4 and 5 bullets, and the required free count
                    // equals the pool size, so a volley waits until the whole pool is back in its
                    // queue.
                    if (Boss.freeBossLasers1.Count >= 4 && GameData.Random.Next(10) <= 1 && !IsOutOfBounds(Game1.SCREEN_RECT))
                    {
                        Type1FireBullet1();
                        Type1FireBullet2();
                        Type1FireBullet3();
                        Type1FireBullet4();
                    }

                    break;

                case 2 :
                    if (Boss.freeBossLasers2.Count >= 4 && GameData.Random.Next(10) <= 1 && !IsOutOfBounds(Game1.SCREEN_RECT))
                    {
                        Type2FireBullet1();
                        Type2FireBullet2();
                        Type2FireBullet3();
                        Type2FireBullet4();
                    }

                    break;

                case 3 :
                    if (Boss.freeBossLasers3.Count >= 5 && GameData.Random.Next(10) <= 1 && !IsOutOfBounds(Game1.SCREEN_RECT))
                    {
                        Type3FireBullet1();
                        Type3FireBullet2();
                        Type3FireBullet3();
                        Type3FireBullet4();
                        Type3FireBullet5();
                    }

                    break;
                case 4:
                    // Type 4 has no free-count check and uses Next(20) <= 1, a 2-in-20 chance.
                    // Each fire method stops on its own when the queue empties, so a volley may
                    // come out short.
                    if (GameData.Random.Next(20) <= 1 && !IsOutOfBounds(Game1.SCREEN_RECT))
                    {
                        // Rolls 4 and 5 fire nothing. Case 0 fires a five-bullet spread, cases 1
                        // and 2 one straight bullet each, and case 3 a three-bullet fan.
                        switch (GameData.Random.Next(6))
                        {
                            case 0 :
                                Type4FireBullet1();
                                Type4FireBullet2();
                                Type4FireBullet3();
                                Type4FireBullet4();
                                Type4FireBullet5();
                                break;
                            case 1 :
                                Type4FireBullet6();
                                break;
                            case 2 :
                                Type4FireBullet7();
                                break;
                            case 3 :
                                Type4FireBullet8();
                                Type4FireBullet9();
                                Type4FireBullet10();
                                break;
                        }
                    }

                    break;
            }

            // Bullets advance after firing, so a bullet launched this frame also moves this frame.
            UpdateBullets(Game, gameTime);      
        }

        /// <summary>
        /// Advances every live bullet of all five pools, adds its trail particles, kills it when it
        /// leaves the play area or this boss is dead, and returns each bullet that died to its free
        /// queue. Dead bullets are skipped, so a bullet is queued once per death.
        /// </summary>
        public void UpdateBullets(Game Game, GameTime gameTime)
        {
            // Type 0 bullets are only checked against the bottom bound.
            foreach (Bullet b in Boss.laserArray0)
            {
                if (b.alive)
                {
                    b.Update(Game, gameTime);
                    InGameScreen.particleSys.FireGreenTrail.AddParticles(b.position);

                    // 730 is past the 720 bottom edge used by Bullet.Update. The !alive test reads
                    // the boss's own flag, so all in-flight bullets die with the boss.
                    if (b.position.Y > 730 || !alive)
                        b.alive = false;

                    // This also catches bullets that Bullet.Update already killed once they passed
                    // Y 720 plus half their height.
                    if (!b.alive)
                        Boss.freeBossLasers0.Enqueue(b);
                }
            }

            foreach (Bullet b in Boss.laserArray1)
            {
                if (b.alive)
                {
                    b.Update(Game, gameTime);
                    InGameScreen.particleSys.FireGreyTrail.AddParticles(b.position);

                    // Type 1 bullets turn sideways (below), so they also die past X -10 or 1290.
                    if (b.position.Y > 730 || b.position.X < -10 || b.position.X > 1290 || !alive)
                        b.alive = false;

                    if (!b.alive)
                        Boss.freeBossLasers1.Enqueue(b);
                }
            }

            // Fixed turning points for the four type 1 slots: slots 0 and 1 turn left and right
            // below Y 400, slots 2 and 3 below 500, losing their downward speed. These run after
            // the loop, so the turn shows on the next frame. The check reads position only, so it
            // also applies to dead bullets, whose speed is set again when they are fired.
            if (Boss.laserArray1[0].position.Y > 400)
                Boss.laserArray1[0].speed = new Vector2(-2, 0);

            if (Boss.laserArray1[1].position.Y > 400)
                Boss.laserArray1[1].speed = new Vector2(2, 0);

            if (Boss.laserArray1[2].position.Y > 500)
                Boss.laserArray1[2].speed = new Vector2(-2, 0);

            if (Boss.laserArray1[3].position.Y > 500)
                Boss.laserArray1[3].speed = new Vector2(2, 0);

            // Type 2 bullets fly straight down, so only the bottom bound is checked.
            foreach (Bullet b in Boss.laserArray2)
            {
                if (b.alive)
                {
                    b.Update(Game, gameTime);
                    InGameScreen.particleSys.BossFireTrail.AddParticles(b.position);

                    if (b.position.Y > 730 || !alive)
                        b.alive = false;

                    if (!b.alive)
                        Boss.freeBossLasers2.Enqueue(b);
                }
            }

            // Type 3 bullets add one fire particle and two grey particles per frame.
            foreach (Bullet b in Boss.laserArray3)
            {
                if (b.alive)
                {
                    b.Update(Game, gameTime);
                    InGameScreen.particleSys.BossFireTrail.AddParticles(b.position);
                    InGameScreen.particleSys.FireGreyTrail.AddParticles(b.position);
                    InGameScreen.particleSys.FireGreyTrail.AddParticles(b.position);

                    if (b.position.Y > 730 || !alive)
                        b.alive = false;

                    if (!b.alive)
                        Boss.freeBossLasers3.Enqueue(b);
                }
            }

            // Type 4 trails are added per slot below, after this loop.
            foreach (Bullet b in Boss.laserArray4)
            {
                if (b.alive)
                {
                    b.Update(Game, gameTime);

                    if (b.position.Y > 730 || !alive)
                        b.alive = false;

                    if (!b.alive)
                        Boss.freeBossLasers4.Enqueue(b);
                }
            }

            // Slots 0 to 4 get fire trails, 5 grey, 6 yellow, 7 to 9 green. The colour follows the
            // array slot, not the Type4 method that launched the bullet, because the queue hands
            // out slots in the order they were freed.
            if (Boss.laserArray4[0].alive)
                InGameScreen.particleSys.BossFireTrail.AddParticles(Boss.laserArray4[0].position);

            if (Boss.laserArray4[1].alive)
                InGameScreen.particleSys.BossFireTrail.AddParticles(Boss.laserArray4[1].position);

            if (Boss.laserArray4[2].alive)
                InGameScreen.particleSys.BossFireTrail.AddParticles(Boss.laserArray4[2].position);

            if (Boss.laserArray4[3].alive)
                InGameScreen.particleSys.BossFireTrail.AddParticles(Boss.laserArray4[3].position);

            if (Boss.laserArray4[4].alive)
                InGameScreen.particleSys.BossFireTrail.AddParticles(Boss.laserArray4[4].position);

            if (Boss.laserArray4[5].alive)
                InGameScreen.particleSys.FireGreyTrail.AddParticles(Boss.laserArray4[5].position);

            if (Boss.laserArray4[6].alive)
                InGameScreen.particleSys.FireYellowTrail.AddParticles(Boss.laserArray4[6].position);

            if (Boss.laserArray4[7].alive)
                InGameScreen.particleSys.FireGreenTrail.AddParticles(Boss.laserArray4[7].position);

            if (Boss.laserArray4[8].alive)
                InGameScreen.particleSys.FireGreenTrail.AddParticles(Boss.laserArray4[8].position);

            if (Boss.laserArray4[9].alive)
                InGameScreen.particleSys.FireGreenTrail.AddParticles(Boss.laserArray4[9].position);
        }

        /// <summary>
        /// Draws the ship, then the health bar, then all live bullets from every pool.
        /// </summary>
        public void DrawBoss(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, color, rotation, origin, scale, SpriteEffects.None, 1);
            // Bar width scales with Health over MaxHealth: a 100-pixel bar at 250 of 500 health is
            // drawn 50 wide. Its origin centres it on the boss X, and it sits half the texture
            // width plus 15 pixels above the boss position.
            spriteBatch.Draw(hullBar, new Rectangle((int)position.X, (int)position.Y - (this.texture.Width / 2 + 15),
                (int)(hullBar.Width * ((double)(Health) / MaxHealth)), hullBar.Height), null, Color.White, 0, 
                new Vector2(hullBar.Width / 2, 0), SpriteEffects.None, 0);

            DrawBullets(spriteBatch);
        }

        /// <summary>
        /// Walks every pool regardless of this boss's type, drawing only bullets marked alive.
        /// </summary>
        public void DrawBullets(SpriteBatch spriteBatch)
        {
            foreach (Bullet b in Boss.laserArray0)
                if (b.alive)
                    b.Draw(spriteBatch);

            foreach (Bullet b in Boss.laserArray1)
                if (b.alive)
                    b.Draw(spriteBatch);

            foreach (Bullet b in Boss.laserArray2)
                if (b.alive)
                    b.Draw(spriteBatch);

            foreach (Bullet b in Boss.laserArray3)
                if (b.alive)
                    b.Draw(spriteBatch);

            foreach (Bullet b in Boss.laserArray4)
                if (b.alive)
                    b.Draw(spriteBatch);
        }

        /// <summary>
        /// Shared fire pattern: dequeue entries until one is not alive, place it at an offset from
        /// the boss position with a set speed, play both laser sounds and stop. A dequeued entry
        /// that is still alive is not put back here; UpdateBullets queues it when it dies. This one
        /// fires straight down from 20 right and 20 below.
        /// </summary>
        private void Type0FireBullet1()
        {
            // fireRate bounds the search, and the Count check stops it on an empty queue, where
            // Dequeue would throw.
            for (int i = 0; i < fireRate && freeBossLasers0.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers0.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X +20, this.position.Y +20);
                    b.speed = new Vector2(0, 5);

                    // Both sounds play for every bullet, so a five-bullet volley plays each five
                    // times.
                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    // Ends the search after one bullet, so each call launches at most one.
                    break;
                }
            }
        }

        /// <summary>
        /// Straight down from 20 left; with Type0FireBullet1 it forms the parallel pair.
        /// </summary>
        private void Type0FireBullet2()
        {
            for (int i = 0; i < fireRate && freeBossLasers0.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers0.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 20, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Angled pair: this one starts 40 left and drifts left at 2 per frame.
        /// </summary>
        private void Type0FireBullet3()
        {
            for (int i = 0; i < fireRate && freeBossLasers0.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers0.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 40, this.position.Y + 20);
                    b.speed = new Vector2(-2, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Starts 40 right and drifts right, mirroring Type0FireBullet3.
        /// </summary>
        private void Type0FireBullet4()
        {
            for (int i = 0; i < fireRate && freeBossLasers0.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers0.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 40, this.position.Y + 20);
                    b.speed = new Vector2(2, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Type 1 volley: four straight bullets at X offsets +5, -5, -10 and +10; UpdateBullets
        /// later turns each sideways according to its slot.
        /// </summary>
        private void Type1FireBullet1()
        {
            for (int i = 0; i < fireRate && freeBossLasers1.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers1.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 5, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type1FireBullet2()
        {
            for (int i = 0; i < fireRate && freeBossLasers1.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers1.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 5, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type1FireBullet3()
        {
            for (int i = 0; i < fireRate && freeBossLasers1.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers1.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 10, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type1FireBullet4()
        {
            for (int i = 0; i < fireRate && freeBossLasers1.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers1.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 10, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Type 2 volley: four straight bullets at X offsets +5, -5, -40 and +40.
        /// </summary>
        private void Type2FireBullet1()
        {
            for (int i = 0; i < fireRate && freeBossLasers2.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers2.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 5, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type2FireBullet2()
        {
            for (int i = 0; i < fireRate && freeBossLasers2.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers2.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 5, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type2FireBullet3()
        {
            for (int i = 0; i < fireRate && freeBossLasers2.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers2.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 40, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type2FireBullet4()
        {
            for (int i = 0; i < fireRate && freeBossLasers2.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers2.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 40, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Type 3 volley fans out: offsets +5, -5, -40 and +40 drift at -2, +2, -1 and +1, and the
        /// fifth goes straight from the centre.
        /// </summary>
        private void Type3FireBullet1()
        {
            for (int i = 0; i < fireRate && freeBossLasers3.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers3.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 5, this.position.Y + 20);
                    b.speed = new Vector2(-2, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type3FireBullet2()
        {
            for (int i = 0; i < fireRate && freeBossLasers3.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers3.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 5, this.position.Y + 20);
                    b.speed = new Vector2(2, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type3FireBullet3()
        {
            for (int i = 0; i < fireRate && freeBossLasers3.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers3.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 40, this.position.Y + 20);
                    b.speed = new Vector2(-1, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type3FireBullet4()
        {
            for (int i = 0; i < fireRate && freeBossLasers3.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers3.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 40, this.position.Y + 20);
                    b.speed = new Vector2(1, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type3FireBullet5()
        {
            for (int i = 0; i < fireRate && freeBossLasers3.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers3.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// The type 4 spread reuses the type 3 offsets and drifts for its first four bullets;
        /// Type4FireBullet5 goes straight from 40 right.
        /// </summary>
        private void Type4FireBullet1()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 5, this.position.Y + 20);
                    b.speed = new Vector2(-2, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type4FireBullet2()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 5, this.position.Y + 20);
                    b.speed = new Vector2(2, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type4FireBullet3()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 40, this.position.Y + 20);
                    b.speed = new Vector2(-1, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type4FireBullet4()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 40, this.position.Y + 20);
                    b.speed = new Vector2(1, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type4FireBullet5()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 40, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Single straight bullet from the boss X; Type4FireBullet7 fires the same shot.
        /// </summary>
        private void Type4FireBullet6()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        private void Type4FireBullet7()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X, this.position.Y + 20);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Starts level with the boss position rather than 20 below; with the next two methods it
        /// forms a three-way fan.
        /// </summary>
        private void Type4FireBullet8()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X, this.position.Y + 0);
                    b.speed = new Vector2(0, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Starts 5 left and drifts left at 3 per frame.
        /// </summary>
        private void Type4FireBullet9()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X - 5, this.position.Y + 20);
                    b.speed = new Vector2(-3, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }

        /// <summary>
        /// Starts 5 right and drifts right at 3, mirroring Type4FireBullet9.
        /// </summary>
        private void Type4FireBullet10()
        {
            for (int i = 0; i < fireRate && freeBossLasers4.Count > 0; i++)
            {
                Bullet b = Boss.freeBossLasers4.Dequeue();

                if (!b.alive)
                {
                    b.alive = true;
                    b.position = new Vector2(this.position.X + 5, this.position.Y + 20);
                    b.speed = new Vector2(3, 5);

                    ScreenManager.laserEffect.Play();
                    ScreenManager.enemyLaser.Play();

                    break;
                }
            }
        }
    }
}
