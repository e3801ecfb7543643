/*
 * Checks single game rules by calling the game's own objects inside a run. It covers where a score
 * lands in the high score table, that an enemy dies only once and goes back to its pool, how the
 * kill streak sets the multiplier, and how particle bursts share a fixed pool. Most scripts set
 * fields and call methods between frames, and some yield no frame at all.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using static IronCore4Player.Tests.Steps;

namespace IronCore4Player.Tests
{
    /// <summary>
    /// The rules that play rests on, run through the game's own screens and objects.
    /// </summary>
    public class RuleTests
    {
        public RuleTests()
        {
            // Each fact gets a fresh instance, so every test here runs in trial mode.
            Guide.IsTrialMode = true;
        }

        [Fact]
        public void NewScoresLandAboveTheFirstLowerEntryAndPushTheLastOut()
        {
            string saves = GameRun.NewFolder();

            GameRun.Play(0, Script, saves);

            // In the trial the table is not saved.
            Assert.False(File.Exists(ScoreFile(saves)));

            IEnumerable<object> Script(GameRun run)
            {
                HighScoreScreen highScores = Screen<HighScoreScreen>(run, "highScoreScreen");
                GameOverScreen gameOver = Screen<GameOverScreen>(run, "gameOverScreen");
                Player player = InGame(run).player1;
                HighScoreScreen.HighScoreData table = Table(run);

                // An equal score goes below the entry it ties with.
                player.score = 4000;
                highScores.SaveHighScore(player, PlayerIndex.One, gameOver);
                Assert.Equal(new[] { 5000, 4000, 4000, 3000, 2000, 1000, 900, 800, 700, 500 }, table.Score);
                Assert.Equal(new[] { "Orion", "Player 1", "Vega" }, table.PlayerName.Skip(1).Take(3));

                player.score = 9999;
                player.kills = 7;
                // 9999 goes to the top and pushes 500 out, which leaves 700 last.
                highScores.SaveHighScore(player, PlayerIndex.One, gameOver);
                Assert.Equal(9999, table.Score[0]);
                Assert.Equal(7, table.Kills[0]);
                Assert.Equal(700, table.Score[9]);

                // A score that beats no entry leaves the table as it is.
                player.score = 700;
                // 700 only ties the last entry, and ties go below, so it would come eleventh.
                highScores.SaveHighScore(player, PlayerIndex.One, gameOver);
                Assert.Equal(new[] { 9999, 5000, 4000, 4000, 3000, 2000, 1000, 900, 800, 700 }, table.Score);
                // Every check is a direct call, so no frame has to run.
                yield break;
            }
        }

        [Fact]
        public void AnEnemyDiesOnceAndABossBlowsUpWhereItDies()
        {
            GameRun.Play(1, Script);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToGame(0);
                InGameScreen inGame = InGame(run);
                Player ship = inGame.player1;
                Queue<EnemyShip> pool = GameRun.Field<Queue<EnemyShip>>(inGame, "freeE1");

                // Two lasers on one enemy in the same frame kill it once.
                EnemyShip shot = Revive(pool.Dequeue(), new Vector2(640, 200));
                // Both lasers sit on the enemy before the next update looks for hits.
                Shoot(ship, shot);
                Shoot(ship, shot);
                yield return 1;
                Assert.Equal(1, ship.kills);
                Assert.Equal(1, GameRun.Field<int>(inGame, "totalKills"));

                // A rammed enemy is destroyed and goes back to its pool.
                EnemyShip rammed = Revive(pool.Dequeue(), ship.position);
                yield return 1;
                Assert.False(rammed.alive);
                Assert.Contains(rammed, pool);

                // A boss shot down sets off the screen bomb where it dies.
                Boss boss = Revive(GameRun.Field<Queue<Boss>>(inGame, "freeBoss").Dequeue(), new Vector2(900, 250));
                Shoot(ship, boss);
                yield return 1;
                Assert.False(boss.alive);
                // Read after the frame, boss.position is the place where it died.
                Assert.Equal(boss.position, GameRun.Field<Vector2>(inGame, "BombPosition"));
            }

            // Spawns a ship from its pool at a place, as EnemySpawn does.
            static T Revive<T>(T enemy, Vector2 position) where T : EnemyShip
            {
                enemy.alive = true;
                enemy.position = position;
                // With Health at 1, a single hit kills.
                enemy.Health = 1;
                return enemy;
            }

            static void Shoot(Player ship, EnemyShip target)
            {
                // A laser from the ship's free pool is made live right on the target, so the next
                // update counts a hit without the laser having to fly there.
                Bullet laser = ship.freeLasers.Dequeue();
                laser.alive = true;
                laser.position = target.position;
            }
        }

        [Fact]
        public void MultiplierStepsWithTheKillStreak()
        {
            var seen = new List<int>();

            GameRun.Play(0, Script);

            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 4, 4, 5 }, seen);

            IEnumerable<object> Script(GameRun run)
            {
                Player player = InGame(run).player1;
                // Each threshold is tried on both sides: 9 and 10, 24 and 25, 34 and 35, 49 and
                // 50.
                foreach (int streak in new[] { 0, 9, 10, 24, 25, 34, 35, 49, 50 })
                {
                    player.streak = streak;
                    // Update is called directly with an empty GameTime, so no frame runs.
                    player.Update(PlayerIndex.One, new GameTime());
                    seen.Add(player.multiplier);
                }
                yield break;
            }
        }

        [Fact]
        public void ParticleBurstsAreCappedByTheirPoolAndFreedWhenTheyDie()
        {
            GameRun.Play(0, Script);

            IEnumerable<object> Script(GameRun run)
            {
                ParticleEngine explosion = GameRun.Field<ParticleSys>(run.Game1, "particleSys").LgExplosion;
                Particle[] particles = GameRun.Field<Particle[]>(explosion, "particles");
                // maxNumParticles bounds a single burst.
                int max = GameRun.Field<int>(explosion, "maxNumParticles");

                explosion.AddParticles(new Vector2(640, 360));
                int one = particles.Count(p => p.Active);
                Assert.InRange(one, GameRun.Field<int>(explosion, "minNumParticles"), max);

                // Large explosions are capped at six at a time.
                for (int i = 0; i < 10; i++)
                    explosion.AddParticles(new Vector2(640, 360));
                // Eleven bursts are asked for in all, yet only six bursts' worth of particles are
                // live.
                Assert.Equal(6 * max, particles.Count(p => p.Active));

                // Waits out the longest lifetime at 60 frames a second plus two spare frames; a
                // lifetime of 1.5 s would give 92 frames.
                yield return (int)(60 * GameRun.Field<float>(explosion, "maxLifetime")) + 2;
                Assert.Equal(0, particles.Count(p => p.Active));
                explosion.AddParticles(new Vector2(640, 360));
                // The freed slots take a new burst.
                Assert.InRange(particles.Count(p => p.Active), 1, max);
            }
        }
    }
}
