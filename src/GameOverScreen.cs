/*
 * Shows the end-of-match scoreboard for up to four players, then saves high scores and hands
 * control to another screen. LoadContent must run before Update or Draw. It loads the textures and
 * fonts, fills the name, score and kill string arrays with defaults and takes the four Player
 * objects from the in-game screen. Update steps the static currState through FadeIn, Active and
 * FadeOut using the alpha field, and Draw reads that same alpha to lay black over the frame. The
 * PlayerSetupScreen in-game flags decide which of the four columns are refreshed, drawn and saved.
 * In trial mode a purchase background replaces the scoreboard.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace IronCore4Player
{
    public class GameOverScreen
    {
        GraphicsDeviceManager graphics;
        HighScoreScreen highScoreScreen;
        /// <summary>
        /// Static, so the state is shared by every instance; LoadContent and the end of a fade-out
        /// both set it back to FadeIn.
        /// </summary>
        public static ScreenState currState;

        /// <summary>
        /// Opacity of the black overlay: 1 is fully black and 0 is clear. LoadContent sets it to 1
        /// before the first fade.
        /// </summary>
        float alpha = 0f;
        /// <summary>
        /// Filled by IsNewButtonPress with the pad that pressed Start.
        /// </summary>
        PlayerIndex controller; // Track the user
        SpriteFont font22;
        SpriteFont font32;
        InputState input = new InputState(); // Setup our input

        Player player1;
        Player player2;
        Player player3;
        Player player4;

        Texture2D background;
        Texture2D purchaseBg;

        /// <summary>
        /// Index i of this and every other per-player array below belongs to player i+1.
        /// </summary>
        BasicObject[] scoreKillBoxes;
        /// <summary>
        /// Each entry holds either the signed-in gamertag for that pad or the "Player N" fallback.
        /// </summary>
        public string[] playerNames;
        string[] scores;
        string[] kills;
        /// <summary>
        /// The X values are column centres, because every string is drawn with its origin at half
        /// its width.
        /// </summary>
        Vector2[] gameTagPositions;
        Vector2[] scorePositions;
        Vector2[] killPositions;



        /// <summary>
        /// Only stores references; nothing can be drawn until LoadContent has run.
        /// </summary>
        public GameOverScreen(GraphicsDeviceManager graphics, HighScoreScreen highScoreScreen)
        {
            this.graphics = graphics;
            this.highScoreScreen = highScoreScreen;
        }

        /// <summary>
        /// Alpha starts at 1 with state FadeIn, so the screen appears from black instead of popping
        /// in.
        /// </summary>
        public void LoadContent(Game Game, InGameScreen inGameScreen)
        {
            currState = ScreenState.FadeIn;
            alpha = 1f;

            background = Game.Content.Load<Texture2D>("Backgrounds/gameOverBg");
            purchaseBg = Game.Content.Load<Texture2D>("Backgrounds/trialOverScreen");

            scoreKillBoxes = new BasicObject[4];

            // All four panels share the same texture and differ only in position, spaced roughly
            // 256 pixels apart.
            for (int i = 0; i < 4; i++)
            {
                scoreKillBoxes[i] = new BasicObject(Game, "Hud/scoreKillBoxes");
            }
            scoreKillBoxes[0].position = new Vector2(137f, 121f);
            scoreKillBoxes[1].position = new Vector2(393f, 121f);
            scoreKillBoxes[2].position = new Vector2(648f, 121f);
            scoreKillBoxes[3].position = new Vector2(905f, 121f);

            font22 = Game.Content.Load<SpriteFont>("Fonts/font22");
            font32 = Game.Content.Load<SpriteFont>("Fonts/font32");

            playerNames = new string[4];
            playerNames[0] = "Player 1";
            playerNames[1] = "Player 2";
            playerNames[2] = "Player 3";
            playerNames[3] = "Player 4";

            scores = new string[4];
            // Non-null defaults let a slot be drawn even before its player's values are copied in.
            for (int i = 0; i < 4; i++)
            {
                scores[i] = "0";
            }

            kills = new string[4];
            for (int i = 0; i < 4; i++)
            {
                kills[i] = "0";
            }

            gameTagPositions = new Vector2[4];
            gameTagPositions[0] = new Vector2(255f, 80f);
            gameTagPositions[1] = new Vector2(514f, 80f);
            gameTagPositions[2] = new Vector2(766f, 80f);
            gameTagPositions[3] = new Vector2(1023f, 80f);

            scorePositions = new Vector2[4];
            scorePositions[0] = new Vector2(255f, 173f);
            scorePositions[1] = new Vector2(514f, 173f);
            scorePositions[2] = new Vector2(766f, 173f);
            scorePositions[3] = new Vector2(1023f, 173f);

            killPositions = new Vector2[4];
            killPositions[0] = new Vector2(255f, 280f);
            killPositions[1] = new Vector2(514f, 280f);
            killPositions[2] = new Vector2(766f, 280f);
            killPositions[3] = new Vector2(1023f, 280f);

            // The refresh steps read score and kills from these, so they reflect whatever the
            // in-game screen holds at that moment.
            player1 = inGameScreen.player1;
            player2 = inGameScreen.player2;
            player3 = inGameScreen.player3;
            player4 = inGameScreen.player4;
        }

        /// <summary>
        /// Input is only polled in the Active state, so Start presses during either fade are
        /// ignored.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (currState == ScreenState.Active)
            {
                input.Update(); // Poll for current input state
                #region Check if Guide.IsTrialMode and Purchase Game if true
                
                // While in trial, purchase input is checked on all four pads every active frame.
                if(Guide.IsTrialMode)
                    PlayerSetupScreen.HandlePurchasing(input, PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four);
                #endregion


                // A new Start press plays a sound and begins the fade-out. Saving and the screen
                // change wait until the fade completes.
                if (input.IsNewButtonPress(Buttons.Start, null, out controller))
                {
                    ScreenManager.element.Play();
                    currState = ScreenState.FadeOut;
                }

                // Trial mode stops here, so names and scores are never refreshed for the purchase
                // screen that Draw shows instead.
                if (Guide.IsTrialMode) return;

                #region Manage Player Names
                ManagePlayerNames();
                #endregion

                #region Assign Players Scores and Kills if they are in Game
                // The same per-slot refresh as UpdateScoresNamesKills; only slots flagged in game
                // are overwritten.
                if (PlayerSetupScreen.player1_InGame)
                {
                    scores[0] = player1.score.ToString();
                    kills[0] = player1.kills.ToString();
                }
                if (PlayerSetupScreen.player2_InGame)
                {
                    scores[1] = player2.score.ToString();
                    kills[1] = player2.kills.ToString();
                }
                if (PlayerSetupScreen.player3_InGame)
                {
                    scores[2] = player3.score.ToString();
                    kills[2] = player3.kills.ToString();
                }
                if (PlayerSetupScreen.player4_InGame)
                {
                    scores[3] = player4.score.ToString();
                    kills[3] = player4.kills.ToString();
                }
                #endregion

            }
            else if (currState == ScreenState.FadeIn)
            {
                // Alpha is 1 on entry, so the screen fades in from black before it clamps at 0
                // and switches to Active.
                alpha -= 0.01f;

                // At 0.01 per update, going from 1 to below 0 takes about 100 updates, roughly 1.7
                // seconds at 60 updates per second.
                if (alpha < 0f)
                {
                    alpha = 0f;
                    currState = ScreenState.Active;
                }
            }
            else if (currState == ScreenState.FadeOut)
            {
                // The mirror of the fade-in: the overlay thickens until the frame is fully black,
                // and only then does the exit happen.
                alpha += 0.01f;

                if (alpha > 1f)
                {
                    alpha = 1f;

                    // Resetting to FadeIn here means the next visit to this screen fades in again,
                    // even if LoadContent is not called.
                    currState = ScreenState.FadeIn;
                    #region Save High Scores
                    // Each in-game player is saved under its own pad index, and this screen is
                    // passed along with it. This runs in trial mode as well.
                    if(PlayerSetupScreen.player1_InGame)
                        highScoreScreen.SaveHighScore(player1, PlayerIndex.One, this);
                    if(PlayerSetupScreen.player2_InGame)
                        highScoreScreen.SaveHighScore(player2, PlayerIndex.Two, this);
                    if(PlayerSetupScreen.player3_InGame)
                        highScoreScreen.SaveHighScore(player3, PlayerIndex.Three, this);
                    if(PlayerSetupScreen.player4_InGame)
                        highScoreScreen.SaveHighScore(player4, PlayerIndex.Four, this);

                    // Both flags are cleared once saving is done and before the screen switch.
                    GameData.IndexSet = false;
                    ScreenManager.DataResetComplete = false;
                    #endregion

                    // Trial players go back to the main menu; full-game players go on to the high
                    // score screen.
                    if (Guide.IsTrialMode)
                        ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                    else
                        ScreenManager.currScreen = ScreenManager.Screen.HighScores;
                }
            }
        }

        /// <summary>
        /// Refreshing here as well keeps the columns current during the fade states, when Update
        /// does not refresh them.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (!Guide.IsTrialMode) UpdateScoresNamesKills();

            spriteBatch.Begin();

            #region Draw Players Scores and Names
            // In trial only the purchase image is drawn, with no player columns.
            if (Guide.IsTrialMode)
            {
                spriteBatch.Draw(purchaseBg, Vector2.Zero, Color.White);
            }
            else
            {
                spriteBatch.Draw(background, Vector2.Zero, Color.White);
             
                // A column appears only for a player flagged in game, so unused slots leave gaps
                // rather than showing zeros.
                if (PlayerSetupScreen.player1_InGame)
                {
                    spriteBatch.Draw(scoreKillBoxes[0].texture, scoreKillBoxes[0].position, Color.White);
                    // With the default Begin the sprites draw in call order, so the layer depth of
                    // 1 has no effect; the text lands on top of the box drawn just before it.
                    spriteBatch.DrawString(font22, playerNames[0], gameTagPositions[0], Color.White, 0f, GetStringOrigin(font22, playerNames[0]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, scores[0], scorePositions[0], Color.White, 0f, GetStringOrigin(font32, scores[0]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, kills[0], killPositions[0], Color.White, 0f, GetStringOrigin(font32, kills[0]), 1f, SpriteEffects.None, 1f);
                }
                if (PlayerSetupScreen.player2_InGame)
                {
                    spriteBatch.Draw(scoreKillBoxes[1].texture, scoreKillBoxes[1].position, Color.White);
                    spriteBatch.DrawString(font22, playerNames[1], gameTagPositions[1], Color.White, 0f, GetStringOrigin(font22, playerNames[1]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, scores[1], scorePositions[1], Color.White, 0f, GetStringOrigin(font32, scores[1]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, kills[1], killPositions[1], Color.White, 0f, GetStringOrigin(font32, kills[1]), 1f, SpriteEffects.None, 1f);
                }
                if (PlayerSetupScreen.player3_InGame)
                {
                    spriteBatch.Draw(scoreKillBoxes[2].texture, scoreKillBoxes[2].position, Color.White);
                    spriteBatch.DrawString(font22, playerNames[2], gameTagPositions[2], Color.White, 0f, GetStringOrigin(font22, playerNames[2]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, scores[2], scorePositions[2], Color.White, 0f, GetStringOrigin(font32, scores[2]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, kills[2], killPositions[2], Color.White, 0f, GetStringOrigin(font32, kills[2]), 1f, SpriteEffects.None, 1f);
                }
                if (PlayerSetupScreen.player4_InGame)
                {
                    spriteBatch.Draw(scoreKillBoxes[3].texture, scoreKillBoxes[3].position, Color.White);
                    spriteBatch.DrawString(font22, playerNames[3], gameTagPositions[3], Color.White, 0f, GetStringOrigin(font22, playerNames[3]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, scores[3], scorePositions[3], Color.White, 0f, GetStringOrigin(font32, scores[3]), 1f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(font32, kills[3], killPositions[3], Color.White, 0f, GetStringOrigin(font32, kills[3]), 1f, SpriteEffects.None, 1f);
                }
              
            }
            #endregion


            //Draw Fade If In FadeIn or FadeOut State
            if (currState == ScreenState.FadeIn) { FadeBackBufferToBlack(spriteBatch, alpha); }
            else if (currState == ScreenState.FadeOut) { FadeBackBufferToBlack(spriteBatch, alpha); }

            // The overlay is drawn last, after the background and text, so it darkens everything
            // drawn before it.
            spriteBatch.End();
        }

        /// <summary>
        /// Centres a string horizontally on its position, with its top at the position's Y. For
        /// example, an 80-pixel-wide score gives origin (40, 0), so drawn at (255, 173) it spans X
        /// 215 to 295.
        /// </summary>
        private Vector2 GetStringOrigin(SpriteFont font, string theString)
        {
            return new Vector2(font.MeasureString(theString).X / 2, 0f);
        }

        /// <summary>
        /// A signed-in gamer on the pad supplies the gamertag; otherwise the slot falls back to
        /// "Player N". Slots not in game keep their previous text. When SignedInGamers is null, all
        /// four names are reset.
        /// </summary>
        private void ManagePlayerNames()
        {
            if (Gamer.SignedInGamers != null)
            {
                if (PlayerSetupScreen.player1_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                    {
                        playerNames[0] = Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
                    }
                    else
                    {
                        playerNames[0] = "Player 1";
                    }
                }
                if (PlayerSetupScreen.player2_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Two] != null)
                    {
                        playerNames[1] = Gamer.SignedInGamers[PlayerIndex.Two].Gamertag;
                    }
                    else
                    {
                        playerNames[1] = "Player 2";
                    }
                }
                if (PlayerSetupScreen.player3_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Three] != null)
                    {
                        playerNames[2] = Gamer.SignedInGamers[PlayerIndex.Three].Gamertag;
                    }
                    else
                    {
                        playerNames[2] = "Player 3";
                    }
                }
                if (PlayerSetupScreen.player4_InGame)
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Four] != null)
                    {
                        playerNames[3] = Gamer.SignedInGamers[PlayerIndex.Four].Gamertag;
                    }
                    else
                    {
                        playerNames[3] = "Player 4";
                    }
                }
            }
            else
            {
                playerNames[0] = "Player 1";
                playerNames[1] = "Player 2";
                playerNames[2] = "Player 3";
                playerNames[3] = "Player 4";
            }
        }

        /// <summary>
        /// Called from Draw outside trial mode; it repeats Update's name and score refresh so every
        /// drawn frame shows current values.
        /// </summary>
        private void UpdateScoresNamesKills()
        {
            ManagePlayerNames();

            if (PlayerSetupScreen.player1_InGame)
            {
                scores[0] = player1.score.ToString();
                kills[0] = player1.kills.ToString();
            }
            if (PlayerSetupScreen.player2_InGame)
            {
                scores[1] = player2.score.ToString();
                kills[1] = player2.kills.ToString();
            }
            if (PlayerSetupScreen.player3_InGame)
            {
                scores[2] = player3.score.ToString();
                kills[2] = player3.kills.ToString();
            }
            if (PlayerSetupScreen.player4_InGame)
            {
                scores[3] = player4.score.ToString();
                kills[3] = player4.kills.ToString();
            }
        }


        /// <summary>
        /// Stretches the blank texture over the whole screen rectangle. Multiplying black by alpha
        /// scales its opacity, so 0.5 gives a half-dark frame and 1 gives solid black.
        /// </summary>
        public void FadeBackBufferToBlack(SpriteBatch spriteBatch, float alpha)
        {
            spriteBatch.Draw(ScreenManager.blankTexture, Game1.SCREEN_RECT, Color.Black * alpha);
        }

        /// <summary>
        /// Cycle order: FadeIn to Active on its own, Active to FadeOut on Start, and FadeOut back
        /// to FadeIn when the screen is left.
        /// </summary>
        public enum ScreenState
        {
            FadeIn,
            Active,
            FadeOut
        }

    }
}
