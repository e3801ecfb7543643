/*
 * Runs one round of a four-player vertical shooter. LoadContent fills fixed-size object pools,
 * Update advances one frame, Draw renders it and checks for game over, and ResetAllData rebuilds
 * the pools after a game over. Every ship, bullet, power-up and floating score sprite belongs to
 * an array that owns it for the whole game, plus a Queue of the ones free to reuse. A spawn method
 * dequeues a free object and sets alive; whichever loop then sees alive turn false enqueues it
 * again. Spawning is gated by masterDelay, the shared totalKills count and bossInPlay, and
 * collision code changes health, score and the shared bomb state in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace IronCore4Player
{
    public class InGameScreen
    {
        /// <summary>
        /// Kept from the constructor; the background, HUD and pause screen are built from the same
        /// instance.
        /// </summary>
        GraphicsDeviceManager graphics;

        // Internal class objects
        public static ParticleSys particleSys;
        /// <summary>
        /// One InputState is shared by all four Player objects and by the Start-button check in
        /// Update. Update calls inputState.Update() once per unpaused frame, before the players
        /// read it.
        /// </summary>
        InputState inputState;
        /// <summary>
        /// Moved and drawn only while the game is unpaused; Draw paints it first, outside this
        /// screen's sprite batch.
        /// </summary>
        Background background;
        /// <summary>
        /// Updated every unpaused frame after the background, and drawn last so it sits above
        /// players and enemies.
        /// </summary>
        HudOverlay hud;
        /// <summary>
        /// Built with a reference to this screen and given it again in LoadContent. It takes over
        /// both Update and Draw for as long as GameData.GamePaused is set.
        /// </summary>
        PauseScreen pauseScreen;

        // Player objects
        public Player player1, player2, player3, player4;
        /// <summary>
        /// indexPlayer1 is left at the enum default, PlayerIndex.One. Each index goes to the
        /// matching Player.Update, so each ship reads its own controller even though all four share
        /// inputState.
        /// </summary>
        PlayerIndex indexPlayer1, indexPlayer2 = PlayerIndex.Two, indexPlayer3 = PlayerIndex.Three,
            indexPlayer4 = PlayerIndex.Four;
        /// <summary>
        /// Filled through the out parameter of IsNewButtonPress with the controller that pressed
        /// Start. It is exposed read-only through PauseScreenController.
        /// </summary>
        public static PlayerIndex pauseScreenController;
        /// <summary>
        /// Spawn points for the four ships. Their Y values (519, 522.5, 522.5 and 524) are also the
        /// largest Y each ship may reach, enforced in UpdatePlayers.
        /// </summary>
        Vector2 p1StartPos, p2StartPos, p3StartPos, p4StartPos;

        #region Enemy Setup
        // Enemy count storage
        int totalKills;

        // Enemy 1-7 Objects
        EnemyShip[] E1Array;
        /// <summary>
        /// Type-1 pool. E1Array owns all three ships for the whole game and freeE1 holds the ones
        /// not in play. A ship goes back into freeE1 in UpdateEnemy on the frame it stops being
        /// alive.
        /// </summary>
        Queue<EnemyShip> freeE1;
        /// <summary>
        /// SpawnReset draws E1SpawnTime from E1SpawnMin up to, but not including, E1SpawnMax, so
        /// 500 to 999 ms. E1SpawnTime starts at the field default 0, so the first frame that ticks
        /// type 1 drives it below zero and spawns at once.
        /// </summary>
        int MaxE1 = 3, E1SpawnMin = 500, E1SpawnMax = 1000, E1SpawnTime;
        /// <summary>
        /// The bullet pool is sized by E1FireRate, so no more than two type-1 bullets can be in
        /// flight at a time, however many type-1 ships are alive.
        /// </summary>
        private Bullet[] E1Bullets;
        private Queue<Bullet> freeE1Bullets;
        /// <summary>
        /// Also the number of dequeue attempts EnemyFire makes per shot, so a larger value both
        /// grows the pool and allows more retries.
        /// </summary>
        int E1FireRate = 2;

        /// <summary>
        /// Type 2 follows the same pool layout as type 1.
        /// </summary>
        EnemyShip[] E2Array;
        Queue<EnemyShip> freeE2;
        /// <summary>
        /// Longer spawn gaps than type 1: 1200 to 3999 ms between spawns once this type's timer
        /// runs out.
        /// </summary>
        int MaxE2 = 3, E2SpawnMin = 1200, E2SpawnMax = 4000, E2SpawnTime;
        private Bullet[] E2Bullets;
        private Queue<Bullet> freeE2Bullets;
        /// <summary>
        /// Three bullets for type 2, which is also the retry limit in EnemyFire.
        /// </summary>
        int E2FireRate = 3;

        /// <summary>
        /// Type 3 uses the same spawn gaps and bullet count as type 1 but a different bullet
        /// sprite.
        /// </summary>
        EnemyShip[] E3Array;
        Queue<EnemyShip> freeE3;
        /// <summary>
        /// Type 3 has no kill gate in HandleEnemySpawning, so it can spawn from the start, like
        /// types 1 and 2.
        /// </summary>
        int MaxE3 = 3, E3SpawnMin = 500, E3SpawnMax = 1000, E3SpawnTime;
        private Bullet[] E3Bullets;
        private Queue<Bullet> freeE3Bullets;
        int E3FireRate = 2;

        /// <summary>
        /// Type 4 pool; this type only starts spawning after 50 total kills.
        /// </summary>
        EnemyShip[] E4Array;
        Queue<EnemyShip> freeE4;
        /// <summary>
        /// Same gap range as type 2, 1200 to 3999 ms.
        /// </summary>
        int MaxE4 = 3, E4SpawnMin = 1200, E4SpawnMax = 4000, E4SpawnTime;
        private Bullet[] E4Bullets;
        private Queue<Bullet> freeE4Bullets;
        int E4FireRate = 3;

        /// <summary>
        /// Type 5 pool; it needs 100 total kills before its first spawn.
        /// </summary>
        EnemyShip[] E5Array;
        Queue<EnemyShip> freeE5;
        /// <summary>
        /// Short gaps like type 1 (500 to 999 ms), but only once the kill gate is passed.
        /// </summary>
        int MaxE5 = 3, E5SpawnMin = 500, E5SpawnMax = 1000, E5SpawnTime;
        private Bullet[] E5Bullets;
        private Queue<Bullet> freeE5Bullets;
        int E5FireRate = 2;

        /// <summary>
        /// Type 6 pool, gated at 150 total kills.
        /// </summary>
        EnemyShip[] E6Array;
        Queue<EnemyShip> freeE6;
        int MaxE6 = 3, E6SpawnMin = 1200, E6SpawnMax = 4000, E6SpawnTime;
        private Bullet[] E6Bullets;
        private Queue<Bullet> freeE6Bullets;
        int E6FireRate = 3;

        /// <summary>
        /// Type 7 pool, gated at 200 total kills; it has the longest gaps and the largest bullet
        /// pool.
        /// </summary>
        EnemyShip[] E7Array;
        Queue<EnemyShip> freeE7;
        /// <summary>
        /// 2000 to 4999 ms between spawns.
        /// </summary>
        int MaxE7 = 3, E7SpawnMin = 2000, E7SpawnMax = 5000, E7SpawnTime;
        private Bullet[] E7Bullets;
        private Queue<Bullet> freeE7Bullets;
        /// <summary>
        /// Four bullets, so up to four type-7 shots can be in flight together.
        /// </summary>
        int E7FireRate = 4;

        // Bosses
        Boss[] bossArray;
        /// <summary>
        /// HandleEnemySpawning only calls BossSpawn while all five bosses sit in freeBoss, and
        /// BossSpawn activates one, so that path never has two bosses alive at once.
        /// </summary>
        Queue<Boss> freeBoss;
        /// <summary>
        /// Counts down in whole milliseconds and only while no boss is in play. 50000 ms at 16 ms
        /// per frame takes 3125 frames, about 52 seconds at 60 frames per second.
        /// </summary>
        int MaxBoss = 5; int BossSpawnTime = 50000;
        /// <summary>
        /// Set on a boss spawn. Cleared by a boss death in the collision code, or by Update once
        /// all five bosses are dead. While it is set, regular enemy spawns and random element drops
        /// stop, and players are tested against boss lasers.
        /// </summary>
        bool bossInPlay;
        #endregion

        #region Item Setup
        // Big explosions setup
        bool Bomb;
        /// <summary>
        /// Lifetime of the screen-wide bomb started by a boss death. It drains only while Bomb is
        /// set and is put back to 1000 when it runs out.
        /// </summary>
        double BombTime;
        /// <summary>
        /// Centre of the screen bomb. CheckBombCollision kills any alive enemy within 200 pixels of
        /// it while Bomb is set.
        /// </summary>
        Vector2 BombPosition;

        // Powerup setup
        Bullet[] BlueArray;
        /// <summary>
        /// Power-up pools of four each, dropped by dying enemies through SpawnPowerUp and collected
        /// in CheckItemsCollision. They use the Bullet type, which supplies the position, speed,
        /// alive flag and CollisionRect this code needs.
        /// </summary>
        Queue<Bullet> freeBlue;
        Bullet[] RedArray;
        Queue<Bullet> freeRed;
        Bullet[] GreenArray;
        Queue<Bullet> freeGreen;
        Bullet[] YellowArray;
        Queue<Bullet> freeYellow;

        /// <summary>
        /// Element pickups, four of each, dropped from above the screen by SpawnRandomElement. On
        /// pickup they add hull points: Fe 1, Ti 2, Be 3.
        /// </summary>
        Bullet[] BeArray;
        Queue<Bullet> freeBe;
        Bullet[] FeArray;
        Queue<Bullet> freeFe;
        Bullet[] TiArray;
        Queue<Bullet> freeTi;

        /// <summary>
        /// Floating +1, +2 and +3 sprites shown at the player on a pickup. Blue ones mark shield
        /// gains from the blue power-up, red ones mark hull gains from elements; each lives until
        /// its plusTimer runs out in UpdateItems.
        /// </summary>
        Bullet[] plus1RedArray, plus2RedArray, plus3RedArray, plus1BlueArray, plus2BlueArray, plus3BlueArray;
        /// <summary>
        /// Free queues for the plus sprites; these pools are filled in LoadContent only.
        /// </summary>
        Queue<Bullet> freePlus1Red, freePlus2Red, freePlus3Red, freePlus1Blue, freePlus2Blue, freePlus3Blue;
        #endregion

        // Does not limit player within game window yet!
        Rectangle gameWindow;

        // Used for GameOver
        double delayTimer;

        // Delay Timers for beginning acts
        double masterDelay, gameOverDelay;

        SpriteFont font22;

        // Initialize the play screen
        public InGameScreen(GraphicsDeviceManager graphics, ParticleSys particleSys)
        {
            // Stored in a static field, so InGameScreen.particleSys holds whichever system the
            // most recently constructed screen was given, and every method here uses it.
            this.graphics = graphics;
            InGameScreen.particleSys = particleSys;

            // Created before LoadContent because the players built in LoadContent and in
            // ResetAllData are all handed this same instance.
            inputState = new InputState();
            // Background and HUD get the graphics manager now, and load their content later in
            // LoadContent.
            background = new Background(graphics);
            hud = new HudOverlay(graphics);

            // The pause screen is given this screen so it can reach the players and state it
            // needs.
            pauseScreen = new PauseScreen(graphics, this);
        }

        // Called once to be used in Update & Draw
        public void LoadContent(Game Game)
        {
            // Load in the fonts to be used
            font22 = Game.Content.Load<SpriteFont>("Fonts/font22");

            #region Player Setup
            // Player startPos
            p1StartPos = new Vector2(241.5f, 519f);
            // Start points are spread across the bottom of the screen from left to right, one per
            // player slot.
            p2StartPos = new Vector2(492.5f, 522.5f);
            p3StartPos = new Vector2(741.5f, 522.5f);
            p4StartPos = new Vector2(995.5f, 524f);

            // Load in player controlled ships
            player1 = new Player(Game, "Player/player1", p1StartPos, inputState);
            // All four players are always created, even when fewer joined. The PlayerSetupScreen
            // flags decide later which ones update, collide and draw.
            player2 = new Player(Game, "Player/player2", p2StartPos, inputState);
            player3 = new Player(Game, "Player/player3", p3StartPos, inputState);
            player4 = new Player(Game, "Player/player4", p4StartPos, inputState);
            #endregion

            #region Enemy Setup
            // Enemy kills for tracking enemy spawn
            totalKills = 0;

            // Enemy 1 setup
            E1Array = new EnemyShip[MaxE1];
            // Each ship is enqueued right after it is created, so the queue starts holding every
            // ship in array order.
            freeE1 = new Queue<EnemyShip>(MaxE1);

            for (int i = 0; i < E1Array.Length; i++)
            {
                E1Array[i] = new EnemyShip(Game, "EnemySprites/enemy1");
                // MaxHealth rises by 5 per type, from 15 for type 1 to 45 for type 7. EnemySpawn
                // copies it into Health on every spawn, so a reused ship starts with full health.
                E1Array[i].MaxHealth = 15;
                freeE1.Enqueue(E1Array[i]);
            }

            // The bullet array and queue use the fire rate as their size, two here.
            E1Bullets = new Bullet[E1FireRate];
            freeE1Bullets = new Queue<Bullet>(E1FireRate);

            for (int i = 0; i < E1Bullets.Length; i++)
            {
                // Type 1 is the only type with green bullets; types 2 and 4 to 7 use red and type
                // 3 uses grey.
                E1Bullets[i] = new Bullet(Game, "EnemySprites/greenBullet");
                freeE1Bullets.Enqueue(E1Bullets[i]);
            }

            // Enemy 2 setup
            E2Array = new EnemyShip[MaxE2];
            // Type 2 is set up the same way with its own sprite and 20 health.
            freeE2 = new Queue<EnemyShip>(MaxE2);

            for (int i = 0; i < E2Array.Length; i++)
            {
                E2Array[i] = new EnemyShip(Game, "EnemySprites/enemy2");
                // 20 health: a type-2 ship survives one more hit than type 1 against the same
                // damage.
                E2Array[i].MaxHealth = 20;
                freeE2.Enqueue(E2Array[i]);
            }

            // Three bullets, from E2FireRate.
            E2Bullets = new Bullet[E2FireRate];
            freeE2Bullets = new Queue<Bullet>(E2FireRate);

            for (int i = 0; i < E2Bullets.Length; i++)
            {
                E2Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE2Bullets.Enqueue(E2Bullets[i]);
            }

            // Enemy 3 setup
            E3Array = new EnemyShip[MaxE3];
            // Type 3 pool, three ships of 25 health.
            freeE3 = new Queue<EnemyShip>(MaxE3);

            for (int i = 0; i < E3Array.Length; i++)
            {
                E3Array[i] = new EnemyShip(Game, "EnemySprites/enemy3");
                E3Array[i].MaxHealth = 25;
                freeE3.Enqueue(E3Array[i]);
            }

            // Two grey bullets for type 3.
            E3Bullets = new Bullet[E3FireRate];
            freeE3Bullets = new Queue<Bullet>(E3FireRate);

            for (int i = 0; i < E3Bullets.Length; i++)
            {
                E3Bullets[i] = new Bullet(Game, "EnemySprites/greyBullet");
                freeE3Bullets.Enqueue(E3Bullets[i]);
            }

            // Enemy 4 setup
            E4Array = new EnemyShip[MaxE4];
            // Type 4 pool, three ships of 30 health.
            freeE4 = new Queue<EnemyShip>(MaxE4);

            for (int i = 0; i < E4Array.Length; i++)
            {
                E4Array[i] = new EnemyShip(Game, "EnemySprites/enemy4");
                E4Array[i].MaxHealth = 30;
                freeE4.Enqueue(E4Array[i]);
            }

            E4Bullets = new Bullet[E4FireRate];
            // Three red bullets for type 4.
            freeE4Bullets = new Queue<Bullet>(E4FireRate);

            for (int i = 0; i < E4Bullets.Length; i++)
            {
                E4Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE4Bullets.Enqueue(E4Bullets[i]);
            }

            // Enemy 5 Setup
            E5Array = new EnemyShip[MaxE5];
            // Type 5 pool, 35 health each.
            freeE5 = new Queue<EnemyShip>(MaxE5);

            for (int i = 0; i < E5Array.Length; i++)
            {
                E5Array[i] = new EnemyShip(Game, "EnemySprites/enemy5");
                E5Array[i].MaxHealth = 35;
                freeE5.Enqueue(E5Array[i]);
            }

            E5Bullets = new Bullet[E5FireRate];
            // Two bullets for type 5.
            freeE5Bullets = new Queue<Bullet>(E5FireRate);

            for (int i = 0; i < E5Bullets.Length; i++)
            {
                E5Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE5Bullets.Enqueue(E5Bullets[i]);
            }

            // Enemy 6 Setup
            E6Array = new EnemyShip[MaxE6];
            // Type 6 pool, 40 health each.
            freeE6 = new Queue<EnemyShip>(MaxE6);

            for (int i = 0; i < E6Array.Length; i++)
            {
                E6Array[i] = new EnemyShip(Game, "EnemySprites/enemy6");
                E6Array[i].MaxHealth = 40;
                freeE6.Enqueue(E6Array[i]);
            }

            E6Bullets = new Bullet[E6FireRate];
            // Three bullets for type 6.
            freeE6Bullets = new Queue<Bullet>(E6FireRate);

            for (int i = 0; i < E6Bullets.Length; i++)
            {
                E6Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE6Bullets.Enqueue(E6Bullets[i]);
            }

            // Enemy 7 Setup
            E7Array = new EnemyShip[MaxE7];
            // Type 7 pool, 45 health each, the toughest regular enemy.
            freeE7 = new Queue<EnemyShip>(MaxE7);

            for (int i = 0; i < E7Array.Length; i++)
            {
                E7Array[i] = new EnemyShip(Game, "EnemySprites/enemy7");
                E7Array[i].MaxHealth = 45;
                freeE7.Enqueue(E7Array[i]);
            }

            E7Bullets = new Bullet[E7FireRate];
            // Four bullets for type 7, the largest enemy bullet pool.
            freeE7Bullets = new Queue<Bullet>(E7FireRate);

            for (int i = 0; i < E7Bullets.Length; i++)
            {
                E7Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE7Bullets.Enqueue(E7Bullets[i]);
            }

            // 5 Level Bosses
            bossArray = new Boss[MaxBoss];
            // The boss queue is filled in array order, so the first boss spawned is bossArray[0].
            freeBoss = new Queue<Boss>(MaxBoss);

            for (int i = 0; i < bossArray.Length; i++)
            {
                // Sprite names run boss1 to boss5 while the index passed in runs 0 to 4.
                bossArray[i] = new Boss(Game, "EnemySprites/boss" + (i + 1), i);
                freeBoss.Enqueue(bossArray[i]);
            }
            // These two are set again here, so a fresh load always waits the full 50000 ms and for
            // 35 kills before the first boss.
            bossInPlay = false;
            BossSpawnTime = 50000;
            #endregion

            #region Item Setup
            // Blue "BLUE" PowerUp
            BlueArray = new Bullet[4];
            // Four of each power-up may be on screen at once. A drop that comes while all four are
            // in use is skipped, because the spawn loop finds the queue empty.
            freeBlue = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                BlueArray[i] = new Bullet(Game, "Sprites/bluePowerUp");
                freeBlue.Enqueue(BlueArray[i]);
            }

            // Red "RED" PowerUp
            RedArray = new Bullet[4];
            // Red power-up pool, four entries.
            freeRed = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                RedArray[i] = new Bullet(Game, "Sprites/redPowerUp");
                freeRed.Enqueue(RedArray[i]);
            }

            // Green "BOMB" PowerUp
            GreenArray = new Bullet[4];
            // Green power-up pool. Picking one up adds greenPts.
            freeGreen = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                GreenArray[i] = new Bullet(Game, "Sprites/greenPowerUp");
                freeGreen.Enqueue(GreenArray[i]);
            }

            // Yellow "2X -scr"
            YellowArray = new Bullet[4];
            // Yellow power-up pool. Picking one up adds yellowPts.
            freeYellow = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                YellowArray[i] = new Bullet(Game, "Sprites/yellowPowerUp");
                freeYellow.Enqueue(YellowArray[i]);
            }
            
            // FOR "FE"
            FeArray = new Bullet[4];
            // Fe element pool. These sprites also turn slowly in UpdateItems.
            freeFe = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                FeArray[i] = new Bullet(Game, "Sprites/fe");
                freeFe.Enqueue(FeArray[i]);
            }
            
            // FOR "BE"
            BeArray = new Bullet[4];
            // Be element pool, the 3-hull pickup.
            freeBe = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                BeArray[i] = new Bullet(Game, "Sprites/be");
                freeBe.Enqueue(BeArray[i]);
            }
            
            // FOR "TI"
            TiArray = new Bullet[4];
            // Ti element pool, the 2-hull pickup. It turns the opposite way from Fe and Be.
            freeTi = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                TiArray[i] = new Bullet(Game, "Sprites/ti");
                freeTi.Enqueue(TiArray[i]);
            }

            // PLUS REDS
            plus1RedArray = new Bullet[4];
            // Red plus sprites, sized four like the items that spawn them.
            freePlus1Red = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                plus1RedArray[i] = new Bullet(Game, "Sprites/plus1red");
                freePlus1Red.Enqueue(plus1RedArray[i]);
            }

            plus2RedArray = new Bullet[4];
            // Shown when Ti is collected.
            freePlus2Red = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                plus2RedArray[i] = new Bullet(Game, "Sprites/plus2red");
                freePlus2Red.Enqueue(plus2RedArray[i]);
            }

            plus3RedArray = new Bullet[4];
            // Shown when Be is collected.
            freePlus3Red = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                plus3RedArray[i] = new Bullet(Game, "Sprites/plus3red");
                freePlus3Red.Enqueue(plus3RedArray[i]);
            }

            // PLUS BLUES
            plus1BlueArray = new Bullet[4];
            // Blue plus sprites, chosen by the 1 to 3 point roll on a blue pickup.
            freePlus1Blue = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                plus1BlueArray[i] = new Bullet(Game, "Sprites/plus1blue");
                freePlus1Blue.Enqueue(plus1BlueArray[i]);
            }

            plus2BlueArray = new Bullet[4];
            // Shown for a roll of 2.
            freePlus2Blue = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                plus2BlueArray[i] = new Bullet(Game, "Sprites/plus2blue");
                freePlus2Blue.Enqueue(plus2BlueArray[i]);
            }

            plus3BlueArray = new Bullet[4];
            // Shown for a roll of 3.
            freePlus3Blue = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                plus3BlueArray[i] = new Bullet(Game, "Sprites/plus3blue");
                freePlus3Blue.Enqueue(plus3BlueArray[i]);
            }
            #endregion

            // Assign the Screen Rectangle to this gameWindow to keep
            // everything and anything inside the Game Screen
            gameWindow = Game1.SCREEN_RECT;

            // Delay for pausing and for beginning of each act
            delayTimer = 0.5;
            // masterDelay holds back HandleEnemySpawning for the first 3000 ms of unpaused play;
            // enemies already alive are not affected.
            masterDelay = 3000;
            // How long every joined player must stay dead before GameData.GameOver is set.
            gameOverDelay = 1500;

            // Big Explosion Setup
            Bomb = false; BombTime = 1000; BombPosition = Vector2.Zero;

            #region GameObjs Load Content
            // These loads run last, once every player and pool exists. The HUD and the pause
            // screen both receive this screen.
            hud.LoadContent(Game, this);
            background.LoadContent(Game);
            pauseScreen.LoadContent(Game, this);
            #endregion
        }

        // Going to need to send "Game" inside the Update() of the Screen Manager, for
        // any game objects that need it
        public void Update(Game Game, GameTime gameTime)
        {
            // Guide.IsVisible is the XNA Guide overlay flag. While the overlay is up nothing in
            // this screen advances, not even the pause screen.
            if (!Guide.IsVisible)
            {
                #region PauseScreen
                // Paused frames run only the pause screen; timers, enemies and bullets do not
                // move.
                if (GameData.GamePaused)
                {
                    pauseScreen.Update(gameTime, Game);
                    // Particles are hidden on every paused frame, and ParticlesVisible turns them
                    // back on in the first unpaused frame.
                    ParticlesNotVisible();
                }
                #endregion
                #region InGameScreen Update
                else if (!GameData.GamePaused && !GameData.GameOver)
                {
                    // Before spawning any enemy ships, have a small delay in the game
                    // for the beginning of the game
                    if (masterDelay > 0)
                    {
                        // At 16.67 ms per frame the 3000 ms delay is used up after 180 frames.
                        masterDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    }
                    if (masterDelay < 0)
                    {
                        // Clamped to 0 so the masterDelay <= 0 test in UpdateEnemy stays true from
                        // then on.
                        masterDelay = 0;
                    }

                    ParticlesVisible();
                    background.Update(gameTime);
                    hud.Update(gameTime);
                    // Input is sampled before UpdatePlayers, so the players and the Start check
                    // below read this frame's buttons.
                    inputState.Update();

                    // Rolls at most one element drop per frame, independently of enemy kills.
                    SpawnRandomElement();

                    // Order matters. Players move and are hit-tested first, then enemies move,
                    // fire and take player hits, then enemy bullets and items move. A bullet fired
                    // in UpdateEnemy is moved by UpdateAllBullets in the same frame.
                    UpdatePlayers(gameTime);
                    UpdateEnemy(Game, gameTime);
                    UpdateAllBullets(Game, gameTime);
                    UpdateItems(Game, gameTime);

                    // Update for the Big Screen Bomb
                    if (Bomb)
                    {
                        // The screen bomb only counts down while Bomb is set. A boss dying while
                        // the bomb is running moves BombPosition but does not restart the timer.
                        BombTime -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    }
                    if (BombTime <= 0)
                    {
                        // Once the time runs out the flag clears and BombTime returns to 1000,
                        // ready for the next boss death.
                        Bomb = false;
                        BombTime = 1000;
                    }

                    // (Paused) Make sure all enemies and bullets are frozen
                    if (inputState.IsNewButtonPress(Buttons.Start, null, out pauseScreenController))
                    {
                        // The Start press is read from any controller, since null is passed, and
                        // the pad that pressed it is kept in pauseScreenController.
                        ScreenManager.element.Play();
                        // WaitForDelay drains delayTimer, the pause flag is set, and ResetDelay
                        // restores delayTimer for the next use.
                        WaitForDelay(gameTime);
                        GameData.GamePaused = true;
                        ResetDelay();
                    }

                    // Check for deactivating Boss
                    if (!bossArray[0].alive && !bossArray[1].alive && !bossArray[2].alive
                        && !bossArray[3].alive && !bossArray[4].alive)
                    {
                        // Clears bossInPlay whenever all five bosses are dead, whatever cleared
                        // their alive flags, so regular spawns and element drops resume.
                        bossInPlay = false;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Runs the frame for each joined ship: move it, tick its own bomb, test it against every
        /// enemy bullet pool, boss lasers, enemy hulls and pickups, emit exhaust and limit its Y. A
        /// joined but dead player has its points zeroed every frame instead. Players go in order 1
        /// to 4, so player 1 gets the first chance at a pickup or bullet that overlaps two ships.
        /// </summary>
        private void UpdatePlayers(GameTime gameTime)
        {
          
            // Check against "player.alive"
            if (PlayerSetupScreen.player1_InGame)
            {
                // Only alive players move or collide; a dead one stays in place until ResetAllData
                // builds a new Player.
                if (player1.alive)
                {
                    // The ship reads its own PlayerIndex even though the InputState is shared.
                    player1.Update(indexPlayer1, gameTime);
                    // The player's own bomb timer is ticked before collisions, so a bomb that runs
                    // out this frame no longer hits enemies in UpdateEnemy.
                    UpdateBombTimers(player1, gameTime);
                    #region Enemy Bullets Collision Checks
                    // Have the players check against enemy bullet collisions
                    CheckCollision(E1Bullets, freeE1Bullets, player1);
                    // Each pool check frees any bullet that hits, so a bullet that hits player 1
                    // can no longer reach a later player this frame.
                    CheckCollision(E2Bullets, freeE2Bullets, player1);
                    CheckCollision(E3Bullets, freeE3Bullets, player1);
                    CheckCollision(E4Bullets, freeE4Bullets, player1);
                    CheckCollision(E5Bullets, freeE5Bullets, player1);
                    CheckCollision(E6Bullets, freeE6Bullets, player1);
                    CheckCollision(E7Bullets, freeE7Bullets, player1);

                    // Check against Boss bullets
                    if (bossInPlay)
                    {
                        // Boss lasers live in static pools on Boss, one per boss index, and are
                        // only tested while bossInPlay is set.
                        CheckCollision(Boss.laserArray0, Boss.freeBossLasers0, player1);
                        CheckCollision(Boss.laserArray1, Boss.freeBossLasers1, player1);
                        CheckCollision(Boss.laserArray2, Boss.freeBossLasers2, player1);
                        CheckCollision(Boss.laserArray3, Boss.freeBossLasers3, player1);
                        CheckCollision(Boss.laserArray4, Boss.freeBossLasers4, player1);
                    }
                    #endregion

                    #region Enemy Collision Checks
                    // Check enemy collisions
                    CheckCollision(E1Array, player1);
                    // Ramming checks; the ship lists reach the same CheckCollision overload as
                    // bossArray, since a Boss is passed where an EnemyShip is expected.
                    CheckCollision(E2Array, player1);
                    CheckCollision(E3Array, player1);
                    CheckCollision(E4Array, player1);
                    CheckCollision(E5Array, player1);
                    CheckCollision(E6Array, player1);
                    CheckCollision(E7Array, player1);

                    // Boss Ship collisions
                    CheckCollision(bossArray, player1);
                    #endregion

                    // (Up-Level Object) Check PowerUp Collisions
                    CheckItemsCollision(player1);

                    // Player 1 Particle Manager
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player1.position.X + 13, player1.position.Y + 19));
                    // Two exhaust emitters, at X offsets either side of the ship and 19 pixels
                    // below its position. Each player slot uses its own pair of offsets.
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player1.position.X - 12, player1.position.Y + 19));
                    
                    // Limit the player from going outside the designated game screen
                    if (player1.position.Y > 519f)
                    {
                        // Clamping after the move keeps the ship from going below its start row.
                        // Only the bottom edge is limited here.
                        player1.position.Y = 519f;
                    }

                }
                else if (!player1.alive)
                {
                    // Repeated on every frame the player stays dead, so these values stay at zero
                    // until the next reset.
                    player1.hullPts = 0;
                    player1.shieldPts = 0;
                    player1.shieldAlive = false;
                    player1.bluePts = 0;
                    player1.yellowPts = 0;
                    player1.redPts = 0;
                    player1.greenPts = 0;
                }
            }
            if (PlayerSetupScreen.player2_InGame)
            {
                if (player2.alive)
                {
                    // Same sequence as player 1, with PlayerIndex.Two and this ship's own exhaust
                    // offsets and Y limit.
                    player2.Update(indexPlayer2, gameTime);
                    UpdateBombTimers(player2, gameTime);
                    #region Enemy Bullets Collision Checks
                    // Have the players check against enemy bullet collisions
                    CheckCollision(E1Bullets, freeE1Bullets, player2);
                    CheckCollision(E2Bullets, freeE2Bullets, player2);
                    CheckCollision(E3Bullets, freeE3Bullets, player2);
                    CheckCollision(E4Bullets, freeE4Bullets, player2);
                    CheckCollision(E5Bullets, freeE5Bullets, player2);
                    CheckCollision(E6Bullets, freeE6Bullets, player2);
                    CheckCollision(E7Bullets, freeE7Bullets, player2);

                    // Check against Boss bullets
                    if (bossInPlay)
                    {
                        // Player 2 is tested against the same static boss laser pools as player 1.
                        CheckCollision(Boss.laserArray0, Boss.freeBossLasers0, player2);
                        CheckCollision(Boss.laserArray1, Boss.freeBossLasers1, player2);
                        CheckCollision(Boss.laserArray2, Boss.freeBossLasers2, player2);
                        CheckCollision(Boss.laserArray3, Boss.freeBossLasers3, player2);
                        CheckCollision(Boss.laserArray4, Boss.freeBossLasers4, player2);
                    }
                    #endregion

                    #region Enemy Collision Checks
                    // Check enemy collisions
                    CheckCollision(E1Array, player2);
                    CheckCollision(E2Array, player2);
                    CheckCollision(E3Array, player2);
                    CheckCollision(E4Array, player2);
                    CheckCollision(E5Array, player2);
                    CheckCollision(E6Array, player2);
                    CheckCollision(E7Array, player2);

                    // Boss Ship collisions
                    CheckCollision(bossArray, player2);
                    #endregion

                    // (Up-Level Object) Check PowerUp Collisions
                    CheckItemsCollision(player2);

                    // Player 2 Particle Manager
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player2.position.X + 8, player2.position.Y + 19));
                    // Player 2's emitters sit closer to the centre than player 1's, at +8 and -7.
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player2.position.X - 7, player2.position.Y + 19));
                    
                    // Limit the player from going outside the designated game screen
                    if (player2.position.Y > 522.5f)
                    {
                        // Players 2 and 3 share the 522.5 limit, which matches their start Y.
                        player2.position.Y = 522.5f;
                    }

                }
                else if (!player2.alive)
                {
                    // Same zeroing as for player 1, kept up every frame while player 2 is dead.
                    player2.hullPts = 0;
                    player2.shieldPts = 0;
                    player2.shieldAlive = false;
                    player2.bluePts = 0;
                    player2.yellowPts = 0;
                    player2.redPts = 0;
                    player2.greenPts = 0;
                }
            }
            if (PlayerSetupScreen.player3_InGame)
            {
                if (player3.alive)
                {
                    // Player 3 runs the same steps with PlayerIndex.Three.
                    player3.Update(indexPlayer3, gameTime);
                    UpdateBombTimers(player3, gameTime);
                    #region Enemy Bullets Collision Checks
                    // Have the players check against enemy bullet collisions
                    CheckCollision(E1Bullets, freeE1Bullets, player3);
                    CheckCollision(E2Bullets, freeE2Bullets, player3);
                    CheckCollision(E3Bullets, freeE3Bullets, player3);
                    CheckCollision(E4Bullets, freeE4Bullets, player3);
                    CheckCollision(E5Bullets, freeE5Bullets, player3);
                    CheckCollision(E6Bullets, freeE6Bullets, player3);
                    CheckCollision(E7Bullets, freeE7Bullets, player3);

                    // Check against Boss bullets
                    if (bossInPlay)
                    {
                        CheckCollision(Boss.laserArray0, Boss.freeBossLasers0, player3);
                        CheckCollision(Boss.laserArray1, Boss.freeBossLasers1, player3);
                        CheckCollision(Boss.laserArray2, Boss.freeBossLasers2, player3);
                        CheckCollision(Boss.laserArray3, Boss.freeBossLasers3, player3);
                        CheckCollision(Boss.laserArray4, Boss.freeBossLasers4, player3);
                    }
                    #endregion

                    #region Enemy Collision Checks
                    // Check enemy collisions
                    CheckCollision(E1Array, player3);
                    CheckCollision(E2Array, player3);
                    CheckCollision(E3Array, player3);
                    CheckCollision(E4Array, player3);
                    CheckCollision(E5Array, player3);
                    CheckCollision(E6Array, player3);
                    CheckCollision(E7Array, player3);

                    // Boss Ship collisions
                    CheckCollision(bossArray, player3);
                    #endregion

                    // (Up-Level Object) Check PowerUp Collisions
                    CheckItemsCollision(player3);

                    // Player 3 Particle Manager
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player3.position.X + 18, player3.position.Y + 19));
                    // Player 3's emitters are the widest apart, at +18 and -17.
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player3.position.X - 17, player3.position.Y + 19));
                    
                    // Limit the player from going outside the designated game screen
                    if (player3.position.Y > 522.5f)
                    {
                        player3.position.Y = 522.5f;
                    }

                }
                else if (!player3.alive)
                {
                    // Player 3's points are held at zero while it is dead.
                    player3.hullPts = 0;
                    player3.shieldPts = 0;
                    player3.shieldAlive = false;
                    player3.bluePts = 0;
                    player3.yellowPts = 0;
                    player3.redPts = 0;
                    player3.greenPts = 0;
                }
            }
            if (PlayerSetupScreen.player4_InGame)
            {
                if (player4.alive)
                {
                    // Player 4 runs the same steps with PlayerIndex.Four.
                    player4.Update(indexPlayer4, gameTime);
                    UpdateBombTimers(player4, gameTime);
                    #region Enemy Bullets Collision Checks
                    // Have the players check against enemy bullet collisions
                    CheckCollision(E1Bullets, freeE1Bullets, player4);
                    CheckCollision(E2Bullets, freeE2Bullets, player4);
                    CheckCollision(E3Bullets, freeE3Bullets, player4);
                    CheckCollision(E4Bullets, freeE4Bullets, player4);
                    CheckCollision(E5Bullets, freeE5Bullets, player4);
                    CheckCollision(E6Bullets, freeE6Bullets, player4);
                    CheckCollision(E7Bullets, freeE7Bullets, player4);

                    // Check against Boss bullets
                    if (bossInPlay)
                    {
                        CheckCollision(Boss.laserArray0, Boss.freeBossLasers0, player4);
                        CheckCollision(Boss.laserArray1, Boss.freeBossLasers1, player4);
                        CheckCollision(Boss.laserArray2, Boss.freeBossLasers2, player4);
                        CheckCollision(Boss.laserArray3, Boss.freeBossLasers3, player4);
                        CheckCollision(Boss.laserArray4, Boss.freeBossLasers4, player4);
                    }
                    #endregion

                    #region Enemy Collision Checks
                    // Check enemy collisions
                    CheckCollision(E1Array, player4);
                    CheckCollision(E2Array, player4);
                    CheckCollision(E3Array, player4);
                    CheckCollision(E4Array, player4);
                    CheckCollision(E5Array, player4);
                    CheckCollision(E6Array, player4);
                    CheckCollision(E7Array, player4);

                    // Boss Ship collisions
                    CheckCollision(bossArray, player4);
                    #endregion

                    // (Up-Level Object) Check PowerUp Collisions
                    CheckItemsCollision(player4);

                    // Player 4 Particle Manager
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player4.position.X + 13, player4.position.Y + 19));
                    // Player 4 uses the same emitter offsets as player 1.
                    particleSys.PlayerExhaust.AddParticles(new Vector2(player4.position.X - 12, player4.position.Y + 19));
                    
                    // Limit the player from going outside the designated game screen
                    if (player4.position.Y > 524f)
                    {
                        // 524 matches player 4's start Y.
                        player4.position.Y = 524f;
                    }

                }
                else if (!player4.alive)
                {
                    // Player 4's points are held at zero while it is dead.
                    player4.hullPts = 0;
                    player4.shieldPts = 0;
                    player4.shieldAlive = false;
                    player4.bluePts = 0;
                    player4.yellowPts = 0;
                    player4.redPts = 0;
                    player4.greenPts = 0;
                }
            }
        }

        // Use this to Update () the fleets ships, bosses, bullets, and their positions
        private void UpdateEnemy(Game Game, GameTime gameTime)
        {
            #region Enemy Spawn, Move, & Update
            // Handle enemy spawning Locations, Speed, & Health

            // Before spawning waves of enemies, wait until the player actually
            // starts the game
            if (masterDelay <= 0)
            {
                // Only spawning waits for masterDelay; ships already alive keep moving, firing and
                // taking hits below.
                HandleEnemySpawning(gameTime);
            }

            // Cycle through each array of enemies
            // Start with E1
            foreach (EnemyShip E1 in E1Array)
            {
                // For each alive ship: move it, maybe fire, then test it against each joined
                // player's weapons and bombs.
                if (E1.alive)
                {
                    // Location, Speed, Health
                    E1.Update(Game, gameTime);

                    // Fire the bullet ONLY if there's a free enemy ship to fire from
                    EnemyFire(E1, freeE1Bullets, E1FireRate);

                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        // Weapon hits come before the bomb check, and CheckBombCollision tests
                        // x.alive, so a ship killed by a bullet is not killed a second time by a
                        // bomb.
                        PlayerBulletCollision(E1, player1);
                        CheckBombCollision(E1, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(E1, player2);
                        CheckBombCollision(E1, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(E1, player3);
                        CheckBombCollision(E1, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(E1, player4);
                        CheckBombCollision(E1, player4);
                    }

                    // The loop only enters for ships alive at its start, so however the ship died
                    // this frame, in its own Update or in the checks above, it is enqueued exactly
                    // once.
                    if (!E1.alive)
                    {
                        // Make inactive to the player and available to the queue
                        freeE1.Enqueue(E1);
                    }
                }
            }
            
            // Type 2 loop, the same as type 1 but drawing on freeE2Bullets and returning ships to
            // freeE2.
            foreach (EnemyShip E2 in E2Array)
            {
                if (E2.alive)
                {
                    // Location, Speed, Health
                    E2.Update(Game, gameTime);

                    // Fire the bullet ONLY if there's a free enemy ship to fire from
                    EnemyFire(E2, freeE2Bullets, E2FireRate);
                    
                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        PlayerBulletCollision(E2, player1);
                        CheckBombCollision(E2, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(E2, player2);
                        CheckBombCollision(E2, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(E2, player3);
                        CheckBombCollision(E2, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(E2, player4);
                        CheckBombCollision(E2, player4);
                    }
                    if (!E2.alive)
                    {
                        // Make inactive to the player and available to the queue
                        freeE2.Enqueue(E2);
                    }
                }
            }

            // Type 3 loop, returning ships to freeE3.
            foreach (EnemyShip E3 in E3Array)
            {
                if (E3.alive)
                {
                    // Location, Speed, Health
                    E3.Update(Game, gameTime);

                    // Fire the bullet ONLY if there's a free enemy ship to fire from
                    EnemyFire(E3, freeE3Bullets, E3FireRate);

                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        PlayerBulletCollision(E3, player1);
                        CheckBombCollision(E3, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(E3, player2);
                        CheckBombCollision(E3, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(E3, player3);
                        CheckBombCollision(E3, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(E3, player4);
                        CheckBombCollision(E3, player4);
                    }
                    if (!E3.alive)
                    {
                        // Make inactive to the player and available to the queue
                        freeE3.Enqueue(E3);
                    }
                }
            }

            // Type 4 loop; these ships exist only after the 50-kill gate is passed.
            foreach (EnemyShip E4 in E4Array)
            {
                if (E4.alive)
                {
                    // Location, Speed, Health
                    E4.Update(Game, gameTime);

                    // Fire the bullet ONLY if there's a free enemy ship to fire from
                    EnemyFire(E4, freeE4Bullets, E4FireRate);

                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        PlayerBulletCollision(E4, player1);
                        CheckBombCollision(E4, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(E4, player2);
                        CheckBombCollision(E4, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(E4, player3);
                        CheckBombCollision(E4, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(E4, player4);
                        CheckBombCollision(E4, player4);
                    }
                    if (!E4.alive)
                    {
                        // Make inactive to the player and available to the queue
                        freeE4.Enqueue(E4);
                    }
                }
            }

            // Type 5 loop, reached only after 100 kills.
            foreach (EnemyShip E5 in E5Array)
            {
                if (E5.alive)
                {
                    // Location, Speed, Health
                    E5.Update(Game, gameTime);

                    // Fire the bullet ONLY if there's a free enemy ship to fire from
                    EnemyFire(E5, freeE5Bullets, E5FireRate);

                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        PlayerBulletCollision(E5, player1);
                        CheckBombCollision(E5, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(E5, player2);
                        CheckBombCollision(E5, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(E5, player3);
                        CheckBombCollision(E5, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(E5, player4);
                        CheckBombCollision(E5, player4);
                    }
                    if (!E5.alive)
                    {
                        // Make inactive to the player and available to the queue
                        freeE5.Enqueue(E5);
                    }
                }
            }

            // Type 6 loop, reached only after 150 kills.
            foreach (EnemyShip E6 in E6Array)
            {
                if (E6.alive)
                {
                    // Location, Speed, Health
                    E6.Update(Game, gameTime);

                    // Fire the bullet ONLY if there's a free enemy ship to fire from
                    EnemyFire(E6, freeE6Bullets, E6FireRate);

                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        PlayerBulletCollision(E6, player1);
                        CheckBombCollision(E6, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(E6, player2);
                        CheckBombCollision(E6, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(E6, player3);
                        CheckBombCollision(E6, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(E6, player4);
                        CheckBombCollision(E6, player4);
                    }
                    if (!E6.alive)
                    {
                        // Make inactive to the player and available to the queue
                        freeE6.Enqueue(E6);
                    }
                }
            }

            // Type 7 loop, reached only after 200 kills; these ships fire from a four-bullet pool.
            foreach (EnemyShip E7 in E7Array)
            {
                if (E7.alive)
                {
                    // Location, Speed, Health
                    E7.Update(Game, gameTime);

                    // Fire the bullet ONLY if there's a free enemy ship to fire from
                    EnemyFire(E7, freeE7Bullets, E7FireRate);

                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        PlayerBulletCollision(E7, player1);
                        CheckBombCollision(E7, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(E7, player2);
                        CheckBombCollision(E7, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(E7, player3);
                        CheckBombCollision(E7, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(E7, player4);
                        CheckBombCollision(E7, player4);
                    }
                    if (!E7.alive)
                    {
                        // Make inactive to the player and available to the queue
                        freeE7.Enqueue(E7);
                    }
                }
            }

            // Boss Ships
            foreach (Boss B in bossArray)
            {
                // Bosses use UpdateBoss rather than Update, and EnemyFire is never called for
                // them; players meet boss fire through the static laser pools tested in
                // UpdatePlayers.
                if (B.alive)
                {
                    // Location, Speed, Health
                    B.UpdateBoss(Game, gameTime);

                    // Check for the bullet collisions from players 1-4
                    if (PlayerSetupScreen.player1_InGame)
                    {
                        // Bosses take weapon hits and bomb damage from every joined player, like
                        // regular ships.
                        PlayerBulletCollision(B, player1);
                        CheckBombCollision(B, player1);
                    }
                    if (PlayerSetupScreen.player2_InGame)
                    {
                        PlayerBulletCollision(B, player2);
                        CheckBombCollision(B, player2);
                    }
                    if (PlayerSetupScreen.player3_InGame)
                    {
                        PlayerBulletCollision(B, player3);
                        CheckBombCollision(B, player3);
                    }
                    if (PlayerSetupScreen.player4_InGame)
                    {
                        PlayerBulletCollision(B, player4);
                        CheckBombCollision(B, player4);
                    }
                    // A boss that died this frame still gets one bullet update before going back
                    // to the pool; the hit checks pass over it, as it is dead. Its lasers keep
                    // being drawn afterwards by DrawEnemy.
                    if (!B.alive)
                    {
                        // This is where the boss continues firing
                        // lasers after it's "dead"
                        B.UpdateBullets(Game, gameTime);

                        // Because the boss is "still firing",
                        // you still need to check for collisions
                        if (PlayerSetupScreen.player1_InGame)
                        {
                            PlayerBulletCollision(B, player1);
                        }
                        if (PlayerSetupScreen.player2_InGame)
                        {
                            PlayerBulletCollision(B, player2);
                        }
                        if (PlayerSetupScreen.player3_InGame)
                        {
                            PlayerBulletCollision(B, player3);
                        }
                        if (PlayerSetupScreen.player4_InGame)
                        {
                            PlayerBulletCollision(B, player4);
                        }
                        // Make inactive to the player and available to the queue
                        freeBoss.Enqueue(B);
                    }
                }
            }

            #endregion
        }
        /// <summary>
        /// Moves every alive enemy bullet. A bullet whose own Update clears alive goes back to its
        /// pool here. Bullets cleared by a player hit were already queued in CheckCollision and are
        /// skipped, because the loop only enters for alive ones.
        /// </summary>
        private void UpdateAllBullets(Game Game, GameTime gameTime)
        {
            #region Bullet Updates
            // Enemy 1 Bullets
            foreach (Bullet E1B in E1Bullets)
            {
                if (E1B.alive)
                {
                    // The bullet's own Update decides when it stops being alive; this loop only
                    // returns it to the pool afterwards.
                    E1B.Update(Game, gameTime);
                    if (!E1B.alive)
                    {
                        freeE1Bullets.Enqueue(E1B);
                    }
                }
            }

            // Enemy 2 Bullets
            foreach (Bullet E2B in E2Bullets)
            {
                if (E2B.alive)
                {
                    // Type-2 bullets, returned to freeE2Bullets.
                    E2B.Update(Game, gameTime);
                    if (!E2B.alive)
                    {
                        freeE2Bullets.Enqueue(E2B);
                    }
                }
            }

            // Enemy 3 Bullets
            foreach (Bullet E3B in E3Bullets)
            {
                if (E3B.alive)
                {
                    // Type-3 grey bullets.
                    E3B.Update(Game, gameTime);
                    if (!E3B.alive)
                    {
                        freeE3Bullets.Enqueue(E3B);
                    }

                }
            }

            // Enemy 4 Bullets
            foreach (Bullet E4B in E4Bullets)
            {
                if (E4B.alive)
                {
                    // Type-4 bullets.
                    E4B.Update(Game, gameTime);
                    if (!E4B.alive)
                    {
                        freeE4Bullets.Enqueue(E4B);
                    }
                }
            }

            // Enemy 5 Bullets
            foreach (Bullet E5B in E5Bullets)
            {
                if (E5B.alive)
                {
                    // Type-5 bullets.
                    E5B.Update(Game, gameTime);
                    if (!E5B.alive)
                    {
                        freeE5Bullets.Enqueue(E5B);
                    }
                }
            }

            // Enemy 6 Bullets
            foreach (Bullet E6B in E6Bullets)
            {
                if (E6B.alive)
                {
                    // Type-6 bullets.
                    E6B.Update(Game, gameTime);
                    if (!E6B.alive)
                    {
                        freeE6Bullets.Enqueue(E6B);
                    }
                }
            }

            // Enemy 7 Bullets
            foreach (Bullet E7B in E7Bullets)
            {
                if (E7B.alive)
                {
                    // Type-7 bullets, up to four at once.
                    E7B.Update(Game, gameTime);
                    if (!E7B.alive)
                    {
                        freeE7Bullets.Enqueue(E7B);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Moves every alive pickup and floating plus sprite, feeds a colour particle trail for
        /// each power-up, spins the element sprites and expires the plus sprites by timer. Any item
        /// whose alive flag clears, in its own Update or by the timer here, returns to its queue in
        /// the same pass.
        /// </summary>
        private void UpdateItems(Game Game, GameTime gameTime)
        {
            foreach (Bullet B in BlueArray)
            {
                if (B.alive)
                {
                    B.Update(Game, gameTime);
                    // The trail is emitted after the move, 2 pixels right of the item's position,
                    // so it follows the item as it falls.
                    particleSys.BlueAtoms.AddParticles(new Vector2(B.position.X + 2, B.position.Y));
                    if (!B.alive)
                    {
                        freeBlue.Enqueue(B);
                    }
                }
            }

            foreach (Bullet R in RedArray)
            {
                if (R.alive)
                {
                    R.Update(Game, gameTime);
                    // Red power-ups trail RedAtoms particles.
                    particleSys.RedAtoms.AddParticles(new Vector2(R.position.X + 2, R.position.Y));
                    if (!R.alive)
                    {
                        freeRed.Enqueue(R);
                    }
                }
            }

            foreach (Bullet G in GreenArray)
            {
                if (G.alive)
                {
                    G.Update(Game, gameTime);
                    // Green power-ups trail GreenAtoms particles.
                    particleSys.GreenAtoms.AddParticles(new Vector2(G.position.X + 2, G.position.Y));
                    if (!G.alive)
                    {
                        freeGreen.Enqueue(G);
                    }
                }
            }

            foreach (Bullet Y in YellowArray)
            {
                if (Y.alive)
                {
                    Y.Update(Game, gameTime);
                    // Yellow power-ups trail YellowAtoms particles.
                    particleSys.YellowAtoms.AddParticles(new Vector2(Y.position.X + 2, Y.position.Y));
                    if (!Y.alive)
                    {
                        freeYellow.Enqueue(Y);
                    }
                }
            }

            foreach (Bullet FE in FeArray)
            {
                if (FE.alive)
                {
                    FE.Update(Game, gameTime);
                    // Fe and Be turn by +0.01 per frame and Ti by -0.01, so the elements spin
                    // without any particle trail.
                    FE.rotation += .01f;
                    if (!FE.alive)
                    {
                        freeFe.Enqueue(FE);
                    }
                }
            }

            foreach (Bullet BE in BeArray)
            {
                if (BE.alive)
                {
                    BE.Update(Game, gameTime);
                    BE.rotation += .01f;
                    if (!BE.alive)
                    {
                        freeBe.Enqueue(BE);
                    }
                }
            }

            foreach (Bullet TI in TiArray)
            {
                if (TI.alive)
                {
                    TI.Update(Game, gameTime);
                    TI.rotation -= .01f;
                    if (!TI.alive)
                    {
                        freeTi.Enqueue(TI);
                    }
                }
            }

            // Update for Red Plus 1
            foreach (Bullet Re1 in plus1RedArray)
            {
                if (Re1.alive)
                {
                    Re1.Update(Game, gameTime);
                    // Must draw me a second and then delete myself
                    Re1.plusTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    // With plusTimer at 1000 and 16.67 ms frames, the sprite stays up about 60
                    // frames. It is then cleared, and its timer is set back to 1000 for its next
                    // use.
                    if (Re1.plusTimer < 0)
                    {
                        Re1.alive = false;
                        Re1.plusTimer = 1000;
                    }

                    // Both the timer and the sprite's own Update can clear alive; either way it
                    // goes back to freePlus1Red once.
                    if (!Re1.alive)
                    {
                        freePlus1Red.Enqueue(Re1);
                    }
                }
            }


            // The +2 red sprite, shown for a Ti pickup, expires the same way.
            foreach (Bullet Re2 in plus2RedArray)
            {
                if (Re2.alive)
                {
                    Re2.Update(Game, gameTime);
                    // Must draw me a second and then delete myself
                    Re2.plusTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (Re2.plusTimer < 0)
                    {
                        Re2.alive = false;
                        Re2.plusTimer = 1000;
                    }

                    if (!Re2.alive)
                    {
                        freePlus2Red.Enqueue(Re2);
                    }
                }
            }

            // The +3 red sprite, shown for a Be pickup.
            foreach (Bullet Re3 in plus3RedArray)
            {
                if (Re3.alive)
                {
                    Re3.Update(Game, gameTime);
                    // Must draw me a second and then delete myself
                    Re3.plusTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (Re3.plusTimer < 0)
                    {
                        Re3.alive = false;
                        Re3.plusTimer = 1000;
                    }

                    if (!Re3.alive)
                    {
                        freePlus3Red.Enqueue(Re3);
                    }
                }
            }

            // Update for Blue Plus 1
            foreach (Bullet Bl1 in plus1BlueArray)
            {
                // Blue plus sprites follow the same one-timer lifetime as the red ones.
                if (Bl1.alive)
                {
                    Bl1.Update(Game, gameTime);
                    // Must draw me a second and then delete myself
                    Bl1.plusTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (Bl1.plusTimer < 0)
                    {
                        Bl1.alive = false;
                        Bl1.plusTimer = 1000;
                    }

                    if (!Bl1.alive)
                    {
                        freePlus1Blue.Enqueue(Bl1);
                    }
                }
            }

            // The +2 blue sprite, for a blue roll of 2.
            foreach (Bullet Bl2 in plus2BlueArray)
            {
                if (Bl2.alive)
                {
                    Bl2.Update(Game, gameTime);
                    // Must draw me a second and then delete myself
                    Bl2.plusTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (Bl2.plusTimer < 0)
                    {
                        Bl2.alive = false;
                        Bl2.plusTimer = 1000;
                    }

                    if (!Bl2.alive)
                    {
                        freePlus2Blue.Enqueue(Bl2);
                    }
                }
            }

            // The +3 blue sprite, for a blue roll of 3.
            foreach (Bullet Bl3 in plus3BlueArray)
            {
                if (Bl3.alive)
                {
                    Bl3.Update(Game, gameTime);
                    // Must draw me a second and then delete myself
                    Bl3.plusTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (Bl3.plusTimer < 0)
                    {
                        Bl3.alive = false;
                        Bl3.plusTimer = 1000;
                    }

                    if (!Bl3.alive)
                    {
                        freePlus3Blue.Enqueue(Bl3);
                    }
                }
            }
        }
        /// <summary>
        /// Starts the game-over countdown once every joined player is dead. Each of the four blocks
        /// runs when its player is joined and dead, and its branches list every mix of the other
        /// three joining, requiring all of those to be dead too. Because each dead joined player
        /// has its own block, two dead players subtract the frame time twice: at 16.67 ms per frame
        /// the 1500 ms runs out in 45 frames instead of 90. Draw calls this method, not Update.
        /// </summary>
        private void UpdateGameOverCheck(GameTime gameTime)
        {
            // Player 1's block; its eight branches cover every combination of players 2 to 4
            // joining.
            if (PlayerSetupScreen.player1_InGame && !player1.alive)
            {
                if (PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player2.alive && !player3.alive && !player4.alive)
                    {
                        // When the delay reaches zero it is put back to 1500 before GameOver is
                        // set, so the next game starts with a full delay.
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    // Players 1, 2 and 3 joined: all three must be dead.
                    if (!player2.alive && !player3.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    // Players 1, 2 and 4 joined.
                    if (!player2.alive && !player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    // Players 1, 3 and 4 joined.
                    if (!player3.alive && !player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    // Players 1 and 2 only.
                    if (!player2.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    // Players 1 and 3 only.
                    if (!player3.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    // Players 1 and 4 only.
                    if (!player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    // Player 1 alone: the countdown runs as soon as player 1 is dead, with no
                    // other check.
                    gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (gameOverDelay <= 0)
                    {
                        gameOverDelay = 1500;
                        GameData.GameOver = true;
                    }
                }
            }
            // Player 2's block mirrors player 1's with the roles swapped, and it also runs when
            // player 1's block already ticked this frame.
            if (PlayerSetupScreen.player2_InGame && !player2.alive)
            {
                if (PlayerSetupScreen.player1_InGame && PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player1.alive && !player3.alive && !player4.alive)
                    {
                        // All four joined and all four dead; this is the fourth subtraction in the
                        // same frame when every block matches.
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player1_InGame && PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    if (!player1.alive && !player3.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player1_InGame && !PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player1.alive && !player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player1_InGame && PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player3.alive && !player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player1_InGame && !PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    if (!player1.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player1_InGame && PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    if (!player3.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player1_InGame && !PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player1_InGame && !PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    // Player 2 alone.
                    gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (gameOverDelay <= 0)
                    {
                        gameOverDelay = 1500;
                        GameData.GameOver = true;
                    }
                }
            }
            // Player 3's block; the combinations are listed with player 2 first, then player 1,
            // then player 4.
            if (PlayerSetupScreen.player3_InGame && !player3.alive)
            {
                if (PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player1_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player2.alive && !player1.alive && !player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player1_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    if (!player2.alive && !player1.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player1_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player2.alive && !player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player1_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player1.alive && !player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player1_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    if (!player2.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player1_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    if (!player1.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player1_InGame
                    && PlayerSetupScreen.player4_InGame)
                {
                    if (!player4.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player1_InGame
                    && !PlayerSetupScreen.player4_InGame)
                {
                    // Player 3 alone.
                    gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (gameOverDelay <= 0)
                    {
                        gameOverDelay = 1500;
                        GameData.GameOver = true;
                    }
                }
            }
            // Player 4's block, covering every mix of players 1 to 3.
            if (PlayerSetupScreen.player4_InGame && !player4.alive)
            {
                if (PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player1_InGame)
                {
                    if (!player2.alive && !player3.alive && !player1.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player1_InGame)
                {
                    if (!player2.alive && !player3.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player1_InGame)
                {
                    if (!player2.alive && !player1.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player1_InGame)
                {
                    if (!player3.alive && !player1.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player1_InGame)
                {
                    if (!player2.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player1_InGame)
                {
                    if (!player3.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && PlayerSetupScreen.player1_InGame)
                {
                    if (!player1.alive)
                    {
                        gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                        if (gameOverDelay <= 0)
                        {
                            gameOverDelay = 1500;
                            GameData.GameOver = true;
                        }
                    }
                }
                else if (!PlayerSetupScreen.player2_InGame && !PlayerSetupScreen.player3_InGame
                    && !PlayerSetupScreen.player1_InGame)
                {
                    // Player 4 alone.
                    gameOverDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (gameOverDelay <= 0)
                    {
                        gameOverDelay = 1500;
                        GameData.GameOver = true;
                    }
                }
            }
        }

        // Draw everything in the Game Screen
        public void Draw(Game Game, GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw the Background
            // Call the Screen Background first
            if (GameData.GamePaused)
            {
                // While paused only the pause screen is drawn, without the playfield underneath.
                pauseScreen.Draw(spriteBatch);
            }
            if (!GameData.GamePaused)
            {
                // The background is drawn before Begin, outside this screen's batch.
                background.Draw(spriteBatch);

                #region InGameScreen Draw

                // One batch covers items, enemies and enemy bullets; within it, later calls draw
                // on top, so items appear under enemies.
                spriteBatch.Begin();

                DrawItems(spriteBatch);
                DrawEnemy(spriteBatch);
                DrawDebugInfo(spriteBatch);

                spriteBatch.End();
                // Players and the HUD are drawn after End, each given the same SpriteBatch, so
                // they are layered above everything in the batch.
                DrawPlayers(gameTime, spriteBatch);
                hud.Draw(spriteBatch);

                // Game-over detection runs here, once per drawn unpaused frame, using that frame's
                // elapsed time.
                UpdateGameOverCheck(gameTime);
                if (GameData.GameOver)
                {
                    // This method does not clear GameData.GameOver. While it stays set, Update's
                    // game branch is skipped and this reset is repeated on every drawn frame.
                    ResetAllData(Game);
                    WaitForDelay(gameTime);
                    ResetDelay();
                }
                #endregion
            }
        }
        /// <summary>
        /// Draws every joined player; no alive test is made here, unlike the enemy and item loops.
        /// </summary>
        private void DrawPlayers(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Toggle whether the playerChosen array spot is true or not
            if (PlayerSetupScreen.player1_InGame)
            {
                player1.Draw(gameTime, spriteBatch);
            }
            if (PlayerSetupScreen.player2_InGame)
            {
                player2.Draw(gameTime, spriteBatch);
            }
            if (PlayerSetupScreen.player3_InGame)
            {
                player3.Draw(gameTime, spriteBatch);
            }
            if (PlayerSetupScreen.player4_InGame)
            {
                player4.Draw(gameTime, spriteBatch);
            }
        }
        /// <summary>
        /// Draws each type's alive ships followed by its alive bullets, from type 1 to 7, then
        /// bosses, so later types overlap earlier ones.
        /// </summary>
        private void DrawEnemy(SpriteBatch spriteBatch)
        {
            // Draw the enemy ships
            foreach (EnemyShip E1 in E1Array)
            {
                if (E1.alive)
                {
                    E1.Draw(spriteBatch);
                }
            }
            // Draw the enemy bullets
            foreach (Bullet EB1 in E1Bullets)
            {
                if (EB1.alive)
                {
                    EB1.Draw(spriteBatch);
                }
            }

            // Draw the 2nd wave enemy ships
            foreach (EnemyShip E2 in E2Array)
            {
                // Type-2 ships and then their bullets.
                if (E2.alive)
                {
                    E2.Draw(spriteBatch);
                }
            }
            // Draw the bullets
            foreach (Bullet EB2 in E2Bullets)
            {
                if (EB2.alive)
                {
                    EB2.Draw(spriteBatch);
                }
            }

            // Draw the 3rd wave enemy ships
            foreach (EnemyShip E3 in E3Array)
            {
                // Type-3 ships and their grey bullets.
                if (E3.alive)
                {
                    E3.Draw(spriteBatch);
                }
            }
            // Draw the bullets
            foreach (Bullet EB3 in E3Bullets)
            {
                if (EB3.alive)
                {
                    EB3.Draw(spriteBatch);
                }
            }

            // Draw the 4th wave of enemy ships
            foreach (EnemyShip E4 in E4Array)
            {
                // Type-4 ships and their bullets.
                if (E4.alive)
                {
                    E4.Draw(spriteBatch);
                }
            }
            // Draw the bullets
            foreach (Bullet EB4 in E4Bullets)
            {
                if (EB4.alive)
                {
                    EB4.Draw(spriteBatch);
                }
            }

            // Draw the 5th wave of enemy ships
            foreach (EnemyShip E5 in E5Array)
            {
                // Type-5 ships and their bullets.
                if (E5.alive)
                {
                    E5.Draw(spriteBatch);
                }
            }
            // Draw the bullets
            foreach (Bullet EB5 in E5Bullets)
            {
                if (EB5.alive)
                {
                    EB5.Draw(spriteBatch);
                }
            }

            // Draw the 6th wave of enemy ships
            foreach (EnemyShip E6 in E6Array)
            {
                // Type-6 ships and their bullets.
                if (E6.alive)
                {
                    E6.Draw(spriteBatch);
                }
            }
            // Draw the bullets
            foreach (Bullet EB6 in E6Bullets)
            {
                if (EB6.alive)
                {
                    EB6.Draw(spriteBatch);
                }
            }

            // Draw the 7th wave of enemy ships
            foreach (EnemyShip E7 in E7Array)
            {
                // Type-7 ships and their bullets, drawn last among the regular enemies.
                if (E7.alive)
                {
                    E7.Draw(spriteBatch);
                }
            }
            // Draw the bullets
            foreach (Bullet EB7 in E7Bullets)
            {
                if (EB7.alive)
                {
                    EB7.Draw(spriteBatch);
                }
            }

            #region Boss Draw
            // Actual Boss Ship
            foreach (Boss B in bossArray)
            {
                // Draw the Boss if it's "Alive"
                if (B.alive)
                {
                    // Bosses are drawn after every regular enemy, so they cover overlapping ships.
                    B.DrawBoss(spriteBatch);
                }
                // Continue Drawing Lasers until their
                // timer runs out & deactivates
                B.DrawBullets(spriteBatch);
            }
            #endregion
        }
        /// <summary>
        /// Draws power-ups, then elements, then plus sprites, so a plus appears over any item it
        /// overlaps.
        /// </summary>
        private void DrawItems(SpriteBatch spriteBatch)
        {
            foreach (Bullet B in BlueArray)
            {
                if (B.alive)
                {
                    B.Draw(spriteBatch);
                }
            }

            foreach (Bullet R in RedArray)
            {
                if (R.alive)
                {
                    R.Draw(spriteBatch);
                }
            }

            foreach (Bullet G in GreenArray)
            {
                if (G.alive)
                {
                    G.Draw(spriteBatch);
                }
            }

            foreach (Bullet Y in YellowArray)
            {
                if (Y.alive)
                {
                    Y.Draw(spriteBatch);
                }
            }

            foreach (Bullet FE in FeArray)
            {
                if (FE.alive)
                {
                    FE.Draw(spriteBatch);
                }
            }

            foreach (Bullet BE in BeArray)
            {
                if (BE.alive)
                {
                    BE.Draw(spriteBatch);
                }
            }

            foreach (Bullet TI in TiArray)
            {
                if (TI.alive)
                {
                    TI.Draw(spriteBatch);
                }
            }

            // Draw Red Plus 1
            foreach (Bullet Re1 in plus1RedArray)
            {
                // Plus sprites only exist while their timer runs, so each shows for about a
                // second.
                if (Re1.alive)
                {
                    Re1.Draw(spriteBatch);
                }
            }
            foreach (Bullet Re2 in plus2RedArray)
            {
                if (Re2.alive)
                {
                    Re2.Draw(spriteBatch);
                }
            }
            foreach (Bullet Re3 in plus3RedArray)
            {
                if (Re3.alive)
                {
                    Re3.Draw(spriteBatch);
                }
            }

            // Draw Blue Plus 1
            foreach (Bullet Bl1 in plus1BlueArray)
            {
                if (Bl1.alive)
                {
                    Bl1.Draw(spriteBatch);
                }
            }
            foreach (Bullet Bl2 in plus2BlueArray)
            {
                if (Bl2.alive)
                {
                    Bl2.Draw(spriteBatch);
                }
            }
            foreach (Bullet Bl3 in plus3BlueArray)
            {
                if (Bl3.alive)
                {
                    Bl3.Draw(spriteBatch);
                }
            }
        }

        // Check if there's any collision between bullets and players
        #region Collision Checks
        // We have to pass in the bullet arrays & respected free queues
        // so we can make sure we can disable the bullet if we hit a player
        private void CheckCollision(Bullet[] bullets, Queue<Bullet> free_B, Player player)
        {
            // Tests one enemy bullet pool against one player. An overlapping alive bullet deals 4
            // to 9 points, because the upper bound of Random.Next is excluded. The damage goes to
            // the shield if it is up, otherwise to the hull, and it also resets the player's
            // streak.
            for (int i = 0; i < bullets.Length; i++)
            {
                if (bullets[i].alive)
                {
                    // Rectangle.Intersects is an axis-aligned box overlap test on the two
                    // CollisionRect values.
                    if (bullets[i].CollisionRect.Intersects(player.CollisionRect))
                    {
                        // Shield points are a soft health: no points for hitting enemies,
                        // and take damage by a random number that fluxuates between 4 & 10
                        if (player.shieldAlive)
                        {
                            // For example, shieldPts of 20 and a roll of 7 leaves 13. The bullet
                            // is disabled and queued in the same step, so no later player can be
                            // hit by it this frame.
                            player.shieldPts -= GameData.Random.Next(4, 10);
                            player.playerIsHit = true;
                            bullets[i].alive = false;
                            free_B.Enqueue(bullets[i]);
                            player.streak = 0;
                        }

                        // Hull points (actual health) takes damage the same way as before,
                        // but determines the player's life potential
                        else
                        {
                            // The hull path is the same: hull 30 and a roll of 9 leaves 21.
                            player.hullPts -= GameData.Random.Next(4, 10);
                            player.playerIsHit = true;
                            bullets[i].alive = false;
                            free_B.Enqueue(bullets[i]);
                            player.streak = 0;
                        }
                        // Put in Explosion Particle Manager
                        particleSys.SmExplosion.AddParticles(bullets[i].position);
                        // Sound for "Player Hit" <- Should be a consistent short sound
                        ScreenManager.explo1.Play();
                    }
                }
            }
        }

        // We have to pass in the EnemyShip arrays so we can disable the enemy
        // for the player collision, but VERY IMPORTANT: DO NOT DISABLE THE BULLETS THAT THE ENEMY HAS FIRED
        // BECAUSE THEY CAN HURT OTHER PORTIONS OF THE GAME!
        private void CheckCollision(EnemyShip[] enemyArray, Player player)
        {
            // Ramming. Each alive enemy overlapping the player trades health with the shield or
            // the hull. A ram gives no score, kill count or power-up, so totalKills only grows
            // from weapon kills and player-bomb kills.
            for (int i = 0; i < enemyArray.Length; i++)
            {
                if (enemyArray[i].alive)
                {
                    // If the player runs into the enemy ship...
                    if (enemyArray[i].CollisionRect.Intersects(player.CollisionRect))
                    {
                        // Shield points are a soft health: no points for hitting enemies
                        if (player.shieldAlive)
                        {
                            // A boss ship takes the whole shield as damage,
                            // and the shield is used up
                            if (enemyArray[i] is Boss)
                            {
                                // For example, a boss at 300 health rammed with a 40-point shield
                                // drops to 260, and the shield becomes 0.
                                enemyArray[i].Health -= player.shieldPts;
                                player.shieldPts = 0;

                                if (enemyArray[i].Health <= 0)
                                {
                                    // A ram that brings a boss to 0 starts the screen bomb at its
                                    // position, which clears nearby enemies for the next 1000 ms.
                                    Bomb = true;
                                    BombPosition = enemyArray[i].position;
                                    particleSys.LgExplosion.AddParticles(enemyArray[i].position);
                                    bossInPlay = false;
                                }
                            }
                            // For every other enemy that isn't a boss, "-=" the enemy's health
                            // from the shield, and the enemy is destroyed
                            else
                            {
                                // For example, a 30-point shield against a type-1 ship at 15
                                // health leaves 15.
                                player.shieldPts -= enemyArray[i].Health;
                                // Health 0 clears alive in the ship's next Update, in UpdateEnemy,
                                // which puts it back in its pool.
                                enemyArray[i].Health = 0;
                            }

                            player.playerIsHit = true;
                            player.streak = 0;
                        }
                        // Hull points (actual health) takes damage the same way as before,
                        // but determines the player's life potential
                        else
                        {
                            // Make sure it's a boss ship that will affect the enemy
                            // stats, as well as the player's stats
                            if (enemyArray[i] is Boss)
                            {
                                // Both sides use the values from before the hit. A boss at 300
                                // against hull 40 ends at 260, and the hull at 40 - 300 = -260.
                                int prevEHealth = enemyArray[i].Health;

                                enemyArray[i].Health -= player.hullPts;
                                player.hullPts -= prevEHealth;

                                if (enemyArray[i].Health <= 0)
                                {
                                    Bomb = true;
                                    BombPosition = enemyArray[i].position;
                                    particleSys.LgExplosion.AddParticles(enemyArray[i].position);
                                    bossInPlay = false;
                                }
                            }
                            // For every other enemy that isn't a boss, "-=" the enemy's health
                            // from the hull, and the enemy is destroyed
                            else
                            {
                                // For example, hull 40 against a type-3 ship at 25 health leaves
                                // 15.
                                player.hullPts -= enemyArray[i].Health;
                                enemyArray[i].Health = 0;
                            }
                            player.playerIsHit = true;
                            player.streak = 0;
                        }

                        // Particle Manager for player & enemy collision
                        particleSys.ExplosionBlue.AddParticles(enemyArray[i].position);
                        // Sound goes here
                        ScreenManager.ExplodeSound();
                    }
                }
            }
        }

        // Check for Up-Level Items against player
        private void CheckItemsCollision(Player player)
        {
            // Holds the blue roll so the matching plus sprite can be chosen after the points are
            // added.
            int count;
            foreach (Bullet B in BlueArray)
            {
                if (B.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle bRect = B.CollisionRect;

                    if (bRect.Intersects(player.CollisionRect))
                    {
                        // Gain Blue Points, and decide how many points they're gaining
                        // 1, 2, or 3 points?
                        count = GameData.Random.Next(1, 4);
                        // Random.Next(1, 4) yields 1, 2 or 3. The same amount goes to both bluePts
                        // and shieldPts, and it chooses SpawnPlusBlue1, 2 or 3.
                        player.bluePts += count;
                        player.shieldPts += count;
                        player.score += 10;

                        // Each pickup is disabled and queued the moment it is touched, so a second
                        // player overlapping it in the same frame finds it not alive.
                        B.alive = false;
                        freeBlue.Enqueue(B);
                        
                        // Sound Goes Here
                        ScreenManager.powerUp.Play();

                        // Call the Plus
                        if (count == 1)
                        {
                            SpawnPlusBlue1(player.position);
                        }
                        else if (count == 2)
                        {
                            SpawnPlusBlue2(player.position);
                        }
                        else if (count == 3)
                        {
                            SpawnPlusBlue3(player.position);
                        }
                    }
                }
            }

            foreach (Bullet R in RedArray)
            {
                if (R.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle rRect = R.CollisionRect;

                    if (rRect.Intersects(player.CollisionRect))
                    {
                        // Gain Red Points
                        player.redPts += 1;
                        // Red, green and yellow pickups each add one point of their colour and 10
                        // score, with no plus sprite.
                        player.score += 10;

                        R.alive = false;
                        freeRed.Enqueue(R);

                        // Sound Goes Here
                        ScreenManager.powerUp.Play();
                        
                    }
                }
            }

            foreach (Bullet G in GreenArray)
            {
                if (G.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle gRect = G.CollisionRect;

                    if (gRect.Intersects(player.CollisionRect))
                    {
                        // Gain Green Points
                        player.greenPts += 1;
                        // Green points are added the same way as red and yellow points.
                        player.score += 10;

                        G.alive = false;
                        freeGreen.Enqueue(G);

                        // Sound Goes Here
                        ScreenManager.powerUp.Play();
                        
                    }
                }
            }

            foreach (Bullet Y in YellowArray)
            {
                if (Y.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle yRect = Y.CollisionRect;

                    if (yRect.Intersects(player.CollisionRect))
                    {
                        // Gain Yellow Points
                        player.yellowPts += 1;
                        // Every pickup, whatever its kind, is worth a flat 10 score with no
                        // multiplier.
                        player.score += 10;

                        Y.alive = false;
                        freeYellow.Enqueue(Y);

                        // Sound Goes Here
                        ScreenManager.powerUp.Play();
                        
                    }
                }
            }

            foreach (Bullet FE in FeArray)
            {
                if (FE.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle feRect = FE.CollisionRect;

                    if (feRect.Intersects(player.CollisionRect))
                    {
                        // Gain 1 toward Hull Points
                        player.hullPts += 1;
                        // Fe adds 1 hull and shows the red +1 at the player.
                        player.score += 10;

                        FE.alive = false;
                        freeFe.Enqueue(FE);

                        // Sound Goes Here
                        ScreenManager.element.Play();

                        // Call the Plus
                        SpawnPlusRed1(player.position);
                    }
                }
            }

            foreach (Bullet BE in BeArray)
            {
                if (BE.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle beRect = BE.CollisionRect;

                    if (beRect.Intersects(player.CollisionRect))
                    {
                        // Gain 3 toward Hull Points
                        player.hullPts += 3;
                        // Be is the 3-point element and shows the red +3.
                        player.score += 10;

                        BE.alive = false;
                        freeBe.Enqueue(BE);

                        // Sound Goes Here
                        ScreenManager.element.Play();

                        // Call the Plus
                        SpawnPlusRed3(player.position);
                    }
                }
            }

            foreach (Bullet TI in TiArray)
            {
                if (TI.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle tiRect = TI.CollisionRect;

                    if (tiRect.Intersects(player.CollisionRect))
                    {
                        // Gain 2 toward Hull Points
                        player.hullPts += 2;
                        // Ti adds 2 hull, matched by the red +2.
                        player.score += 10;

                        TI.alive = false;
                        freeTi.Enqueue(TI);

                        // Sound Goes Here
                        ScreenManager.element.Play();

                        // Call the Plus
                        SpawnPlusRed2(player.position);
                    }
                }
            }
        }

        // Check for player weapon fire & damage against enemies
        private void PlayerBulletCollision(EnemyShip x, Player player)
        {
            #region Lasers
            // Checks the player's five weapon pools against one enemy. Each hit subtracts that
            // weapon's damage, adds damage times multiplier to the score and frees the bullet. The
            // hit that brings Health to 0 or below also rolls a power-up drop, adds the kill score
            // and kills the ship. Every test also requires x.alive, so later bullets in the same
            // frame pass through a ship already killed.
            foreach (Bullet LW in player.laserArray)
            {
                if (LW.alive && x.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle bRect = LW.CollisionRect;

                    if (bRect.Intersects(x.CollisionRect))
                    {
                        // For example, with laserDamage 5 and multiplier 2, each hit adds 10. The
                        // killing blow on a type-1 ship (MaxHealth 15) then adds (15 + 100) * 2 =
                        // 230 more.
                        x.Health -= player.laserDamage;
                        particleSys.SmExplosion.AddParticles(LW.position);
                        AddDamageScore(player, player.multiplier);
                        ScreenManager.explo1.Play();

                        // Check how much health the enemy has left in order to decide if it's dead
                        if (x.Health <= 0)
                        {
                            // Sound!
                            ScreenManager.ExplodeSound();

                            // Power-Up/"Death" Particle
                            SpawnPowerUp(x.position);

                            // Add the kill to the player's score
                            AddKillScore(player, player.multiplier, x);

                            // Particle Owner Random Explosions (For Fun)
                            RandomExplosion(x.position);

                            // Bosses go out with a big explosion
                            if (x is Boss)
                            {
                                // A boss kill also sets the screen bomb at the boss, which wipes
                                // regular enemies within 200 pixels during the next 1000 ms
                                // without scoring them.
                                Bomb = true;
                                BombPosition = x.position;
                                particleSys.LgExplosion.AddParticles(x.position);
                                bossInPlay = false;
                            }

                            // Clearing alive here lets UpdateEnemy return the ship to its pool at
                            // the end of this ship's loop step.
                            x.alive = false;
                        }

                        // The bullet is freed whether or not the hit killed the enemy, and goes
                        // back to the player's own queue.
                        LW.alive = false;
                        player.freeLasers.Enqueue(LW);
                    }
                }
            }
            #endregion
            #region Blue Weapons
            foreach (Bullet BW in player.blueArray)
            {
                if (BW.alive && x.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle bRect = BW.CollisionRect;

                    if (bRect.Intersects(x.CollisionRect))
                    {
                        // Blue shots use blueDamage and score through AddBlueDamageScore.
                        x.Health -= player.blueDamage;
                        particleSys.SmExplosion.AddParticles(BW.position);
                        AddBlueDamageScore(player, player.multiplier);
                        ScreenManager.explo1.Play();

                        // Check how much health the enemy has left in order to decide if it's dead
                        if (x.Health <= 0)
                        {
                            // Sound!
                            ScreenManager.ExplodeSound();

                            // Power-Up/"Death" Particle
                            SpawnPowerUp(x.position);

                            // Add the kill to the player's score
                            AddKillScore(player, player.multiplier, x);

                            // Particle Owner Random Explosions (For Fun)
                            RandomExplosion(x.position);

                            // Bosses go out with a big explosion
                            if (x is Boss)
                            {
                                Bomb = true;
                                // Get Bomb Position -> This boss
                                BombPosition = x.position;
                                particleSys.LgExplosion.AddParticles(x.position);
                                bossInPlay = false;
                            }

                            x.alive = false;
                        }

                        BW.alive = false;
                        player.freeBlue.Enqueue(BW);
                    }
                }
            }
            #endregion
            #region Red Weapons
            foreach (Bullet RW in player.redArray)
            {
                if (RW.alive && x.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle bRect = RW.CollisionRect;

                    if (bRect.Intersects(x.CollisionRect))
                    {
                        // Red shots use redDamage and score through AddRedDamageScore.
                        x.Health -= player.redDamage;
                        particleSys.SmExplosion.AddParticles(RW.position);
                        AddRedDamageScore(player, player.multiplier);
                        ScreenManager.explo1.Play();

                        // Check how much health the enemy has left in order to decide if it's dead
                        if (x.Health <= 0)
                        {
                            // Sound!
                            ScreenManager.ExplodeSound();

                            // Power-Up/"Death" Particle
                            SpawnPowerUp(x.position);

                            // Add the kill to the player's score
                            AddKillScore(player, player.multiplier, x);

                            // Particle Owner Random Explosions (For Fun)
                            RandomExplosion(x.position);

                            // Bosses go out with a big explosion
                            if (x is Boss)
                            {
                                Bomb = true;
                                // Get Bomb Position -> This boss
                                BombPosition = x.position;
                                particleSys.LgExplosion.AddParticles(x.position);
                                bossInPlay = false;
                            }

                            x.alive = false;
                        }

                        RW.alive = false;
                        player.freeRed.Enqueue(RW);
                    }
                }
            }
            #endregion
            #region Green Weapons
            foreach (Bullet GW in player.greenArray)
            {
                if (GW.alive && x.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle bRect = GW.CollisionRect;

                    // The green shot does no direct damage. It plants its owner's bomb at the
                    // enemy's position, and CheckBombCollision kills or damages enemies near that
                    // point while player.Bomb lasts.
                    if (bRect.Intersects(x.CollisionRect))
                    {
                        // Sound!
                        ScreenManager.ExplodeSound();

                        // Power-Up/"Death" Particle
                        particleSys.LgExplosion.AddParticles(GW.position);

                        // The player that owns the bomb is marking the location
                        // You do not need to add a killscore, combo increase,
                        // or enemy destroy particles
                        player.BombPosition = x.position;
                        // Hitting a second enemy while the bomb is active moves BombPosition to
                        // that enemy, without restarting the player's timer.
                        player.Bomb = true;

                        // Sound For the bomb
                        ScreenManager.exploBomb.Play();

                        GW.alive = false;
                        player.freeGreen.Enqueue(GW);
                    }
                }
            }
            #endregion
            #region Yellow Weapons
            foreach (Bullet YW in player.yellowArray)
            {
                if (YW.alive && x.alive)
                {
                    // Have to create a rectangle around the sprite, no new one is implemented
                    Rectangle bRect = YW.CollisionRect;

                    if (bRect.Intersects(x.CollisionRect))
                    {
                        // Yellow shots use yellowDamage and score through AddYellowDamageScore.
                        x.Health -= player.yellowDamage;
                        particleSys.SmExplosion.AddParticles(YW.position);
                        AddYellowDamageScore(player, player.multiplier);
                        ScreenManager.explo1.Play();

                        // Check how much health the enemy has left in order to decide if it's dead
                        if (x.Health <= 0)
                        {
                            // Sound!
                            ScreenManager.ExplodeSound();

                            // Power-Up/"Death" Particle
                            SpawnPowerUp(x.position);

                            // Add the kill to the player's score
                            AddKillScore(player, player.multiplier, x);

                            // Particle Owner Random Explosions (For Fun)
                            RandomExplosion(x.position);

                            // Bosses go out with a big explosion
                            if (x is Boss)
                            {
                                Bomb = true;
                                // Get Bomb Position -> This boss
                                BombPosition = x.position;
                                particleSys.LgExplosion.AddParticles(x.position);
                                // Of the damaging weapons, only a yellow kill of a boss also plays
                                // exploBomb.
                                ScreenManager.exploBomb.Play();
                                bossInPlay = false;
                            }

                            x.alive = false;
                        }

                        YW.alive = false;
                        player.freeYellow.Enqueue(YW);
                    }
                }
            }
            #endregion
        }

        // This function is for when the Bomb activates from the player
        // too close to enemies, and enemies too close to the player
        private void CheckBombCollision(EnemyShip x, Player player)
        {
            // Check against the screen's bomb
            if (Bomb && x.alive && ScreenBombDistance(x.position) < 200)
            {
                // Sound for the bomb
                ScreenManager.ExplodeSound();

                // Power-Up/"Death" Particle
                SpawnPowerUp(x.position);

                // Particle Owner Random Explosions (For Fun)
                RandomExplosion(x.position);

                // No ship extra or additional score is applied to the bomb kill

                // Kill the current ship
                x.alive = false;
            }

            // This check runs after the screen-bomb test above, which may already have killed x,
            // so x.alive is read again. The distance here is to player.BombPosition, not to the
            // screen bomb.
            if (player.Bomb && x.alive && PlayerBombDistance(x.position, player) < 200)
            {
                // Sound For the bomb
                ScreenManager.ExplodeSound();

                // A boss loses 200 minus the distance, cut to an int, on every frame it stays in
                // range. For example, at 50.7 pixels it loses 150 per frame for as long as
                // player.Bomb lasts.
                if (x is Boss)
                {
                    x.Health -= (200 - (int)PlayerBombDistance(x.position, player));

                    if (x.Health <= 0)
                    {
                        // A boss killed by a player bomb also starts the screen bomb, so one green
                        // hit can chain into a 200-pixel clear around the boss.
                        Bomb = true;
                        BombPosition = x.position;
                        particleSys.LgExplosion.AddParticles(x.position);
                        ScreenManager.exploBomb.Play();
                        // Unlike the screen bomb, a player-bomb kill scores for the bomb's owner
                        // and counts toward totalKills.
                        AddKillScore(player, player.multiplier, x);
                        x.alive = false;
                        bossInPlay = false;
                    }

                }
                else
                {
                    // Power-Up/"Death" Particle
                    SpawnPowerUp(x.position);

                    // Add the kill to the player's score
                    AddKillScore(player, player.multiplier, x);

                    // Particle Owner Random Explosions (For Fun)
                    RandomExplosion(x.position);

                    // Sound!
                    ScreenManager.ExplodeSound();

                    // Kill the current ship
                    x.alive = false;
                }
            }
        }

        // The enemy's firing speed (bullet's firing speed, not the enemy)
        #endregion
        private void EnemyFire(EnemyShip E, Queue<Bullet> freeBullets, int fireRate)
        {
            // Random.Next(10) gives 0 to 9, and only 0 and 1 pass, so each alive enemy has a 2 in
            // 10 chance per frame to try a shot.
            if (GameData.Random.Next(10) <= 1)
            {
                // At most one bullet is launched per call, because of the break. The loop only
                // goes on when the dequeued bullet is still alive, and such a bullet is not put
                // back.
                for (int i = 0; i < fireRate && freeBullets.Count > 0; i++)
                {
                    Bullet tempBullet = freeBullets.Dequeue();
                    if (!tempBullet.alive)
                    {
                        // Bullet Properties (Position, Alive, Speed)
                        tempBullet.alive = true;
                        // Bullets start 5 pixels below the ship and fall straight down with speed
                        // (0, 3).
                        tempBullet.position = new Vector2(E.position.X,
                            E.position.Y + 5);
                        tempBullet.speed = new Vector2(0, 3.0f);
                        // Sound Effect
                        ScreenManager.enemyLaser.Play();
                        // Exit the loop
                        break;
                    }
                }
            }
        }

        // Stub function that is called in case we want to reset the spawn time of
        // an enemy
        private void SpawnReset(ref int time, int min, int max)
        {
            // Random.Next excludes max, so type 1's 500 and 1000 give 500 to 999 ms.
            time = GameData.Random.Next(min, max);
        }

        // Create a function for the player that will control
        // the enemy ship spawning in the Update()
        #region Spawn Enemies & Bosses
        // Same concept as the enemy fire
        private void EnemySpawn(Queue<EnemyShip> freeShips, int maxShips)
        {
            // Activates the first not-alive ship it dequeues, at the ship's own StartPos and
            // StartSpeed with full MaxHealth, then stops. With an empty queue nothing spawns.
            for (int i = 0; i < maxShips && freeShips.Count > 0; i++)
            {
                EnemyShip tempEnemy = freeShips.Dequeue();
                if (!tempEnemy.alive)
                {
                    tempEnemy.alive = true;
                    tempEnemy.position = tempEnemy.StartPos;
                    tempEnemy.speed = tempEnemy.StartSpeed;
                    // Don't forget to recall the max healths
                    tempEnemy.Health = tempEnemy.MaxHealth;
                    break;
                }
            }
        }

        // Same concept as the enemy spawn, but for the bosses
        private void BossSpawn(Queue<Boss> freeShips, int maxShips)
        {
            // Same as EnemySpawn, for bosses. A dead boss goes to the back of freeBoss, so
            // successive spawns take the bosses in turn: boss 1, then 2, and so on, wrapping after
            // the fifth.
            for (int i = 0; i < maxShips && freeShips.Count > 0; i++)
            {
                Boss tempEnemy = freeShips.Dequeue();
                if (!tempEnemy.alive)
                {
                    tempEnemy.alive = true;
                    tempEnemy.position = tempEnemy.StartPos;
                    tempEnemy.speed = tempEnemy.StartSpeed;
                    // Don't forget to recall the max healths
                    tempEnemy.Health = tempEnemy.MaxHealth;
                    break;
                }
            }
        }
         
        // Depending on the random number generated, spawn enemies towards the player
        // Combined with the code above, and enemy shooting, it calls to all sources of
        // the game that need to take place
        private void HandleEnemySpawning(GameTime gameTime)
        {
            #region Boss Spawn Rule
            // Spawn the boss every 50s, but don't spawn if a boss in "play"
            if (!bossInPlay)
            {
                // ElapsedGameTime.Milliseconds is the whole-millisecond part of the frame time, 16
                // at 60 frames per second.
                BossSpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
            }
            
            // and wait until all bosses are "dead" to spawn another
            if (totalKills >= 35 && !bossInPlay && BossSpawnTime < 0 &&
                freeBoss.Count == 5)
            {
                // Needs 35 total kills, the timer below zero and all five bosses in freeBoss. The
                // timer keeps dropping while kills are short, so the boss comes on the first frame
                // after the 35th kill.
                BossSpawn(freeBoss, MaxBoss);
                bossInPlay = true;
                // Spawning sets bossInPlay, which stops the timer, and restores the full 50000 ms
                // for after this boss dies.
                BossSpawnTime = 50000;
            }
            #endregion

            #region When Bosses are inactive
            // While a boss is in play, no regular enemy timer ticks and nothing new spawns.
            if (!bossInPlay)
            {
                // Is called every time, because wanted to keep the enemy spawn rate unpredictable
                switch (GameData.Random.Next(0, 7))
                {
                    // Each frame one of seven types is picked, and only its timer is reduced, so
                    // each timer drains at about a seventh of real time. A 700 ms type-1 timer
                    // needs 44 picks of 16 ms, about 308 frames or 5 seconds at 60 frames per
                    // second.
                    case 0:
                        // Decrease E1 Spawn Time
                        E1SpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
                        // If it's greater than 0, don't spawn anything
                        if (E1SpawnTime >= 0)
                        {
                            // return leaves the method; nothing follows the switch, so it has the
                            // same effect as break.
                            return;
                        }
                        // Spawn the ship
                        EnemySpawn(freeE1, MaxE1);
                        // Reset the spawn time for variable difficulty
                        SpawnReset(ref E1SpawnTime, E1SpawnMin, E1SpawnMax);
                        break;
                    case 1:
                        // Decrease E2 Spawn Time
                        E2SpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
                        // If it's greater than 0, don't spawn anything
                        if (E2SpawnTime >= 0)
                        {
                            return;
                        }
                        // Spawn the ship
                        EnemySpawn(freeE2, MaxE2);
                        // Reset the spawn time for variable difficulty
                        SpawnReset(ref E2SpawnTime, E2SpawnMin, E2SpawnMax);
                        break;
                    case 2:
                        // Decrease E3 Spawn Time
                        E3SpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
                        // If it's greater than 0, don't spawn anything
                        if (E3SpawnTime >= 0)
                        {
                            return;
                        }
                        // Spawn the ship
                        EnemySpawn(freeE3, MaxE3);
                        // Reset the spawn time for variable difficulty
                        SpawnReset(ref E3SpawnTime, E3SpawnMin, E3SpawnMax);
                        break;
                    case 3:
                        // Decrease E4 Spawn Time
                        E4SpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
                        // If it's greater than 0, don't spawn anything
                        if (E4SpawnTime >= 0 || totalKills < 50)
                        {
                            // Type 4 also waits for 50 total kills. Its timer keeps counting down
                            // meanwhile, so it spawns on the first pick after the 50th kill.
                            return;
                        }
                        // Spawn the ship
                        EnemySpawn(freeE4, MaxE4);
                        // Reset the spawn time for variable difficulty
                        SpawnReset(ref E4SpawnTime, E4SpawnMin, E4SpawnMax);
                        break;
                    case 4:
                        // Decrease E5 Spawn Time
                        E5SpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
                        // If it's greater than 0, don't spawn anything
                        if (E5SpawnTime >= 0 || totalKills < 100)
                        {
                            // Type 5 waits for 100 total kills under the same rule.
                            return;
                        }
                        // Spawn the ship
                        EnemySpawn(freeE5, MaxE5);
                        // Reset the spawn time for variable difficulty
                        SpawnReset(ref E5SpawnTime, E5SpawnMin, E5SpawnMax);
                        break;
                    case 5:
                        // Decrease E6 Spawn Time
                        E6SpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
                        // If it's greater than 0, don't spawn anything
                        if (E6SpawnTime >= 0 || totalKills < 150)
                        {
                            // Type 6 waits for 150 total kills.
                            return;
                        }
                        // Spawn the ship
                        EnemySpawn(freeE6, MaxE6);
                        // Reset the spawn time for variable difficulty
                        SpawnReset(ref E6SpawnTime, E6SpawnMin, E6SpawnMax);
                        break;
                    case 6:
                        // Decrease E7 Spawn Time
                        E7SpawnTime -= gameTime.ElapsedGameTime.Milliseconds;
                        // Only spawn once the time is up and enough kills are made
                        if (E7SpawnTime < 0 && totalKills >= 200)
                        {
                            // Spawn the ship
                            EnemySpawn(freeE7, MaxE7);
                            // Reset the spawn time for variable difficulty
                            SpawnReset(ref E7SpawnTime, E7SpawnMin, E7SpawnMax);
                        }
                        // Type 7 needs 200 kills. The test is written the other way round but has
                        // the same effect as the return form above.
                        break;
                }
            }
            #endregion
        }
        #endregion

        #region Scoring & Timers
        // Add score to the player based on the damage dealt
        private void AddDamageScore(Player player, int multiplier)
        {
            // Each damage score is the weapon's damage times the player's multiplier, added once
            // per hit.
            player.score += ((player.laserDamage) * multiplier);
        }
        private void AddBlueDamageScore(Player player, int multiplier)
        {
            // For example, blueDamage 8 at multiplier 3 adds 24 per hit.
            player.score += ((player.blueDamage) * multiplier);
        }
        private void AddRedDamageScore(Player player, int multiplier)
        {
            player.score += ((player.redDamage) * multiplier);
        }
        private void AddYellowDamageScore(Player player, int multiplier)
        {
            player.score += ((player.yellowDamage) * multiplier);
        }
        private void AddKillScore(Player player, int multiplier, EnemyShip enemy)
        {
          
            // A kill adds (MaxHealth + 100) * multiplier; for example, a type-7 kill at multiplier
            // 3 adds (45 + 100) * 3 = 435.
            player.score += ((enemy.MaxHealth + 100) * multiplier);
            player.kills++;
            // The streak grows with each kill and goes back to 0 whenever the player takes a
            // bullet or rams an enemy.
            player.streak++;
            // totalKills is shared across players and drives the boss and enemy-type gates in
            // HandleEnemySpawning.
            totalKills++;
        }
        
        // Updates all timers relevant to the game
        private void UpdateBombTimers(Player player, GameTime gameTime)
        {
            // Player Big Explosion Timer
            if (player.Bomb)
            {
                // The player's bomb timer only drains while its Bomb is set. UpdatePlayers calls
                // this only for alive joined players, so a dead player's timer stops.
                player.BombTime -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            if (player.BombTime <= 0)
            {
                // When it runs out the bomb ends and the timer is put back to 1000 for the next
                // green hit.
                player.Bomb = false;
                player.BombTime = 1000;
            }
        }

        // For calculating distance between the screen bomb and the enemy position
        private double ScreenBombDistance(Vector2 position)
        {
            // Straight-line distance. For example, BombPosition (100, 100) and an enemy at (220,
            // 260) give sqrt(120² + 160²) = 200, which does not pass the strict < 200 test.
            return Math.Sqrt((BombPosition.X - position.X) * (BombPosition.X - position.X) +
                 (BombPosition.Y - position.Y) * (BombPosition.Y - position.Y));
        }

        // For calculating distance between the player's bomb and the enemy position
        private double PlayerBombDistance(Vector2 position, Player player)
        {
            // Same formula against the player's own BombPosition, which is set where its green
            // shot hit.
            return Math.Sqrt((player.BombPosition.X - position.X) * (player.BombPosition.X - position.X) +
                 (player.BombPosition.Y - position.Y) * (player.BombPosition.Y - position.Y));
        }
        #endregion

        #region PowerUps: Spawn & Random Elements
        // Spawn every time that plays the corresponding sound
        private void SpawnBlue(Vector2 Position)
        {
            // Activates one free blue power-up at the dying enemy's position, falling with speed
            // (0, 1.3). With all four in use there is no drop.
            for (int i = 0; i < 4 && freeBlue.Count > 0; i++)
            {
                Bullet tempBlue = freeBlue.Dequeue();
                if (!tempBlue.alive)
                {
                    tempBlue.alive = true;
                    tempBlue.position = Position;
                    // Give it a speed downward
                    tempBlue.speed = new Vector2 (0, 1.3f);
                    break;
                }
            }
        }
        /// <summary>
        /// Red drops fall a little slower, at 1.15.
        /// </summary>
        private void SpawnRed(Vector2 Position)
        {
            for (int i = 0; i < 4 && freeRed.Count > 0; i++)
            {
                Bullet tempRed = freeRed.Dequeue();
                if (!tempRed.alive)
                {
                    tempRed.alive = true;
                    tempRed.position = Position;
                    // Give it a speed downward
                    tempRed.speed = new Vector2(0, 1.15f);
                    break;
                }
            }
        }
        /// <summary>
        /// Green drops fall at 1.
        /// </summary>
        private void SpawnGreen(Vector2 Position)
        {
            for (int i = 0; i < 4 && freeGreen.Count > 0; i++)
            {
                Bullet tempGreen = freeGreen.Dequeue();
                if (!tempGreen.alive)
                {
                    tempGreen.alive = true;
                    tempGreen.position = Position;
                    // Give it a speed downward
                    tempGreen.speed = new Vector2(0, 1f);
                    break;
                }
            }
        }
        /// <summary>
        /// Yellow drops also fall at 1.
        /// </summary>
        private void SpawnYellow(Vector2 Position)
        {
            for (int i = 0; i < 4 && freeYellow.Count > 0; i++)
            {
                Bullet tempYellow = freeYellow.Dequeue();
                if (!tempYellow.alive)
                {
                    tempYellow.alive = true;
                    tempYellow.position = Position;
                    // Give it a speed downward
                    tempYellow.speed = new Vector2(0, 1f);
                    break;
                }
            }
        }

        // Call to the core powerups that only enemy ships can drop
        private void SpawnPowerUp(Vector2 Position)
        {
            // Pick a powerup at random, then roll its own drop chance
            switch (GameData.Random.Next(0, 4))
            {
                // Spawn Blue Power
                case 0:
                    // Chances per kill: blue 1/4 × 6/10 = 15%, red 1/4 × 6/35 ≈ 4.3%, green 1/4 ×
                    // 6/50 = 3%, yellow 1/4 × 6/25 = 6%. Random.Next(n) <= 5 passes for 6 of its n
                    // values.
                    if (GameData.Random.Next(10) <= 5)
                    {
                        SpawnBlue(Position);
                    }
                    break;
                // Spawn Red Power
                case 1:
                    if (GameData.Random.Next(35) <= 5)
                    {
                        SpawnRed(Position);
                    }
                    break;
                // Spawn Green Power
                case 2:
                    if (GameData.Random.Next(50) <= 5)
                    {
                        SpawnGreen(Position);
                    }
                    break;
                // Spawn Yellow Power
                case 3:
                    if (GameData.Random.Next(25) <= 5)
                    {
                        SpawnYellow(Position);
                    }
                    break;
                default:
                    break;
            }
        }

        // Call to all of the core elements that can randomly spawn at any time
        // while no boss is in play
        private void SpawnRandomElement()
        {
            // Next(75) <= 5 passes 6 times in 75, so 8% of frames try a drop, and each element
            // gets a third of those tries. After the element's own roll, at 60 frames per second
            // that is about 0.96 Fe, 0.38 Be and 0.19 Ti tries per second of boss-free play, each
            // still limited by its pool of four.
            if (!bossInPlay && GameData.Random.Next(75) <= 5)
            {
                // Is called every time, because wanted to keep the element spawn rate unpredictable
                switch (GameData.Random.Next(0, 3))
                {
                    case 0:
                        if (GameData.Random.Next(10) <= 5)
                        {
                            SpawnFe();
                        }
                        break;
                    case 1:
                        if (GameData.Random.Next(25) <= 5)
                        {
                            SpawnBe();
                        }
                        break;
                    case 2:
                        if (GameData.Random.Next(50) <= 5)
                        {
                            SpawnTi();
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// X is picked from 150 to 1129 and Y is -15, just above the top edge, so the element
        /// slides in from above.
        /// </summary>
        private void SpawnFe()
        {
            for (int i = 0; i < 4 && freeFe.Count > 0; i++)
            {
                Bullet tempFe = freeFe.Dequeue();
                if (!tempFe.alive)
                {
                    tempFe.alive = true;
                    // Make "Fe" spawn randomly across the screen horizontally, slowly spawn it downward
                    tempFe.position = new Vector2(GameData.Random.Next(150, 1130), -15);
                    // Fe falls at 1.3, the fastest of the three elements.
                    tempFe.speed = new Vector2(0, 1.3f);
                    break;
                }
            }
        }
        /// <summary>
        /// Be enters the same way as Fe, falling at 1.15.
        /// </summary>
        private void SpawnBe()
        {
            for (int i = 0; i < 4 && freeBe.Count > 0; i++)
            {
                Bullet tempBe = freeBe.Dequeue();
                if (!tempBe.alive)
                {
                    tempBe.alive = true;
                    // Make "Be" spawn randomly across the screen horizontally, slowly spawn it downward
                    tempBe.position = new Vector2(GameData.Random.Next(150, 1130), -15);
                    tempBe.speed = new Vector2(0, 1.15f);
                    break;
                }
            }
        }
        /// <summary>
        /// Ti enters the same way, falling at 1.0, the slowest.
        /// </summary>
        private void SpawnTi()
        {
            for (int i = 0; i < 4 && freeTi.Count > 0; i++)
            {
                Bullet tempTi = freeTi.Dequeue();
                if (!tempTi.alive)
                {
                    tempTi.alive = true;
                    // Make "Ti" spawn randomly across the screen horizontally, slowly spawn it downward
                    tempTi.position = new Vector2(GameData.Random.Next(150, 1130), -15);
                    tempTi.speed = new Vector2(0, 1.0f);
                    break;
                }
            }
        }
        #endregion

        #region Spawn Pluses
        // Spawn the specific Number Plus corresponding to the points gained
        private void SpawnPlusBlue1(Vector2 Position)
        {
            // Plus sprites start at the player's position and rise with speed (0, -1.3);
            // UpdateItems removes them by timer.
            for (int i = 0; i < 4 && freePlus1Blue.Count > 0; i++)
            {
                Bullet tempPlus = freePlus1Blue.Dequeue();
                if (!tempPlus.alive)
                {
                    tempPlus.alive = true;
                    // Give it a speed upward
                    tempPlus.position = Position;
                    tempPlus.speed = new Vector2(0, -1.3f);
                    break;
                }
            }
        }
        /// <summary>
        /// Same as the +1 blue, from its own pool.
        /// </summary>
        private void SpawnPlusBlue2(Vector2 Position)
        {
            for (int i = 0; i < 4 && freePlus2Blue.Count > 0; i++)
            {
                Bullet tempPlus = freePlus2Blue.Dequeue();
                if (!tempPlus.alive)
                {
                    tempPlus.alive = true;
                    // Give it a speed upward
                    tempPlus.position = Position;
                    tempPlus.speed = new Vector2(0, -1.3f);
                    break;
                }
            }
        }
        /// <summary>
        /// Same as the +1 blue, from the +3 pool.
        /// </summary>
        private void SpawnPlusBlue3(Vector2 Position)
        {
            for (int i = 0; i < 4 && freePlus3Blue.Count > 0; i++)
            {
                Bullet tempPlus = freePlus3Blue.Dequeue();
                if (!tempPlus.alive)
                {
                    tempPlus.alive = true;
                    // Give it a speed upward
                    tempPlus.position = Position;
                    tempPlus.speed = new Vector2(0, -1.3f);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Shown for an Fe pickup.
        /// </summary>
        private void SpawnPlusRed1(Vector2 Position)
        {
            for (int i = 0; i < 4 && freePlus1Red.Count > 0; i++)
            {
                Bullet tempPlus = freePlus1Red.Dequeue();
                if (!tempPlus.alive)
                {
                    tempPlus.alive = true;
                    // Give it a speed upward
                    tempPlus.position = Position;
                    tempPlus.speed = new Vector2(0, -1.3f);
                    break;
                }
            }
        }
        /// <summary>
        /// Shown for a Ti pickup.
        /// </summary>
        private void SpawnPlusRed2(Vector2 Position)
        {
            for (int i = 0; i < 4 && freePlus2Red.Count > 0; i++)
            {
                Bullet tempPlus = freePlus2Red.Dequeue();
                if (!tempPlus.alive)
                {
                    tempPlus.alive = true;
                    // Give it a speed upward
                    tempPlus.position = Position;
                    tempPlus.speed = new Vector2(0, -1.3f);
                    break;
                }
            }
        }
        /// <summary>
        /// Shown for a Be pickup.
        /// </summary>
        private void SpawnPlusRed3(Vector2 Position)
        {
            for (int i = 0; i < 4 && freePlus3Red.Count > 0; i++)
            {
                Bullet tempPlus = freePlus3Red.Dequeue();
                if (!tempPlus.alive)
                {
                    tempPlus.alive = true;
                    // Give it a speed upward
                    tempPlus.position = Position;
                    tempPlus.speed = new Vector2(0, -1.3f);
                    break;
                }
            }
        }
        #endregion
        /// <summary>
        /// Returns the static field filled when Start was pressed, so other code can tell which
        /// controller paused the game.
        /// </summary>
        public static PlayerIndex PauseScreenController
        {
            get { return pauseScreenController; }
        }

        #region Particle Hide & Show
        /// <summary>
        /// Called on every paused frame and at the end of ResetAllData. It clears both Visible and
        /// Enabled on each of the ten particle systems listed.
        /// </summary>
        private void ParticlesNotVisible()
        {
            particleSys.BlueAtoms.Visible = false;
            particleSys.BlueAtoms.Enabled = false;
            particleSys.BossFireTrail.Visible = false;
            particleSys.BossFireTrail.Enabled = false;
            particleSys.ExplosionBlue.Visible = false;
            particleSys.ExplosionBlue.Enabled = false;
            particleSys.GreenAtoms.Visible = false;
            particleSys.GreenAtoms.Enabled = false;
            particleSys.LgExplosion.Visible = false;
            particleSys.LgExplosion.Enabled = false;
            particleSys.NormalLaserTrail.Visible = false;
            particleSys.NormalLaserTrail.Enabled = false;
            particleSys.PlayerExhaust.Visible = false;
            particleSys.PlayerExhaust.Enabled = false;
            particleSys.RedAtoms.Visible = false;
            particleSys.RedAtoms.Enabled = false;
            particleSys.SmExplosion.Visible = false;
            particleSys.SmExplosion.Enabled = false;
            particleSys.YellowAtoms.Visible = false;
            particleSys.YellowAtoms.Enabled = false;

        }
        /// <summary>
        /// Called on every unpaused frame in Update, setting the same ten pairs back to true.
        /// </summary>
        private void ParticlesVisible()
        {
            particleSys.BlueAtoms.Visible = true;
            particleSys.BlueAtoms.Enabled = true;
            particleSys.BossFireTrail.Visible = true;
            particleSys.BossFireTrail.Enabled = true;
            particleSys.ExplosionBlue.Visible = true;
            particleSys.ExplosionBlue.Enabled = true;
            particleSys.GreenAtoms.Visible = true;
            particleSys.GreenAtoms.Enabled = true;
            particleSys.LgExplosion.Visible = true;
            particleSys.LgExplosion.Enabled = true;
            particleSys.NormalLaserTrail.Visible = true;
            particleSys.NormalLaserTrail.Enabled = true;
            particleSys.PlayerExhaust.Visible = true;
            particleSys.PlayerExhaust.Enabled = true;
            particleSys.RedAtoms.Visible = true;
            particleSys.RedAtoms.Enabled = true;
            particleSys.SmExplosion.Visible = true;
            particleSys.SmExplosion.Enabled = true;
            particleSys.YellowAtoms.Visible = true;
            particleSys.YellowAtoms.Enabled = true;
        }
        #endregion
        #region Particle Functions
        // Random Explosion that's meant for personal enjoyment
        private void RandomExplosion(Vector2 pos)
        {
            // Picks one of the switch's colour mixes at random for extra particles on each kill;
            // some cases fire two systems at the same point.
            switch (GameData.Random.Next(0, 9))
            {
                case 0:
                    particleSys.ExplosionBlue.AddParticles(pos);
                    break;
                case 1:
                    particleSys.ExplosionRed.AddParticles(pos);
                    break;
                case 2:
                    particleSys.ExplosionGreen.AddParticles(pos);
                    break;
                case 3:
                    particleSys.ExplosionYellow.AddParticles(pos);
                    break;
                case 4:
                    particleSys.ExplosionPurple.AddParticles(pos);
                    break;
                case 5:
                    particleSys.ExplosionBlue.AddParticles(pos);
                    particleSys.ExplosionRed.AddParticles(pos);
                    break;
                case 6:
                    particleSys.ExplosionRed.AddParticles(pos);
                    particleSys.ExplosionPurple.AddParticles(pos);
                    break;
                case 7:
                    particleSys.ExplosionGreen.AddParticles(pos);
                    particleSys.ExplosionPurple.AddParticles(pos);
                    break;
                case 8:
                    particleSys.ExplosionYellow.AddParticles(pos);
                    particleSys.ExplosionRed.AddParticles(pos);
                    break;
                case 9:
                    particleSys.ExplosionPurple.AddParticles(pos);
                    particleSys.ExplosionYellow.AddParticles(pos);
                    break;
            }
        }
        #endregion

        #region Debug Setup
        // Reset Game Stuff
        public void ResetAllData(Game Game)
        {
            #region Player Setup Again
            // Player startPos
            p1StartPos = new Vector2(241.5f, 519f);
            // Rebuilds the players and every ship, bullet, power-up and element pool with new
            // objects, so nothing alive carries into the next game. The plus-sprite pools,
            // totalKills, bossInPlay, the spawn timers and masterDelay are not set here and keep
            // their values.
            p2StartPos = new Vector2(492.5f, 522.5f);
            p3StartPos = new Vector2(741.5f, 522.5f);
            p4StartPos = new Vector2(995.5f, 524f);

            // Load in player controlled ships
            player1 = new Player(Game, "Player/player1", p1StartPos, inputState);
            player2 = new Player(Game, "Player/player2", p2StartPos, inputState);
            player3 = new Player(Game, "Player/player3", p3StartPos, inputState);
            player4 = new Player(Game, "Player/player4", p4StartPos, inputState);
            #endregion

            #region Enemy Setup Again
            // Enemy 1 setup
            E1Array = new EnemyShip[MaxE1];
            // The enemy pools are rebuilt with the same sizes, sprites and health values as in
            // LoadContent.
            freeE1 = new Queue<EnemyShip>(MaxE1);

            for (int i = 0; i < E1Array.Length; i++)
            {
                E1Array[i] = new EnemyShip(Game, "EnemySprites/enemy1");
                E1Array[i].MaxHealth = 15;
                freeE1.Enqueue(E1Array[i]);
            }

            E1Bullets = new Bullet[E1FireRate];
            freeE1Bullets = new Queue<Bullet>(E1FireRate);

            for (int i = 0; i < E1Bullets.Length; i++)
            {
                E1Bullets[i] = new Bullet(Game, "EnemySprites/greenBullet");
                freeE1Bullets.Enqueue(E1Bullets[i]);
            }

            // Enemy 2 setup
            E2Array = new EnemyShip[MaxE2];
            // Type 2 rebuilt with 20 health.
            freeE2 = new Queue<EnemyShip>(MaxE2);

            for (int i = 0; i < E2Array.Length; i++)
            {
                E2Array[i] = new EnemyShip(Game, "EnemySprites/enemy2");
                E2Array[i].MaxHealth = 20;
                freeE2.Enqueue(E2Array[i]);
            }

            E2Bullets = new Bullet[E2FireRate];
            freeE2Bullets = new Queue<Bullet>(E2FireRate);

            for (int i = 0; i < E2Bullets.Length; i++)
            {
                E2Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE2Bullets.Enqueue(E2Bullets[i]);
            }

            // Enemy 3 setup
            E3Array = new EnemyShip[MaxE3];
            // Type 3 rebuilt with 25 health and grey bullets.
            freeE3 = new Queue<EnemyShip>(MaxE3);

            for (int i = 0; i < E3Array.Length; i++)
            {
                E3Array[i] = new EnemyShip(Game, "EnemySprites/enemy3");
                E3Array[i].MaxHealth = 25;
                freeE3.Enqueue(E3Array[i]);
            }

            E3Bullets = new Bullet[E3FireRate];
            freeE3Bullets = new Queue<Bullet>(E3FireRate);

            for (int i = 0; i < E3Bullets.Length; i++)
            {
                E3Bullets[i] = new Bullet(Game, "EnemySprites/greyBullet");
                freeE3Bullets.Enqueue(E3Bullets[i]);
            }

            // Enemy 4 setup
            E4Array = new EnemyShip[MaxE4];
            // Type 4 rebuilt with 30 health.
            freeE4 = new Queue<EnemyShip>(MaxE4);

            for (int i = 0; i < E4Array.Length; i++)
            {
                E4Array[i] = new EnemyShip(Game, "EnemySprites/enemy4");
                E4Array[i].MaxHealth = 30;
                freeE4.Enqueue(E4Array[i]);
            }

            E4Bullets = new Bullet[E4FireRate];
            freeE4Bullets = new Queue<Bullet>(E4FireRate);

            for (int i = 0; i < E4Bullets.Length; i++)
            {
                E4Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE4Bullets.Enqueue(E4Bullets[i]);
            }

            // Enemy 5 Setup
            E5Array = new EnemyShip[MaxE5];
            // Type 5 rebuilt with 35 health.
            freeE5 = new Queue<EnemyShip>(MaxE5);

            for (int i = 0; i < E5Array.Length; i++)
            {
                E5Array[i] = new EnemyShip(Game, "EnemySprites/enemy5");
                E5Array[i].MaxHealth = 35;
                freeE5.Enqueue(E5Array[i]);
            }

            E5Bullets = new Bullet[E5FireRate];
            freeE5Bullets = new Queue<Bullet>(E5FireRate);

            for (int i = 0; i < E5Bullets.Length; i++)
            {
                E5Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE5Bullets.Enqueue(E5Bullets[i]);
            }

            // Enemy 6 Setup
            E6Array = new EnemyShip[MaxE6];
            // Type 6 rebuilt with 40 health.
            freeE6 = new Queue<EnemyShip>(MaxE6);

            for (int i = 0; i < E6Array.Length; i++)
            {
                E6Array[i] = new EnemyShip(Game, "EnemySprites/enemy6");
                E6Array[i].MaxHealth = 40;
                freeE6.Enqueue(E6Array[i]);
            }

            E6Bullets = new Bullet[E6FireRate];
            freeE6Bullets = new Queue<Bullet>(E6FireRate);

            for (int i = 0; i < E6Bullets.Length; i++)
            {
                E6Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE6Bullets.Enqueue(E6Bullets[i]);
            }

            // Enemy 7 Setup
            E7Array = new EnemyShip[MaxE7];
            // Type 7 rebuilt with 45 health and four bullets.
            freeE7 = new Queue<EnemyShip>(MaxE7);

            for (int i = 0; i < E7Array.Length; i++)
            {
                E7Array[i] = new EnemyShip(Game, "EnemySprites/enemy7");
                E7Array[i].MaxHealth = 45;
                freeE7.Enqueue(E7Array[i]);
            }

            E7Bullets = new Bullet[E7FireRate];
            freeE7Bullets = new Queue<Bullet>(E7FireRate);

            for (int i = 0; i < E7Bullets.Length; i++)
            {
                E7Bullets[i] = new Bullet(Game, "EnemySprites/redBullet");
                freeE7Bullets.Enqueue(E7Bullets[i]);
            }

            // 5 Level Bosses
            bossArray = new Boss[MaxBoss];
            // The boss queue is rebuilt in array order, so the next game starts again with the
            // first boss.
            freeBoss = new Queue<Boss>(MaxBoss);

            for (int i = 0; i < bossArray.Length; i++)
            {
                bossArray[i] = new Boss(Game, "EnemySprites/boss" + (i + 1), i);
                freeBoss.Enqueue(bossArray[i]);
            }
            
            #endregion

            #region Item Setup

            // Blue "BLUE" PowerUp
            BlueArray = new Bullet[4];
            // Power-up and element pools are rebuilt, four of each.
            freeBlue = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                BlueArray[i] = new Bullet(Game, "Sprites/bluePowerUp");
                freeBlue.Enqueue(BlueArray[i]);
            }

            // Red "RED" PowerUp
            RedArray = new Bullet[4];
            freeRed = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                RedArray[i] = new Bullet(Game, "Sprites/redPowerUp");
                freeRed.Enqueue(RedArray[i]);
            }

            // Green "BOMB" PowerUp
            GreenArray = new Bullet[4];
            freeGreen = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                GreenArray[i] = new Bullet(Game, "Sprites/greenPowerUp");
                freeGreen.Enqueue(GreenArray[i]);
            }

            // Yellow "2X -scr"
            YellowArray = new Bullet[4];
            freeYellow = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                YellowArray[i] = new Bullet(Game, "Sprites/yellowPowerUp");
                freeYellow.Enqueue(YellowArray[i]);
            }
            
            // FOR "FE"
            FeArray = new Bullet[4];
            freeFe = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                FeArray[i] = new Bullet(Game, "Sprites/fe");
                freeFe.Enqueue(FeArray[i]);
            }
            
            // FOR "BE"
            BeArray = new Bullet[4];
            freeBe = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                BeArray[i] = new Bullet(Game, "Sprites/be");
                freeBe.Enqueue(BeArray[i]);
            }
            
            // FOR "TI"
            TiArray = new Bullet[4];
            freeTi = new Queue<Bullet>(4);

            for (int i = 0; i < 4; i++)
            {
                TiArray[i] = new Bullet(Game, "Sprites/ti");
                freeTi.Enqueue(TiArray[i]);
            }

            #endregion

            // Assign the Screen Rectangle to this gameWindow to keep
            // everything and anything inside the Game Screen
            gameWindow = Game1.SCREEN_RECT;

            // Big Explosion Setup
            Bomb = false; BombTime = 1000; BombPosition = Vector2.Zero;

            // The HUD and background reload with the new players in place; the pause screen is not
            // reloaded here.
            hud.LoadContent(Game, this);
            background.LoadContent(Game);

            // Particles stay hidden until the next unpaused Update calls ParticlesVisible.
            ParticlesNotVisible();
        }

        // Delay Timer for a tenth of a second to "concrete" the pause function
        private void WaitForDelay(GameTime gameTime)
        {
            // Counts delayTimer down by this frame's elapsed milliseconds within one call, without
            // returning to the game loop. Starting at 0.5, a 16.67 ms frame ends the loop on its
            // first pass at about -16.17.
            while (delayTimer > 0)
            {
                delayTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
        }

        // Reset the delay timer after it expires for next time
        private void ResetDelay()
        {
            // 0.5 is the same value LoadContent starts with, so each pause and each reset sees the
            // same delay.
            delayTimer = 0.5;
        }

        // We don't want to hit the debug, but it's here if we need it...
        private void DrawDebugInfo(SpriteBatch spriteBatch)
        {
        }
        #endregion
    }
}
