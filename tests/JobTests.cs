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
    /// One test a job of the game, each played through the pads as a player would.
    /// </summary>
    public class JobTests : IDisposable
    {
        public JobTests()
        {
            Guide.IsTrialMode = true;
        }

        public void Dispose()
        {
            Guide.IsTrialMode = true;
        }

        [Fact]
        public void StartShowsBothLogosThenTheMenuWithMusicPlaying()
        {
            int menuFrame = 0;
            bool musicPlaying = false;

            GameRun.Play(0, run => Script(run));

            // Two logos of 3 s each at 60 updates a second.
            Assert.InRange(menuFrame, 355, 370);
            Assert.True(musicPlaying);

            IEnumerable<object> Script(GameRun run)
            {
                Assert.Equal(new Point(1280, 720), new Point(run.GraphicsDevice.PresentationParameters.BackBufferWidth,
                    run.GraphicsDevice.PresentationParameters.BackBufferHeight));
                Assert.Equal(ScreenManager.Screen.Intro, ScreenManager.currScreen);
                yield return OnScreen(ScreenManager.Screen.MainMenu);
                menuFrame = run.Frame;
                musicPlaying = GameRun.Field<Cue>(GameRun.Field<ScreenManager>(run.Game1, "screenManager"), "trackCue").IsPlaying;
            }
        }

        [Fact]
        public void MenuPadMovesTheSelectorWrappingAndAChoosesPlay()
        {
            var seen = new List<MainMenuScreen.MenuItem>();

            GameRun.Play(2, Script);

            Assert.Equal(new[] { MainMenuScreen.MenuItem.Play, MainMenuScreen.MenuItem.ViewScores,
                MainMenuScreen.MenuItem.Play, MainMenuScreen.MenuItem.Quit, MainMenuScreen.MenuItem.Play }, seen);
            Assert.Equal(PlayerIndex.Two, MainMenuScreen.MenuController);

            IEnumerable<object> Script(GameRun run)
            {
                yield return OpenMenu(1);
                Assert.True(GameData.IndexSet);
                seen.Add(MainMenuScreen.currMenuItem);
                // The first pad is not the menu pad: its stick is ignored.
                yield return GameRun.Tap(0, Buttons.LeftThumbstickDown);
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
            Assert.False(run.ExitedByScript);

            IEnumerable<object> Script(GameRun run)
            {
                yield return OpenMenu(0);
                yield return GameRun.Tap(0, Buttons.LeftThumbstickUp);
                yield return GameRun.Tap(0, Buttons.A);
                // The game ends by itself once the fade-out is over.
                yield return Until(() => false);
            }
        }

        [Fact]
        public void LobbyJoinsReadiesLeavesAndCountsDownToTheControls()
        {
            GameRun.Play(3, Script);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToLobby(0);
                bool[] joined = GameRun.Field<bool[]>(typeof(PlayerSetupScreen), "playerJoined");
                bool[] ready = GameRun.Field<bool[]>(typeof(PlayerSetupScreen), "playerReady");

                yield return GameRun.Tap(1, Buttons.A);
                yield return GameRun.Tap(2, Buttons.A);
                Assert.Equal(new[] { false, true, true, false }, joined);
                yield return GameRun.Tap(2, Buttons.LeftShoulder);
                Assert.True(ready[2]);
                // B on a ready slot only un-readies it, on a joined one it leaves.
                yield return GameRun.Tap(2, Buttons.B);
                Assert.False(ready[2]);
                Assert.True(joined[2]);
                yield return GameRun.Tap(2, Buttons.B);
                Assert.False(joined[2]);

                yield return GameRun.Tap(1, Buttons.LeftShoulder);
                int readyFrame = run.Frame;
                Assert.True(PlayerSetupScreen.player2_InGame);
                yield return OnScreen(ScreenManager.Screen.ControlsScreen);
                // Five seconds of countdown, then the fade-out.
                Assert.InRange(run.Frame - readyFrame, 300, 420);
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
                yield return 30;
                Assert.Equal(ScreenManager.Screen.ControlsScreen, ScreenManager.currScreen);
                yield return GameRun.Tap(0, Buttons.A);
                yield return OnScreen(ScreenManager.Screen.InGame);
            }
        }

        [Fact]
        public void PlayMovesAndFiresTheShipAndKillsEnemiesForScore()
        {
            GameRun.Play(1, Script);

            IEnumerable<object> Script(GameRun run)
            {
                yield return ToGame(0);
                InGameScreen inGame = InGame(run);
                Player ship = inGame.player1;
                float startX = ship.position.X;

                GamePadStandIn.LeftStick(0, 1, 0);
                yield return 20;
                GamePadStandIn.LeftStick(0, 0, 0);
                Assert.True(ship.position.X > startX + 50);

                yield return GameRun.Tap(0, Buttons.RightTrigger);
                Bullet shot = ship.laserArray.Single(b => b.alive);
                float shotY = shot.position.Y;
                yield return 5;
                Assert.True(shot.position.Y < shotY - 40);
                Assert.Empty(Enemies(inGame).Where(e => e.alive));

                // Enemies come after three seconds.
                yield return Until(() => Enemies(inGame).Any(e => e.alive && e.position.Y > 0));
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
                // The press that pauses is held a while, as a player holds it.
                GamePadStandIn.Press(0, Buttons.Start);
                yield return 10;
                GamePadStandIn.Release(0, Buttons.Start);
                yield return 90;
                Assert.True(GameData.GamePaused);
                Assert.Equal(PauseScreen.ScreenState.Active, PauseScreen.currState);
                yield return GameRun.Tap(0, Buttons.Start);
                yield return Until(() => !GameData.GamePaused);

                yield return 10;
                yield return GameRun.Tap(0, Buttons.Start);
                Assert.True(GameData.GamePaused);
                yield return Until(() => PauseScreen.currState == PauseScreen.ScreenState.Active);
                yield return 70;
                yield return GameRun.Tap(0, Buttons.B);
                yield return OnScreen(ScreenManager.Screen.MainMenu);
                Assert.False(GameData.IndexSet);
            }
        }
    }
}
