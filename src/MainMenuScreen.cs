using System;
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
    /// Runs one state cycle: FadeIn, then Active (input is read), then FadeOut. When the fade-out
    /// ends, currMenuItem decides the next screen.
    /// </summary>
    public class MainMenuScreen
    {
        #region Variable declaration

        //Our graphics handler
        GraphicsDeviceManager graphics;

        // the save device chosen by the player
        IAsyncSaveDevice saveDevice;

        // high scores
        HighScoreScreen highScoreScreen;

        //Current screen state
        public enum ScreenState { FadeIn, Active, FadeOut };
        /// <summary>
        /// Static, so the value is shared by every instance and other screens can read or reset it.
        /// </summary>
        public static ScreenState currState;

        //Transition alpha
        float alpha;

        //Textures to be rendered
        Texture2D waterfallTexture;
        Effect refractionEffect;

        // logo stuff....

        Texture2D background;
        Texture2D four;
        Texture2D title;

        // fonts
        SpriteFont bigMenuFont;
        SpriteFont smallMenuFont;

        // menu strings
        string pressStart;
        string[] menuItems;

        // logo positions
        Vector2 titlePosition;
        Vector2 pressStartPosition;

        // pulsating color
        Color pulsateColor;
        Color shadowPulsate;

        // the enum for the menu items
        public enum MenuItem { Play, ViewScores, Quit };
        /// <summary>
        /// The up/down handling adds and subtracts 1 on this enum and wraps at Play and Quit. Keep
        /// these values consecutive and in the same order as menuItems and the selector positions.
        /// </summary>
        public static MenuItem currMenuItem;

        // the selector stuff
        Texture2D selector;
        Vector2 selectorPosition;


        // for only one controller's input to be handled..
        InputState inputState = new InputState();
        /// <summary>
        /// Static and filled by the first Start press. After that, menu input is only taken from
        /// this controller, and other screens read it through MenuController.
        /// </summary>
        private static PlayerIndex menuController;


        //Timer for delaying input during menu screen
        double delayTimer;

        #endregion

        /// <summary>
        /// Constructor for the main menu screen
        /// </summary>
        /// <param name="graphics">Our main graphics handler</param>
        public MainMenuScreen(GraphicsDeviceManager graphics, HighScoreScreen highScoreScreen)
        {
            this.graphics = graphics;
            this.highScoreScreen = highScoreScreen;   // this is for loading the saved game
        }

        /// <summary>
        /// Loads all the necessary variables and Textures for the MainMenuScreen to function
        /// </summary>
        /// <param name="Game">What Game are you making this for?</param>
        public void LoadContent(Game Game)
        {
            //make the current screen active
            currState = ScreenState.FadeIn;
            alpha = 1f;

            // load the textures
            background = Game.Content.Load<Texture2D>("Backgrounds/background");
            title = Game.Content.Load<Texture2D>("Logos/ironCoreLogo");
            four = Game.Content.Load<Texture2D>("Logos/4_final");
            selector = Game.Content.Load<Texture2D>("Sprites/menuSelector");

            // load the fonts
            bigMenuFont = Game.Content.Load<SpriteFont>("Fonts/font60");
            smallMenuFont = Game.Content.Load<SpriteFont>("Fonts/font32");

            pressStart = "Press Start";
            // Index i is drawn at y = 382 + 50 * i. The order has to match MenuItem and the
            // selector y values in DrawSelector.
            menuItems = new string[3] {"Play Game", "HighScores", "Quit"};

            // positions for the logos
            titlePosition = new Vector2(356, 167);
            // Centers the text on x = 640, half of the 1280-wide screen. For example, text 400
            // wide starts at x = 440.
            pressStartPosition = new Vector2(640 - bigMenuFont.MeasureString(pressStart).X / 2, 382);

            waterfallTexture = Game.Content.Load<Texture2D>("Effects/waterfall"); //our displacement picture
            refractionEffect = Game.Content.Load<Effect>("Effects/refraction"); //our refraction effect
            // The same value that ResetDelay restores.
            delayTimer = 0.5; //Time (in miliseconds) before player can input a command
            currMenuItem = MenuItem.Play;
            
        }

        /// <summary>
        /// Updates our main menu state
        /// </summary>
        /// <param name="Game">What game are you making this for?</param>
        /// <param name="gameTime">provides a snapshot of the updated game elapsed time</param>
        public void Update(Game Game, GameTime gameTime)
        {
            //if we're at the main menu screen, we'll set off to handle input
            if (currState == ScreenState.Active)
            {
                //take in any user input
                HandleInput(Game, gameTime);

                // for the pulsating "press start" message
                //for making text pulsate
                byte newColor = (byte)GameData.Pulsate(gameTime, 5, 0, 255);
                // Alpha follows the brightness too, so the text fades in and out. The shadow stays
                // black, with its opacity tied to the same pulse.
                pulsateColor = new Color(newColor, newColor, newColor, newColor);
                shadowPulsate = new Color((byte)0, (byte)0, (byte)0, newColor);

                // update the input states
                inputState.Update();

            }
            // if the screenstate is in fade-in mode
            else if (currState == ScreenState.FadeIn)
            {
                // Alpha is the opacity of the black overlay. It drops 0.01 per update (about 100
                // updates from 1 to 0), then it is clamped at 0 and the menu becomes Active.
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
                // Each case waits until the overlay is fully opaque before it changes screen. It
                // then sets FadeIn and leaves alpha at 1, so the next visit fades in from black.
                alpha += 0.01f;
                switch (currMenuItem)
                {
                    case MenuItem.Play:
                        //if the alpha level is essentially all the way up, we'll head for the PlaySetup change
                        if (alpha > 1)
                        {
                            alpha = 1;
                            currState = ScreenState.FadeIn;
                            //switch the game state to Play
                            ScreenManager.currScreen = ScreenManager.Screen.PlayerSetupScreen;
                        }
                        break;
                    case MenuItem.ViewScores:
                        if (alpha > 1)
                        {
                            alpha = 1;
                            currState = ScreenState.FadeIn;

                            // Scores are only reloaded when the device is ready. Otherwise the
                            // table keeps whatever it already holds, such as the defaults set in
                            // LoadContent.
                            if (saveDevice.IsReady)
                            {
                                highScoreScreen.LoadScoresFromFile();
                            }

                            //switch game state to high scores
                            ScreenManager.currScreen = ScreenManager.Screen.HighScores;
                        }
                        break;
                    case MenuItem.Quit:
                        //if the alpha level is essentially all the way up, we'll quit the game
                        if (alpha > 1)
                        {
                            alpha = 1;
                            currState = ScreenState.FadeIn;
                            //flag the game to quit
                            GameData.GameQuit = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// draws the main menu screen
        /// </summary>
        /// <param name="Game">What game are you making this for</param>
        /// <param name="gameTime">provides a snapshot of the updated game elapsed time</param>
        /// <param name="spriteBatch">SpriteBatch to draw the selection on</param>
        public void Draw(Game Game, GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Immediate mode makes the effect pass applied below stay active for the background
            // draw. Slot 1 holds the displacement map, and slot 0 is the sprite's own texture.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend); // for the refractive background

            //apply new values
            refractionEffect.Parameters["DisplacementScroll"].SetValue(GameData.MoveInCircle(gameTime, 1.5f));
            //tell the graphics card to start using it
            refractionEffect.CurrentTechnique.Passes[0].Apply();
            // use the waterfall texture in order to create our refractive effect (after Apply,
            // which binds the effect's own textures)
            Game.GraphicsDevice.Textures[1] = waterfallTexture;

            spriteBatch.Draw(background, Vector2.Zero, Color.White);

            spriteBatch.End();

            // A separate batch, so the logos are drawn without the refraction effect.
            spriteBatch.Begin(); // this is for the logos

            spriteBatch.Draw(title, titlePosition, Color.White);
            spriteBatch.Draw(four, new Vector2(924, 87), Color.White);
            spriteBatch.End();

            spriteBatch.Begin(); // this is for the menu 

            // Until a controller has pressed Start, only the pulsing prompt is shown.
            if (!GameData.IndexSet)
            {
                // draw the pressstart text
                spriteBatch.DrawString(bigMenuFont, pressStart, pressStartPosition + Vector2.One, shadowPulsate);
                // The shadow is drawn first, offset by one pixel, so the bright text sits on top
                // of it.
                spriteBatch.DrawString(bigMenuFont, pressStart, pressStartPosition, pulsateColor);
            }

            // we're in the state of showing the menu
            else
            {
                // draw the actual menu
                DrawSelector(spriteBatch);
                DrawMenuItems(gameTime, spriteBatch);
            }

            //if we're fading in, we'll fade the screen to black
            if (currState == ScreenState.FadeIn)
            {
                // Drawn last in the batch so the overlay covers everything above.
                this.FadeBackBufferToBlack(spriteBatch, alpha);
            }
            //or if we're fading out, we'll fade the screen to black
            else if (currState == ScreenState.FadeOut)
            {
                this.FadeBackBufferToBlack(spriteBatch, alpha);
            }

            spriteBatch.End();
        }


        // draws the menu items
        private void DrawMenuItems(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // go through and draw all the options
            for (int i = 0; i < menuItems.Length; i++)
            {
                // The origin at half the string width centers each item on x = 640. The black
                // copy, offset by one pixel, is drawn first as a shadow.
                spriteBatch.DrawString(smallMenuFont, menuItems[i], new Vector2(640, 382 + 50 * i) + Vector2.One, Color.Black, 0, new Vector2((smallMenuFont.MeasureString(menuItems[i])).X /
                    2f, 0), 1.0f, SpriteEffects.None, 1.0f);
                spriteBatch.DrawString(smallMenuFont, menuItems[i], new Vector2(640, 382 + 50 * i), Color.White, 0, new Vector2((smallMenuFont.MeasureString(menuItems[i])).X / 2, 0),
                    1.0f, SpriteEffects.None, 1.0f);
            }
        }

        // draws the menu selector
        private void DrawSelector(SpriteBatch spriteBatch)
        {
            // apply the selector position
            switch (currMenuItem)
            {
                case MenuItem.Play:
                        // The selector y values sit 11 pixels above each item's y (382, 432, 482)
                        // and step by 50, like DrawMenuItems.
                        selectorPosition = new Vector2(424, 371);
                    break;
                case MenuItem.ViewScores:
                    selectorPosition = new Vector2(424, 421);
                    break;
                case MenuItem.Quit:
                    selectorPosition = new Vector2(424, 471);
                    break;
            }

            spriteBatch.Draw(selector, selectorPosition, Color.White);
        }

        /// <summary>
        /// Handles user input for our menu screen
        /// </summary>
        /// <param name="Game">What Game are you taking this input for?</param>
        /// <param name="gameTime">provides a snapshot of the updated game elapsed time</param>
        private void HandleInput(Game Game, GameTime gameTime)
        {
            // if you are waiting for a valid controller to attach,
            // then all you should be able to do is to press the start button which
            // chooses your controller
            if (!GameData.IndexSet)
            {
                // Passing null accepts Start from any controller. The out parameter records which
                // controller pressed it.
                if (inputState.IsNewButtonPress(Buttons.Start, null, out menuController))
                {

                    // play the transition sound effect
                    ScreenManager.element.Play();

                    //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                    WaitForDelay(gameTime);

                    // we can check to see if the save device has been connected now
                    ScreenManager.DataResetComplete = false;

                    // also, this is the start of a new game...
                    if (Global.SaveDevice == null) // if no save device has been chosen yet
                    {
                        // try prompting again
                        PromptMe(Game);
                    }



                    // The block below runs in the same call, so navigation input is already
                    // checked on the frame Start is pressed.
                    GameData.IndexSet = true; //Register which controller pressed start

                    ResetDelay(); // delay timer reset
                }
            }
            //we've already registered the controller, so let's take the other inputs
            if (GameData.IndexSet)
            {
                //now, we handle checking to see if we need to move up and down the menu links
                if (inputState.IsNewButtonPress(Buttons.LeftThumbstickDown, menuController, out menuController))
                {
                    //if we've already hit the last menu item, allow them to loop around
                    if (currMenuItem == MenuItem.Quit)
                    {

                        // play the selection sound effect
                        ScreenManager.select.Play();
                        //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                        WaitForDelay(gameTime);

                        // Wraps from the last item back to the first.
                        currMenuItem = MenuItem.Play;

                        ResetDelay(); // delay timer reset
                    }
                    else // can't loop, just move down the menu items
                    {
                        // play the selection sound effect
                        ScreenManager.select.Play();
                        //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                        WaitForDelay(gameTime);

                        // Relies on MenuItem values being consecutive. Quit is handled above, so
                        // this never steps past the end.
                        currMenuItem = currMenuItem + 1;
                        ResetDelay(); // delay timer reset
                    }
                }

                //now, we handle checking to see if we need to move up and down the menu links
                if (inputState.IsNewButtonPress(Buttons.LeftThumbstickUp, menuController, out menuController))
                {
                    //if we've already hit the first menu item, allow them to loop around
                    if (currMenuItem == MenuItem.Play)
                    {

                        // play the selection sound effect
                        ScreenManager.select.Play();

                        //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                        WaitForDelay(gameTime);

                        currMenuItem = MenuItem.Quit;

                        ResetDelay(); // delay timer reset
                    }
                    else //can't loop, just move up the menu items 
                    {

                        // play the selection sound effect
                        ScreenManager.select.Play();

                        //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                        WaitForDelay(gameTime);

                        // Play is handled above, so this never steps below the first item.
                        currMenuItem = currMenuItem - 1;
                        ResetDelay(); // delay timer reset
                    }
                }

                // now, if someone has hit a link, this will be what happens
                // when the player is ready, let's change to our preferred menu
                if (inputState.IsNewButtonPress(Buttons.A, menuController, out menuController))
                {
                    // Every choice only starts FadeOut. The actual screen change happens in Update
                    // once alpha passes 1.
                    switch(currMenuItem)
                    {
                        case MenuItem.Play:
                            // begin transition to play setup screen
                            // play the transition sound effect
                            ScreenManager.element.Play();
                            //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                            WaitForDelay(gameTime);

                            ResetDelay(); // delay timer reset
                            currState = ScreenState.FadeOut;
                            break;
                        case MenuItem.ViewScores:
                            //begin transition to high scores
                            // play the transition sound effect
                            ScreenManager.element.Play();
                            //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                            WaitForDelay(gameTime);

                            ResetDelay(); // delay timer reset
                            currState = ScreenState.FadeOut;
                            break;
                        case MenuItem.Quit:
                            // play the transition sound effect
                            ScreenManager.element.Play();
                            //Give the user a few seconds to set down the controller (so we don't get any false inputs)
                            WaitForDelay(gameTime);

                            ResetDelay(); // delay timer reset
                            currState = ScreenState.FadeOut;
                            break;
                    }
                    

                }
            }
        }
        /// <summary>
        /// Simple accessor to return the PlayerIndex of the controller that has been chosen on the menu screen
        /// </summary>
        public static PlayerIndex MenuController
        {
            // Only meaningful after a Start press has set it.
            get { return menuController; }
        }

        // Helper function waits for a short timer after the game has in fact registered
        // a valid controller
        // it also just sounds more natural
        private void WaitForDelay(GameTime gameTime)
        {
            // while you're still waiting, the timer will continuously decrease
            while (delayTimer > 0)
            {
                // Subtracts the frame step repeatedly within a single call. With a 60 Hz step of
                // about 16.7 ms, the 0.5 is used up in one pass.
                delayTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
        }

        // Helper function to reset the waiting timer
        private void ResetDelay()
        {
            //give the user a little less before they can select
            delayTimer = 0.5;
        }

        /// <summary>
        /// Helper function to fade to black
        /// </summary>
        /// <param name="spriteBatch">SpriteBatch to draw the overlay on</param>
        public void FadeBackBufferToBlack(SpriteBatch spriteBatch, float alpha)
        {
            // Covers the whole 1280x720 screen. Color.Black * alpha scales every channel, so alpha
            // 0.5 gives half-transparent black.
            spriteBatch.Draw(ScreenManager.blankTexture, Game1.SCREEN_RECT,
                Color.Black * alpha);
        }

        // prompts for saved game
        void PromptMe(Game Game)
        {
            EasyStorageSettings.SetSupportedLanguages(Language.English);

            // Added to Game.Components so the device is updated each frame and can run its
            // prompts.
            SharedSaveDevice saveDevice = new SharedSaveDevice();
            Game.Components.Add(saveDevice);

            // This field is what Update checks before loading scores.
            this.saveDevice = saveDevice;

            // Make sure the user doesn't close the device selector
            saveDevice.DeviceSelectorCanceled +=
                new EventHandler<SaveDeviceEventArgs>((sender, e) => { e.Response = SaveDeviceEventResponse.Force; });
            // Make sure the user doesn't disconnect the storage device
            saveDevice.DeviceDisconnected +=
                new EventHandler<SaveDeviceEventArgs>((sender, e) => { e.Response = SaveDeviceEventResponse.Force; });

            // Prompt the user to select a device
            saveDevice.PromptForDevice();

            // Handle the device that was selected by the user
            saveDevice.DeviceSelected += (s, e) =>
            {
                // Once this is set, later Start presses skip the prompt, and the scores load from
                // the chosen device.
                Global.SaveDevice = (SaveDevice)s;

                // if this happens, we can load the scores....
                highScoreScreen.LoadScoresFromFile();
            };
        }

    }
}
