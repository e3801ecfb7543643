using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;

namespace IronCore4Player
{
    /// <summary>
    /// Shows the top-ten table, or a purchase image in trial mode. It also inserts new scores and
    /// reads and writes them through Global.SaveDevice.
    /// </summary>
    public class HighScoreScreen
    {
        /// <summary>
        /// Parallel arrays indexed by rank, where 0 is the best score. All three arrays have length
        /// Count.
        /// </summary>
        public struct HighScoreData
        {
            public string[] PlayerName;
            public int[] Score;
            public int[] Kills;
            public int Count;

            public HighScoreData(int count)
            {
                PlayerName = new string[count];
                Score = new int[count];
                Kills = new int[count];
                Count = count;
            }
        }

        #region Variable Declaration

        GraphicsDeviceManager graphics;
        
        //the controller state
        PlayerIndex controller;

        //Current screen state
        public enum ScreenState { FadeIn, Active, FadeOut };
        /// <summary>
        /// Static, so the state is shared and reachable from other screens.
        /// </summary>
        public static ScreenState currState;

        //Transition alpha
        float alpha;

        // the game data
        HighScoreData data;

        //Textures to be rendered
        Texture2D background;

        Texture2D purchaseBg;

        // fonts
        SpriteFont font22;

        // the table positions
        Vector2 spaceCount;
        Vector2 gameTagPos;
        Vector2 scorePos;
        Vector2 killsPos;

        #endregion
        // input handling for this screen
        InputState input = new InputState();


        /// <summary>
        /// Constructor for the high score screen
        /// </summary>
        /// <param name="graphics">Our main graphics handler</param>
        public HighScoreScreen(GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;
        }

        /// <summary>
        /// Loads all the necessary variables and Textures for the HighScoreScreen to function
        /// </summary>
        /// <param name="Game">What Game are you making this for?</param>
        public void LoadContent(Game Game)
        {
            //make the current screen active
            currState = ScreenState.FadeIn;
            alpha = 1f;

            // load the textures
            background = Game.Content.Load<Texture2D>("Backgrounds/highScoreScreen");

            // load the purchasing texture
            purchaseBg = Game.Content.Load<Texture2D>("Backgrounds/purchaseScreen");

            // load the fonts
            font22 = Game.Content.Load<SpriteFont>("Fonts/font22");

            // data
            data = new HighScoreData(10);

            // names & kills & scores

            data.PlayerName[0] = "Nova";
            // Default table with scores in descending order. It is replaced when a saved file is
            // loaded.
            data.Kills[0] = 100;
            data.Score[0] = 5000;

            data.PlayerName[1] = "Orion";
            data.Kills[1] = 90;
            data.Score[1] = 4000;

            data.PlayerName[2] = "Vega";
            data.Kills[2] = 80;
            data.Score[2] = 3000;

            data.PlayerName[3] = "Lyra";
            data.Kills[3] = 70;
            data.Score[3] = 2000;

            data.PlayerName[4] = "Atlas";
            data.Kills[4] = 60;
            data.Score[4] = 1000;

            data.PlayerName[5] = "Rigel";
            data.Kills[5] = 50;
            data.Score[5] = 900;

            data.PlayerName[6] = "Sirius";
            data.Kills[6] = 40;
            data.Score[6] = 800;

            data.PlayerName[7] = "Draco";
            data.Kills[7] = 30;
            data.Score[7] = 700;

            data.PlayerName[8] = "Pyxis";
            data.Kills[8] = 20;
            data.Score[8] = 500;

            data.PlayerName[9] = "Cetus";
            data.Kills[9] = 10;
            data.Score[9] = 100;
        }

        /// <summary>
        /// Updates our high score state
        /// </summary>
        /// <param name="gameTime">provides a snapshot of the updated game elapsed time</param>
        public void Update(GameTime gameTime)
        {
            //if we're at the high score screen, we'll set off to handle input
            if (currState == ScreenState.Active)
            {
                // update the input
                input.Update();

                //Handle input for the demo version
                if (Guide.IsTrialMode) // trial mode!!!
                {

                    //take input
                    // we have to be able to let people buy the game
                    PlayerSetupScreen.HandlePurchasing(input,
                        PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four);

                }
                // handle input for the full version
                if (input.IsNewButtonPress(Buttons.A, null, out controller))
                {
                    // play the transition sound effect
                    ScreenManager.element.Play();

                    // A from any controller leaves the screen. In trial mode this check runs
                    // alongside the purchase handling.
                    currState = ScreenState.FadeOut;
                }

            }
            //if we're in the fade in state, we'll fade to our active screen
            else if (currState == ScreenState.FadeIn)
            {
                // Same fade scheme as the main menu: the overlay alpha drops 0.01 per update until
                // it passes 0.
                alpha -= 0.01f;
                if (alpha < 0)
                {
                    alpha = 0;
                    currState = ScreenState.Active;
                }
            }
            //we're trying to fade away to another menu screen
            else if (currState == ScreenState.FadeOut)
            {
                alpha += 0.01f;
                if (alpha > 1)
                {
                    alpha = 1;
                    currState = ScreenState.FadeIn;
                    // Alpha stays at 1, so the next visit starts fully black before fading in.
                    ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                }
            }
        }

        /// <summary>
        /// Draws our high score screen
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch to draw the menu on</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // for the trial, we'll tell the player that they need to buy the game for high scores
            if (Guide.IsTrialMode)
            {
                // In trial mode the purchase image replaces the whole table.
                spriteBatch.Draw(purchaseBg, Vector2.Zero, Color.White);
            }
            else
            {
                spriteBatch.Draw(background, Vector2.Zero, Color.White);

                // go and write the game tag & scores & kills!
                for (int i = 0; i < 10; i++)
                {
                    // Rows are 34 pixels apart from y = 130, so row 9 lands at y = 436. The fixed
                    // 10 matches HighScoreData(10).
                    spaceCount = new Vector2(0, i * 34);
                    // write game tag
                    gameTagPos = new Vector2(341, 130) + spaceCount;
                    DrawText(spriteBatch, data.PlayerName[i], gameTagPos);

                    // score
                    scorePos = new Vector2(626, 130) + spaceCount;
                    DrawText(spriteBatch, data.Score[i].ToString(), scorePos);

                    // kills
                    killsPos = new Vector2(844, 130) + spaceCount;
                    DrawText(spriteBatch, data.Kills[i].ToString(), killsPos);
                }
            }

            //if we're fading in, we'll fade the screen to black
            if (currState == ScreenState.FadeIn)
            {
                this.FadeBackBufferToBlack(spriteBatch, alpha);
            }
            //or if we're fading out, we'll fade the screen to black
            else if (currState == ScreenState.FadeOut)
            {
                this.FadeBackBufferToBlack(spriteBatch, alpha);
            }
        }

        /// <summary>
        /// Helper function to fade to black
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch to draw the overlay on</param>
        public void FadeBackBufferToBlack(SpriteBatch spriteBatch, float alpha)
        {
            spriteBatch.Draw(ScreenManager.blankTexture, Game1.SCREEN_RECT,
                Color.Black * alpha);
        }

        public void DrawText(SpriteBatch spriteBatch, string thestring, Vector2 pos)
        {
            // Centered horizontally on pos through GetStringOrigin.
            spriteBatch.DrawString(font22, thestring, pos, // this is where it gets drawn
                Color.White, 0, GetStringOrigin(font22, thestring), 1.0f, SpriteEffects.None, 1.0f);
        }

        /// <summary>
        /// Inserts the player's score into the sorted table. A score equal to an entry goes below
        /// it, because the comparison is strict.
        /// </summary>
        public void SaveHighScore(Player player, PlayerIndex playerIndex, GameOverScreen gameOverScreen)// we will reference the save screen to get the name if needed in the cases
                                                                        // that the player is on demo mode or that the player's gamertag could not be found...
        {
            // -1 means the score did not make the table.
            int spot = -1; // sets up our slot
            // if this person got a high score
            for (int i = 0; i < data.Count; i++ )
            {
                // if the player's score beats this one,
                if (player.score > data.Score[i])
                {
                    // index of place marking is set to i and we move on
                    spot = i;
                    // The first entry strictly beaten is the new rank, which keeps the table in
                    // descending order.
                    break;
                }
            }

            // we will shift the ones after up then set the spot, but first...
            // and only if there was a high score
            if (spot > -1)
            {
                // this loop is to shift all scores after spot up 1
                for (int i = data.Count - 1; i > spot; i--)
                {
                    // shifting!!! 
                    data.PlayerName[i] = data.PlayerName[i-1];
                    // Copies from the bottom upward so each entry is moved before it is
                    // overwritten, and the old last entry drops off. With spot 2, entries 9..3
                    // take 8..2.
                    data.Score[i] = data.Score[i-1];
                    data.Kills[i] = data.Kills[i-1];
                }

                // if the player is signed in, use this player's gamertag ([playerIndex])

                if (Gamer.SignedInGamers[playerIndex] != null)
                {
                    // Uses the gamertag when the player is signed in. Otherwise it uses the name
                    // typed on the game-over screen, indexed by player number.
                    data.PlayerName[spot] = Gamer.SignedInGamers[playerIndex].Gamertag;
                }
                else // if no sign in was found
                {
                    // write to the game the inputted name...
                    data.PlayerName[spot] = gameOverScreen.playerNames[(int)playerIndex];
                }
                data.Score[spot] = player.score;
                data.Kills[spot] = player.kills;

                // SAVE DATA (the entire list of scores) to phone/player
                if (!Guide.IsTrialMode)
                {
                    // In trial mode the new entry stays in memory only.
                    SaveScoresToFile();
                }

                // if not, no new scores are saved...
            }
        }

        // Helper function to return the origins of thrown-in text by start and offsets
        private Vector2 GetStringOrigin(SpriteFont font, string theString)
        {
            // Half the string width, so the text is centered on the x of the given position.
            return new Vector2(font.MeasureString(theString).X / 2f, 0);
        }

        // Loads saved data from file...
        public void LoadScoresFromFile()
        {

            // check for an existing save
            if (Global.SaveDevice.FileExists(Global.containerName, Global.fileName_scoreSaves))
            {
                // load the high scores
                Global.SaveDevice.Load(
                    Global.containerName,
                    Global.fileName_scoreSaves,
                    delegate(System.IO.Stream stream)
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            // grab data stored
                            for (int i = 0; i < data.Count; i++)
                            {
                                // Each entry is three lines (name, score, kills), the same order
                                // SaveScoresToFile writes. A line that is not a number makes
                                // int.Parse throw.
                                data.PlayerName[i] = reader.ReadLine();
                                data.Score[i] = int.Parse(reader.ReadLine());
                                data.Kills[i] = int.Parse(reader.ReadLine());
                            }
                        }
                    });
            }
        }

        // Saves the scores to file...
        public void SaveScoresToFile()
        {
            // If the device is not ready, nothing is written.
            if (Global.SaveDevice.IsReady) // just to make sure it is ready first...
            {
                Global.SaveDevice.SaveAsync(
                    Global.containerName,
                    Global.fileName_scoreSaves,
                    delegate(System.IO.Stream stream)
                    {
                        // Writes all Count entries in rank order, three lines per entry.
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            for (int i = 0; i < data.Count; i++)
                            {
                                writer.WriteLine(data.PlayerName[i]);
                                writer.WriteLine(data.Score[i]);
                                writer.WriteLine(data.Kills[i]);
                            }
                        }
                    });
            }
        }



    }
}
