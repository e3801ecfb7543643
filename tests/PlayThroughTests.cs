/*
 * Drives the whole game through scripted pad input, with one xUnit fact for each feature. Each
 * test hands GameRun.Play a local iterator. The iterator asserts on live game state between
 * yields, and what it yields (a count, a tap, a wait condition or a capture) decides how far the
 * game runs before the script resumes. Locals captured by the iterator are checked again after
 * Play returns, so the script must have run to its end by then. Much of the state read here is
 * static (ScreenManager, GameData, PlayerSetupScreen, Guide), so the trial flag is set afresh
 * around every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static IronCore4Player.Tests.Steps;

namespace IronCore4Player.Tests
{
    /// <summary>
    /// One test for each thing the game does, each played through the pads as a player would.
    /// </summary>
    public class PlayThroughTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test starts in trial mode unless it
        /// turns trial mode off itself.
        /// </summary>
        public PlayThroughTests()
        {
            Guide.IsTrialMode = true;
        }

        /// <summary>
        /// Some tests switch trial mode off, and putting it back here keeps that static flag from
        /// carrying into whichever test runs next.
        /// </summary>
        public void Dispose()
        {
            Guide.IsTrialMode = true;
        }

        [Fact]
        public void StartShowsBothLogosThenTheMenuWithMusicPlaying()
        {
            // Written inside the script and checked only after Play has returned.
            int menuFrame = 0;
            bool musicPlaying = false;

            GameRun.Play(0, run => Script(run));

            // Two logos of 3 s each at 60 updates a second.
            Assert.InRange(menuFrame, 355, 370);
            Assert.True(musicPlaying);

            IEnumerable<object> Script(GameRun run)
            {
                // The back buffer size is checked before any frame has been yielded.
                Assert.Equal(new Point(1280, 720), new Point(run.GraphicsDevice.PresentationParameters.BackBufferWidth,
                    run.GraphicsDevice.PresentationParameters.BackBufferHeight));
                Assert.Equal(ScreenManager.Screen.Intro, ScreenManager.currScreen);
                yield return OnScreen(ScreenManager.Screen.MainMenu);
                menuFrame = run.Frame;
                // The music cue is a private field of the screen manager, so it is reached by
                // reflection.
                musicPlaying = GameRun.Field<Cue>(GameRun.Field<ScreenManager>(run.Game1, "screenManager"), "trackCue").IsPlaying;
            }
        }

        [Fact]
        public void MenuPadMovesTheSelectorWrappingAndAChoosesPlay()
        {
            var seen = new List<MainMenuScreen.MenuItem>();

            GameRun.Play(2, Script);

            // Traced: the selector starts on Play, one Down moves it to ViewScores, Up returns to
            // Play, Up again wraps to Quit at the bottom, and Down from Quit wraps back to Play.
            Assert.Equal(new[] { MainMenuScreen.MenuItem.Play, MainMenuScreen.MenuItem.ViewScores,
                MainMenuScreen.MenuItem.Play, MainMenuScreen.MenuItem.Quit, MainMenuScreen.MenuItem.Play }, seen);
            // OpenMenu(1) picked the second pad, so it, not pad 0, became the menu controller.
            Assert.Equal(PlayerIndex.Two, MainMenuScreen.MenuController);

            IEnumerable<object> Script(GameRun run)
            {
                yield return OpenMenu(1);
                Assert.True(GameData.IndexSet);
                seen.Add(MainMenuScreen.currMenuItem);
                // The first pad is not the menu pad: its stick is ignored.
                yield return GameRun.Tap(0, Buttons.LeftThumbstickDown);
                // Two Down taps lead to only one recorded step, which shows that pad 0's tap
                // changed nothing.
                yield return GameRun.Tap(1, Buttons.LeftThumbstickDown);
                seen.Add(MainMenuScreen.currMenuItem);
                yield return GameRun.Tap(1, Buttons.LeftThumbstickUp);
                seen.Add(MainMenuScreen.currMenuItem);
                yield return GameRun.Tap(1, Buttons.LeftThumbstickUp);
                seen.Add(MainMenuScreen.currMenuItem);
                yield return GameRun.Tap(1, Buttons.LeftThumbstickDown);
                seen.Add(MainMenuScreen.currMenuItem);
                yield return GameRun.Tap(1, Buttons.A);
                yield return OnScreen(ScreenManager.Screen.PlayerSetupScreen);
            }
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            GameRun run = GameRun.Play(1, Script);

            Assert.True(GameData.GameQuit);
            // ExitedByScript being false means the game stopped on its own rather than the harness
            // ending it.
            Assert.False(run.ExitedByScript);

            IEnumerable<object> Script(GameRun run)
            {
                yield return OpenMenu(0);
                // Up from Play wraps round to Quit.
                yield return GameRun.Tap(0, Buttons.LeftThumbstickUp);
                yield return GameRun.Tap(0, Buttons.A);
                // The game ends by itself once the fade-out is over.
                yield return Until(() => GameData.GameQuit);
                // Reached only if the game keeps updating after GameQuit is set, which the fail
                // below then reports.
                yield return 5;
                Assert.Fail("the game went on after Quit");
            }
        }

        [Fact]
        public void LobbyJoinsReadiesLeavesAndCountsDownToTheControls()
        {
            GameRun.Play(3, Script);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToLobby(0);
                // The arrays are held by reference, so later asserts see the lobby's live state
                // after each tap.
                bool[] joined = GameRun.Field<bool[]>(typeof(PlayerSetupScreen), "playerJoined");
                bool[] ready = GameRun.Field<bool[]>(typeof(PlayerSetupScreen), "playerReady");

                yield return GameRun.Tap(1, Buttons.A);
                yield return GameRun.Tap(2, Buttons.A);
                // Slots follow pad indices: pads 1 and 2 joined, while slots 0 and 3 stay empty.
                Assert.Equal(new[] { false, true, true, false }, joined);
                yield return GameRun.Tap(2, Buttons.LeftShoulder);
                Assert.True(ready[2]);
                // B on a ready slot only un-readies it, on a joined one it leaves.
                yield return GameRun.Tap(2, Buttons.B);
                Assert.False(ready[2]);
                Assert.True(joined[2]);
                yield return GameRun.Tap(2, Buttons.B);
                Assert.False(joined[2]);
                // A ready pad that is unplugged leaves the game and frees its trial place.
                yield return GameRun.Tap(2, Buttons.A);
                yield return GameRun.Tap(2, Buttons.LeftShoulder);
                GamePadStandIn.Detach(2);
                yield return 5;
                // The trial lets only two pads join, so pad 0 gets in here only because pad 2's
                // place was freed; it leaves again at once so that pad 1 alone goes on.
                yield return GameRun.Tap(0, Buttons.A);
                Assert.True(joined[0]);
                yield return GameRun.Tap(0, Buttons.B);

                yield return GameRun.Tap(1, Buttons.LeftShoulder);
                // The countdown starts from the frame on which the last joined player became
                // ready.
                int readyFrame = run.Frame;
                // Pad 1 is player 2.
                Assert.True(PlayerSetupScreen.player2_InGame);
                yield return OnScreen(ScreenManager.Screen.ControlsScreen);
                // Five seconds of countdown, then the fade-out.
                Assert.InRange(run.Frame - readyFrame, 300, 420);
                // Pad 2 was unplugged, so player 3 must not be in the game.
                Assert.False(PlayerSetupScreen.player3_InGame);
            }
        }

        [Fact]
        public void ControlsScreenAFadesIntoTheGame()
        {
            GameRun.Play(1, Script);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToLobby(0);
                yield return JoinAndReady(0);
                // The controls screen does not move on by itself within these 30 frames; it waits
                // for A.
                yield return 30;
                Assert.Equal(ScreenManager.Screen.ControlsScreen, ScreenManager.currScreen);
                yield return GameRun.Tap(0, Buttons.A);
                yield return OnScreen(ScreenManager.Screen.InGame);
            }
        }

        [Fact]
        public void PlayMovesAndFiresTheShipAndKillsEnemiesForScore()
        {
            GameRun.Play(2, Script);

            IEnumerable<object> Script(GameRun run)
            {
                // Pads 0 and 1 both join, so two ships are in play.
                yield return ToGame(0, 1);
                InGameScreen inGame = InGame(run);
                Player ship = inGame.player1;
                float startX = ship.position.X, otherX = inGame.player2.position.X;

                // Each pad flies its own ship.
                GamePadStandIn.LeftStick(0, 1, 0);
                yield return 20;
                GamePadStandIn.LeftStick(0, 0, 0);
                // Twenty frames of full right stick must carry pad 0's ship more than 50 pixels,
                // while player 2's ship stays where it was.
                Assert.True(ship.position.X > startX + 50);
                Assert.Equal(otherX, inGame.player2.position.X);

                // The scrolling nebula tiles: its top edge looks as the middle does.
                yield return run.Capture();
                Assert.Equal(run.PixelAt(640, 4), run.PixelAt(640, 360));

                yield return GameRun.Tap(0, Buttons.RightTrigger);
                // Single also checks that one tap fires exactly one laser.
                Bullet shot = ship.laserArray.Single(b => b.alive);
                float shotY = shot.position.Y;
                yield return 5;
                // Lasers travel up the screen, so Y must fall by more than 40 pixels in 5 frames.
                Assert.True(shot.position.Y < shotY - 40);
                // No enemy is alive yet just after the game starts.
                Assert.DoesNotContain(Enemies(inGame), e => e.alive);

                // Enemies come after three seconds.
                yield return Until(() => Enemies(inGame).Any(e => e.alive && e.position.Y > 0));
                // The type that spawned waits its spawn gap before the next one.
                Assert.Contains(new[] { "E1SpawnTime", "E2SpawnTime", "E3SpawnTime" }, name => GameRun.Field<int>(inGame, name) > 0);
                // FightUntil keeps pad 0 fighting until the ship has its first kill.
                yield return FightUntil(run, 0, ship, () => ship.kills > 0);
                Assert.True(ship.score >= 115);
            }
        }

        [Fact]
        public void StartPausesAndResumesAndBQuitsToTheMenu()
        {
            GameRun.Play(1, Script);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToGame(0);
                // The press that pauses is held on past the pause's fade-in, as a player may hold it.
                GamePadStandIn.Press(0, Buttons.Start);
                yield return Until(() => PauseScreen.currState == PauseScreen.ScreenState.Active);
                yield return 10;
                // Release comes only after the pause screen is Active, so a held button must not
                // toggle the pause a second time.
                GamePadStandIn.Release(0, Buttons.Start);
                yield return 10;
                Assert.True(GameData.GamePaused);
                Assert.Equal(PauseScreen.ScreenState.Active, PauseScreen.currState);
                yield return 50;
                // A fresh tap, 50 frames later, unpauses the game.
                yield return GameRun.Tap(0, Buttons.Start);
                yield return Until(() => !GameData.GamePaused);

                yield return 10;
                yield return GameRun.Tap(0, Buttons.Start);
                // The pause flag is set by the tap itself, before the pause screen has finished
                // fading in.
                Assert.True(GameData.GamePaused);
                yield return Until(() => PauseScreen.currState == PauseScreen.ScreenState.Active);
                yield return 70;
                // B is pressed only once the pause screen is Active, hence the wait and the extra
                // 70 frames.
                yield return GameRun.Tap(0, Buttons.B);
                yield return OnScreen(ScreenManager.Screen.MainMenu);
                // Leaving for the menu clears the chosen menu pad, so a pad has to be picked
                // again.
                Assert.False(GameData.IndexSet);
            }
        }
        [Fact]
        public void GameOverShowsTheScoresAndStartPutsThemInTheSavedTable()
        {
            // Outside the trial the table is written to the save folder, which is new for this
            // test so that no earlier file is read.
            Guide.IsTrialMode = false;
            string saves = GameRun.NewFolder();
            int score = 0, kills = 0;

            GameRun.Play(1, Script, saves);

            // Three lines an entry: name, score, kills.
            string[] lines = File.ReadAllLines(ScoreFile(saves));
            // Ten entries of three lines each.
            Assert.Equal(30, lines.Length);
            int rank = Array.IndexOf(lines, score.ToString()) / 3;
            Assert.Equal(new[] { "Player 1", score.ToString(), kills.ToString() }, lines.Skip(rank * 3).Take(3));

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToGame(0);
                Player ship = InGame(run).player1;
                // Score a kill, then ram the enemies until they have destroyed the ship.
                yield return FightUntil(run, 0, ship, () => ship.kills > 0);
                yield return FightUntil(run, 0, ship, () => ScreenManager.currScreen == ScreenManager.Screen.GameOver, false);
                // Score and kills are taken at game over and compared both with the screen and
                // with the saved file.
                score = ship.score;
                kills = ship.kills;
                yield return 5;
                // The score and kill arrays are private and are read by reflection; slot 0 belongs
                // to player 1.
                GameOverScreen gameOver = Screen<GameOverScreen>(run, "gameOverScreen");
                Assert.Equal("Player 1", gameOver.playerNames[0]);
                Assert.Equal(score.ToString(), GameRun.Field<string[]>(gameOver, "scores")[0]);
                Assert.Equal(kills.ToString(), GameRun.Field<string[]>(gameOver, "kills")[0]);

                // Start is accepted only once the game over screen is Active.
                yield return Until(() => GameOverScreen.currState == GameOverScreen.ScreenState.Active);
                yield return GameRun.Tap(0, Buttons.Start);
                yield return OnScreen(ScreenManager.Screen.HighScores);
                Assert.Contains(score, Table(run).Score);

                // Back at the menu the next game is set up afresh, its boss timer too.
                yield return Until(() => HighScoreScreen.currState == HighScoreScreen.ScreenState.Active);
                yield return GameRun.Tap(0, Buttons.A);
                yield return OnScreen(ScreenManager.Screen.MainMenu);
                yield return 1;
                // One frame after the menu appears, the boss timer must be back at its starting
                // value.
                Assert.Equal(50000, GameRun.Field<int>(InGame(run), "BossSpawnTime"));
            }
        }

        [Fact]
        public void HighScoresShowTheTableAndAReturnsToTheMenu()
        {
            Guide.IsTrialMode = false;

            GameRun.Play(1, Script);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToHighScores(0);
                // Outside the trial, with no save file, the table holds its built-in ten entries
                // in falling order.
                Assert.Equal(new[] { 5000, 4000, 3000, 2000, 1000, 900, 800, 700, 500, 100 }, Table(run).Score);
                yield return run.Capture();
                // The table's own background, not the purchase image.
                Color seen = run.PixelAt(100, 600);
                // Blue above green here stands against the green-heavy purchase image that the
                // trial test samples at the same point.
                Assert.True(seen.B > seen.G);

                yield return GameRun.Tap(0, Buttons.A);
                yield return OnScreen(ScreenManager.Screen.MainMenu);
            }
        }

        [Fact]
        public void SavedScoresAreReadWhenTheDeviceIsChosen()
        {
            Guide.IsTrialMode = false;
            string saves = GameRun.NewFolder();
            // The score file sits in a subfolder, which has to exist before the file can be
            // written.
            Directory.CreateDirectory(Path.GetDirectoryName(ScoreFile(saves)));
            // Entry i is "Saved" plus i, with score 9000 - 10i and kills 90 - i, so the tenth
            // entry (i = 9) holds 8910 and 81.
            File.WriteAllLines(ScoreFile(saves), Enumerable.Range(0, 10)
                .SelectMany(i => new[] { "Saved" + i, (9000 - i * 10).ToString(), (90 - i).ToString() }));

            GameRun.Play(1, Script, saves);

            IEnumerable<object> Script(GameRun run)
            {
                yield return Until(() => ScreenManager.currScreen == ScreenManager.Screen.MainMenu);
                // Before a storage device is chosen the table still shows its built-in entries.
                Assert.Equal("Nova", Table(run).PlayerName[0]);
                yield return OpenMenu(0);
                // Choosing the menu pad leads to a save device, and the table is read one frame
                // after it appears.
                yield return Until(() => Global.SaveDevice != null);
                yield return 1;
                HighScoreScreen.HighScoreData table = Table(run);
                Assert.Equal("Saved0", table.PlayerName[0]);
                Assert.Equal(8910, table.Score[9]);
                Assert.Equal(81, table.Kills[9]);
            }
        }

        [Fact]
        public void TrialCapsJoinsAtTwoAndStartAsksToSignInToBuy()
        {
            var output = new StringWriter();
            // Console output is captured to catch the sign-in request, and the old writer is put
            // back in finally even if Play throws.
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                GameRun.Play(4, Script);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("Guide: sign-in asked for", output.ToString());
            // Asking to sign in does not end the trial.
            Assert.True(Guide.IsTrialMode);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToLobby(0);
                bool[] joined = GameRun.Field<bool[]>(typeof(PlayerSetupScreen), "playerJoined");
                yield return GameRun.Tap(1, Buttons.A);
                yield return GameRun.Tap(2, Buttons.A);
                // Three pads tap A, but only two are let in under the trial.
                yield return GameRun.Tap(3, Buttons.A);
                Assert.Equal(new[] { false, true, true, false }, joined);
                yield return run.Capture();
                // The empty first slot shows the purchase text.
                Color seen = run.PixelAt(250, 200);
                // A pixel inside the empty slot 0 must fall in the purchase text's colour range.
                Assert.True(seen.R > 150 && seen.G > 120 && seen.B < 80);

                // Start on pad 3, which could not join, asks for sign-in.
                yield return GameRun.Tap(3, Buttons.Start);
                Assert.Contains("Guide: sign-in asked for", output.ToString());

                // The high scores are a purchase image in the trial.
                yield return GameRun.Tap(0, Buttons.B);
                yield return ToHighScores(0);
                yield return run.Capture();
                seen = run.PixelAt(100, 600);
                // Green above red and blue, against the blue-leaning background of the table
                // itself.
                Assert.True(seen.G > seen.R && seen.G > seen.B);
            }
        }
    }
}
