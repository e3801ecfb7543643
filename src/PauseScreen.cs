/*
 * Runs the pause overlay: it fades in from black, shows each active player's name, score and
 * kills, and then waits for the pausing controller to resume with Start or quit with B. A static
 * ScreenState moves FadeIn, then Active, then FadeOut, then back to FadeIn. Update advances that
 * cycle and Draw reads it to decide whether to draw the black overlay. LoadContent must run before
 * Update or Draw, because it builds every array and takes the player references from the
 * InGameScreen it is given. Leaving the pause clears GameData.GamePaused, and quitting sends
 * ScreenManager to the main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

namespace IronCore4Player
{
    public class PauseScreen
    {
        GraphicsDeviceManager graphics;
        InGameScreen inGameScreen;

        /// <summary>
        /// Static, so every instance and any outside code see the same phase, and it keeps its
        /// value from one pause to the next.
        /// </summary>
        public static ScreenState currState;

        /// <summary>
        /// Opacity of the black overlay: 0 leaves the scores visible and 1 covers the screen
        /// completely.
        /// </summary>
        float alpha;

        /// <summary>
        /// Name of the player whose pad opened the pause. It is taken from playerNames in
        /// ManagePlayerNames.
        /// </summary>
        string controllerName;

        SpriteFont font22;
        SpriteFont font32;

        //player stuff
        Player player1, player2, player3, player4;

        //regular shit
        Texture2D background;
        /// <summary>
        /// One box per player slot, with index 0 to 3 matching players 1 to 4.
        /// </summary>
        BasicObject[]scoreKillBoxes;

        //strings n pos
        string[] playerNames;
        /// <summary>
        /// Kept as strings so that Draw can measure and draw them straight away. A slot stays "0"
        /// until its player is in the game.
        /// </summary>
        string[] scores;
        string[] kills;
        /// <summary>
        /// The X values are the column centres, because text is drawn with a half-width origin.
        /// </summary>
        Vector2[] gameTagPositions;
        Vector2[] scorePositions;
        Vector2[] killPositions;

        InputState input = new InputState();
        double delayTimer;
        /// <summary>
        /// Milliseconds of Active updates that must pass before Start or B are accepted.
        /// </summary>
        double controllerDelay;

        //Controller crap
        GamePadState CurrentGamePadState;
        /// <summary>
        /// Compared with the current state so that only a fresh press counts, not a held button.
        /// </summary>
        GamePadState LastGamePadState;

        /// <summary>
        /// Set by B and read when the fade-out ends, to choose between resuming and going to the
        /// main menu.
        /// </summary>
        bool gameQuit;

        public PauseScreen(GraphicsDeviceManager graphics, InGameScreen inGameScreen)
        {
            this.graphics = graphics;
            this.inGameScreen = inGameScreen;
        }

        public void LoadContent(Game Game, InGameScreen inGameScreen)
        {
            // Written here as well as after each fade-out, so a fresh load always begins with a
            // fade-in.
            PauseScreen.currState = ScreenState.FadeIn;
            // The fade-in counts alpha down from here. Starting at 1, the screen fades in from
            // black before it goes Active.
            this.alpha = 1;

            this.background = Game.Content.Load<Texture2D>("Backgrounds/pauseScreenBg");

            this.scoreKillBoxes = new BasicObject[4];
            for (int i = 0; i < 4; i++)
            {
                this.scoreKillBoxes[i] = new BasicObject(Game, "Hud/scoreKillBoxes");
            }

            // These are top-left corners, because the box texture is drawn without an origin. Each
            // sits about 118 pixels left of its column centre.
            this.scoreKillBoxes[0].position = new Vector2(137, 121);
            this.scoreKillBoxes[1].position = new Vector2(393, 121);
            this.scoreKillBoxes[2].position = new Vector2(648, 121);
            this.scoreKillBoxes[3].position = new Vector2(905, 121);

            this.font22 = Game.Content.Load<SpriteFont>("Fonts/font22");
            this.font32 = Game.Content.Load<SpriteFont>("Fonts/font32");

            this.playerNames = new string[4];
            this.playerNames[0] = "Player 1";
            this.playerNames[1] = "Player 2";
            this.playerNames[2] = "Player 3";
            this.playerNames[3] = "Player 4";

            this.scores = new string[4];
            for (int i = 0; i < 4; i++)
            {
                this.scores[i] = "0";
            }
            this.kills = new string[4];
            for (int i = 0; i < 4; i++)
            {
                this.kills[i] = "0";
            }

            this.gameTagPositions = new Vector2[4];
            this.gameTagPositions[0] = new Vector2(255, 80);
            this.gameTagPositions[1] = new Vector2(514, 80);
            this.gameTagPositions[2] = new Vector2(766, 80);
            this.gameTagPositions[3] = new Vector2(1023, 80);

            this.scorePositions = new Vector2[4];
            this.scorePositions[0] = new Vector2(255, 173);
            this.scorePositions[1] = new Vector2(514, 173);
            this.scorePositions[2] = new Vector2(766, 173);
            this.scorePositions[3] = new Vector2(1023, 173);

            this.killPositions = new Vector2[4];
            this.killPositions[0] = new Vector2(255, 280);
            this.killPositions[1] = new Vector2(514, 280);
            this.killPositions[2] = new Vector2(766, 280);
            this.killPositions[3] = new Vector2(1023, 280);

            // Update and Draw read score and kills from these fields.
            this.player1 = inGameScreen.player1;
            this.player2 = inGameScreen.player2;
            this.player3 = inGameScreen.player3;
            this.player4 = inGameScreen.player4;

            this.delayTimer = .5;
            // After this, one second of Active time must pass before input is accepted.
            this.controllerDelay = 1000;

            this.controllerName = null;

            this.gameQuit = false;
        }

        public void Update(GameTime gameTime, Game Game)
        {
            if (currState == ScreenState.Active)
            {
                // Names are refreshed every Active update, so a gamer who signs in or out during
                // the pause shows up straight away.
                input.Update();
                ManagePlayerNames();

                // Only the pad that paused the game is read, so other controllers can neither
                // resume nor quit.
                this.CurrentGamePadState = GamePad.GetState(InGameScreen.PauseScreenController);

                if (PlayerSetupScreen.player1_InGame)
                {
                    this.scores[0] = player1.score.ToString();
                    this.kills[0] = player1.kills.ToString();
                }
                if (PlayerSetupScreen.player2_InGame)
                {
                    this.scores[1] = player2.score.ToString();
                    this.kills[1] = player2.kills.ToString();
                }
                if (PlayerSetupScreen.player3_InGame)
                {
                    this.scores[2] = player3.score.ToString();
                    this.kills[2] = player3.kills.ToString();
                }
                if (PlayerSetupScreen.player4_InGame)
                {
                    this.scores[3] = player4.score.ToString();
                    this.kills[3] = player4.kills.ToString();
                }

                // ElapsedGameTime is in milliseconds, so the delay of 1000 lasts one second of
                // Active updates, longer than the press that opened the pause.
                this.controllerDelay -= gameTime.ElapsedGameTime.TotalMilliseconds;
                // Start resumes play: it plays the sound and begins the fade-out, and gameQuit
                // stays false.
                if (controllerDelay < 0 &&
                    CurrentGamePadState.IsButtonDown(Buttons.Start) &&
                    LastGamePadState.IsButtonUp(Buttons.Start))
                {
                    ScreenManager.element.Play();
                    this.WaitForDelay(gameTime);
                    PauseScreen.currState = ScreenState.FadeOut;
                    this.ResetDelay();
                }
                // B quits to the main menu once the fade-out has finished.
                if (controllerDelay < 0 &&
                    CurrentGamePadState.IsButtonDown(Buttons.B) &&
                    LastGamePadState.IsButtonUp(Buttons.B))
                {
                    ScreenManager.element.Play();
                    this.WaitForDelay(gameTime);
                    PauseScreen.currState = ScreenState.FadeOut;
                    gameQuit = true;
                    this.ResetDelay();
                }

                // Stored only while Active, so a new pause begins by comparing against the last
                // Active frame of the previous one. The controllerDelay check covers that first
                // second.
                LastGamePadState = CurrentGamePadState;
            }
            else if (currState == ScreenState.FadeIn)
            {
                // Alpha falls 0.01 per update, so the fade-in takes about 100 updates, or roughly
                // 1.7 seconds at 60 updates a second.
                this.alpha -= .01f;
                if (alpha < 0)
                {
                    alpha = 0;
                    PauseScreen.currState = ScreenState.Active;
                }
            }
            else if (currState == ScreenState.FadeOut)
            {
                // Both presses that lead here need controllerDelay below zero, so on entry from
                // Active this check already passes.
                if (controllerDelay < 0)
                {
                    this.alpha += .01f;
                    if (alpha > 1)
                    {
                        alpha = 1;
                        // Alpha is left at 1, so the next pause starts fully black without another
                        // LoadContent.
                        PauseScreen.currState = PauseScreen.ScreenState.FadeIn;
                        this.controllerDelay = 1000;
                        if (!gameQuit)
                        {
                            GameData.GamePaused = false;
                        }
                        else
                        {
                            // The quit path clears these shared flags instead of
                            // GameData.GamePaused, and it resets gameQuit for the next pause.
                            ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                            gameQuit = false;
                            GameData.IndexSet = false;
                            ScreenManager.DataResetComplete = false;
                        }
                    }
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Names and stats are refreshed first, so controllerName has been filled in before it
            // is measured below.
            this.UpdateScoresNamesKills();

            spriteBatch.Begin();

            spriteBatch.Draw(background, Vector2.Zero, Color.White);

            // Centred on x 640 using the half-width origin from GetStringOrigin.
            spriteBatch.DrawString(font32, this.controllerName, new Vector2(640, 514), Color.White, 0, this.GetStringOrigin(font32, this.controllerName), 1, SpriteEffects.None, 1);

            // Only slots of players marked in-game are drawn. The others leave the background
            // showing.
            if (PlayerSetupScreen.player1_InGame)
            {
                spriteBatch.Draw(scoreKillBoxes[0].texture, scoreKillBoxes[0].position, Color.White);
                spriteBatch.DrawString(font22, playerNames[0], gameTagPositions[0], Color.White, 0, this.GetStringOrigin(font22, playerNames[0]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, scores[0], scorePositions[0], Color.White, 0, this.GetStringOrigin(font32, scores[0]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, kills[0], killPositions[0], Color.White, 0, this.GetStringOrigin(font32, kills[0]), 1, SpriteEffects.None, 1);
            }

            if (PlayerSetupScreen.player2_InGame)
            {
                spriteBatch.Draw(scoreKillBoxes[1].texture, scoreKillBoxes[1].position, Color.White);
                spriteBatch.DrawString(font22, playerNames[1], gameTagPositions[1], Color.White, 0, this.GetStringOrigin(font22, playerNames[1]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, scores[1], scorePositions[1], Color.White, 0, this.GetStringOrigin(font32, scores[1]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, kills[1], killPositions[1], Color.White, 0, this.GetStringOrigin(font32, kills[1]), 1, SpriteEffects.None, 1);
            }

            if (PlayerSetupScreen.player3_InGame)
            {
                spriteBatch.Draw(scoreKillBoxes[2].texture, scoreKillBoxes[2].position, Color.White);
                spriteBatch.DrawString(font22, playerNames[2], gameTagPositions[2], Color.White, 0, this.GetStringOrigin(font22, playerNames[2]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, scores[2], scorePositions[2], Color.White, 0, this.GetStringOrigin(font32, scores[2]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, kills[2], killPositions[2], Color.White, 0, this.GetStringOrigin(font32, kills[2]), 1, SpriteEffects.None, 1);
            }

            if (PlayerSetupScreen.player4_InGame)
            {
                spriteBatch.Draw(scoreKillBoxes[3].texture, scoreKillBoxes[3].position, Color.White);
                spriteBatch.DrawString(font22, playerNames[3], gameTagPositions[3], Color.White, 0, this.GetStringOrigin(font22, playerNames[3]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, scores[3], scorePositions[3], Color.White, 0, this.GetStringOrigin(font32, scores[3]), 1, SpriteEffects.None, 1);
                spriteBatch.DrawString(font32, kills[3], killPositions[3], Color.White, 0, this.GetStringOrigin(font32, kills[3]), 1, SpriteEffects.None, 1);
            }

            // Drawn after all the text, inside the same batch, so the black layer covers
            // everything during both fades.
            if (PauseScreen.currState == ScreenState.FadeIn)
            {
                FadeBackBufferToBlack(spriteBatch, alpha);
            }
            else if (PauseScreen.currState == ScreenState.FadeOut)
            {
                FadeBackBufferToBlack(spriteBatch, alpha);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Origin at half the measured width and zero height centres the text across its position
        /// and aligns it by its top edge. For example, a string 120 pixels wide drawn at x 640
        /// spans x 580 to 700.
        /// </summary>
        private Vector2 GetStringOrigin(SpriteFont font, string theString)
        {
            return new Vector2(font.MeasureString(theString).X / 2, 0);
        }

        private void ManagePlayerNames()
        {
            // When signed-in gamers are available, only in-game slots are updated. The others keep
            // their earlier names. A slot with no signed-in gamer falls back to its default label.
            if (Gamer.SignedInGamers != null)
            {
                if (PlayerSetupScreen.player1_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                    {
                        this.playerNames[0] = Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
                    }
                    else
                    {
                        this.playerNames[0] = "Player 1";
                    }
                }
                if (PlayerSetupScreen.player2_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Two] != null)
                    {
                        this.playerNames[1] = Gamer.SignedInGamers[PlayerIndex.Two].Gamertag;
                    }
                    else
                    {
                        this.playerNames[1] = "Player 2";
                    }
                }
                if (PlayerSetupScreen.player3_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Three] != null)
                    {
                        this.playerNames[2] = Gamer.SignedInGamers[PlayerIndex.Three].Gamertag;
                    }
                    else
                    {
                        this.playerNames[2] = "Player 3";
                    }
                }
                if (PlayerSetupScreen.player4_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Four] != null)
                    {
                        this.playerNames[3] = Gamer.SignedInGamers[PlayerIndex.Four].Gamertag;
                    }
                    else
                    {
                        this.playerNames[3] = "Player 4";
                    }
                }
            }
            else
            {
                this.playerNames[0] = "Player 1";
                this.playerNames[1] = "Player 2";
                this.playerNames[2] = "Player 3";
                this.playerNames[3] = "Player 4";
            }


            // Picks the name from the slot that matches the pausing controller. Any other index
            // leaves controllerName as it was.
            if (InGameScreen.PauseScreenController == PlayerIndex.One)
            {
                this.controllerName = this.playerNames[0];
            }
            else if (InGameScreen.PauseScreenController == PlayerIndex.Two)
            {
                this.controllerName = this.playerNames[1];
            }
            else if (InGameScreen.PauseScreenController == PlayerIndex.Three)
            {
                this.controllerName = this.playerNames[2];
            }
            else if (InGameScreen.PauseScreenController == PlayerIndex.Four)
            {
                this.controllerName = this.playerNames[3];
            }
        }

        /// <summary>
        /// Repeats the refresh done in Update, so Draw shows current values even outside the Active
        /// phase.
        /// </summary>
        private void UpdateScoresNamesKills()
        {
            ManagePlayerNames();

            if (PlayerSetupScreen.player1_InGame)
            {
                this.scores[0] = player1.score.ToString();
                this.kills[0] = player1.kills.ToString();
            }
            if (PlayerSetupScreen.player2_InGame)
            {
                this.scores[1] = player2.score.ToString();
                this.kills[1] = player2.kills.ToString();
            }
            if (PlayerSetupScreen.player3_InGame)
            {
                this.scores[2] = player3.score.ToString();
                this.kills[2] = player3.kills.ToString();
            }
            if (PlayerSetupScreen.player4_InGame)
            {
                this.scores[3] = player4.score.ToString();
                this.kills[3] = player4.kills.ToString();
            }
        }

        private void WaitForDelay(GameTime gameTime)
        {
            while (this.delayTimer > 0)
            {
                this.delayTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
        }

        private void ResetDelay()
        {
            this.delayTimer = .5;
        }

        /// <summary>
        /// Stretches a plain texture over the whole screen, tinted black and scaled by alpha, so 0
        /// draws nothing visible and 1 draws solid black.
        /// </summary>
        public void FadeBackBufferToBlack(SpriteBatch spriteBatch, float alpha)
        {
            spriteBatch.Draw(ScreenManager.blankTexture, Game1.SCREEN_RECT, Color.Black * alpha);
        }

        /// <summary>
        /// Order of the phases in one pause: fade in, accept input, then fade out.
        /// </summary>
        public enum ScreenState { FadeIn, Active, FadeOut }
    }
}
