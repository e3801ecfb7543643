using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace IronCore4Player.Tests
{
    /// <summary>
    /// What a player does with the pads to get from one screen to the next.
    /// </summary>
    static class Steps
    {
        public static Func<bool> Until(Func<bool> condition)
        {
            return condition;
        }

        public static Func<bool> OnScreen(ScreenManager.Screen screen)
        {
            return () => ScreenManager.currScreen == screen;
        }

        /// <summary>
        /// Waits for the main menu and presses Start on the pad, which becomes the menu pad.
        /// </summary>
        public static IEnumerable<object> OpenMenu(int pad)
        {
            yield return Until(() => ScreenManager.currScreen == ScreenManager.Screen.MainMenu
                && MainMenuScreen.currState == MainMenuScreen.ScreenState.Active);
            yield return GameRun.Tap(pad, Buttons.Start);
        }

        public static IEnumerable<object> ToLobby(int pad)
        {
            yield return OpenMenu(pad);
            yield return GameRun.Tap(pad, Buttons.A);
            yield return Until(() => ScreenManager.currScreen == ScreenManager.Screen.PlayerSetupScreen
                && PlayerSetupScreen.currState == PlayerSetupScreen.ScreenState.Active);
            yield return 5;
        }

        public static IEnumerable<object> ToHighScores(int pad)
        {
            yield return OpenMenu(pad);
            yield return GameRun.Tap(pad, Buttons.LeftThumbstickDown);
            yield return GameRun.Tap(pad, Buttons.A);
            yield return Until(() => ScreenManager.currScreen == ScreenManager.Screen.HighScores
                && HighScoreScreen.currState == HighScoreScreen.ScreenState.Active);
        }

        /// <summary>
        /// Joins and readies the given pads in the lobby and waits out the countdown.
        /// </summary>
        public static IEnumerable<object> JoinAndReady(params int[] pads)
        {
            foreach (int pad in pads)
            {
                yield return GameRun.Tap(pad, Buttons.A);
                yield return GameRun.Tap(pad, Buttons.LeftShoulder);
            }
            yield return Until(() => ScreenManager.currScreen == ScreenManager.Screen.ControlsScreen
                && ControlsScreen.currState == ControlsScreen.ScreenState.Active);
        }

        public static IEnumerable<object> ToGame(params int[] pads)
        {
            yield return ToLobby(pads[0]);
            yield return JoinAndReady(pads);
            yield return GameRun.Tap(pads[0], Buttons.A);
            yield return OnScreen(ScreenManager.Screen.InGame);
        }

        public static InGameScreen InGame(GameRun run)
        {
            return Screen<InGameScreen>(run, "inGameScreen");
        }

        public static T Screen<T>(GameRun run, string name)
        {
            return GameRun.Field<T>(GameRun.Field<ScreenManager>(run.Game1, "screenManager"), name);
        }

        public static HighScoreScreen.HighScoreData Table(GameRun run)
        {
            return GameRun.Field<HighScoreScreen.HighScoreData>(Screen<HighScoreScreen>(run, "highScoreScreen"), "data");
        }

        /// <summary>
        /// The high-score file on the save device, a folder named after the program.
        /// </summary>
        public static string ScoreFile(string saveFolder)
        {
            return System.IO.Path.Combine(saveFolder, System.Reflection.Assembly.GetEntryAssembly().GetName().Name,
                Global.containerName, Global.fileName_scoreSaves);
        }

        public static IEnumerable<EnemyShip> Enemies(InGameScreen inGame)
        {
            return new[] { "E1Array", "E2Array", "E3Array", "E4Array", "E5Array", "E6Array", "E7Array" }
                .SelectMany(name => GameRun.Field<EnemyShip[]>(inGame, name));
        }

        /// <summary>
        /// Flies the ship under the lowest enemy that still has health, firing at it or ramming
        /// it, for as many frames as it takes until done() holds.
        /// </summary>
        public static IEnumerable<object> FightUntil(GameRun run, int pad, Player ship, Func<bool> done, bool fire = true)
        {
            InGameScreen inGame = InGame(run);
            while (!done())
            {
                EnemyShip target = Enemies(inGame).Where(e => e.alive && e.Health > 0 && e.position.Y > 0)
                    .OrderByDescending(e => e.position.Y).FirstOrDefault();
                float dx = target == null ? 0 : target.position.X - ship.position.X;
                GamePadStandIn.LeftStick(pad, Math.Abs(dx) < 8 ? 0 : Math.Sign(dx), 0);
                GamePadStandIn.RightTrigger(pad, fire && run.Frame % 4 < 2 ? 1 : 0);
                yield return 1;
            }
            GamePadStandIn.LeftStick(pad, 0, 0);
            GamePadStandIn.RightTrigger(pad, 0);
        }
    }
}
