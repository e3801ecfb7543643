/*
 * Runs the game's screen flow. It builds every screen, loads their content and sounds, and on each
 * frame updates and draws only the screen named by the static currScreen. Initialize must come
 * before LoadContent, and LoadContent before Update and Draw, because later steps use the screens,
 * sprite batch and audio objects made by earlier ones. Other classes switch screens by assigning
 * currScreen. The sound effects and blank texture are static, so they can be used without a
 * reference to this object.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace IronCore4Player
{
    public class ScreenManager
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// A separate content manager rooted at Content, used for the sound effects; the blank
        /// texture goes through Game.Content instead.
        /// </summary>
        ContentManager Content;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Kept only to hand on to InGameScreen during Initialize.
        /// </summary>
        ParticleSys particleSys;

        // Sound Engine
        AudioEngine audioEngine;
        /// <summary>
        /// XACT objects for the background music; trackCue is replaced whenever it has stopped.
        /// </summary>
        WaveBank waveBank;
        SoundBank soundBank;
        Cue trackCue;

        /// <summary>
        /// Static so any class can play these without a ScreenManager reference; they are null
        /// until LoadContent runs.
        /// </summary>
        public static SoundEffect laserEffect;
        public static SoundEffect explo1;
        public static SoundEffect explo2;
        public static SoundEffect explo3;
        public static SoundEffect explo4;
        public static SoundEffect select;
        public static SoundEffect powerUp;
        public static SoundEffect element;
        public static SoundEffect exploBomb;
        public static SoundEffect enemyLaser;
        public static SoundEffect laserRed;
        public static SoundEffect laserGreen;
        public static SoundEffect laserBlue;

        // Screens
        IntroScreen introScreen;
        MainMenuScreen mainMenuScreen;
        HighScoreScreen highScoreScreen;
        PlayerSetupScreen playerSetupScreen;
        ControlsScreen controlsScreen;
        InGameScreen inGameScreen;
        GameOverScreen gameOverScreen;

        // Enum for current screen

        public enum Screen
        {
            /// <summary>
            /// Credits has no case in Update or Draw, so while it is current no screen is updated,
            /// cleared or drawn, though the music still runs.
            /// </summary>
            Intro,
            MainMenu,
            HighScores,
            PlayerSetupScreen,
            ControlsScreen,
            InGame,
            GameOver,
            Credits
        }

        /// <summary>
        /// Shared switch for the active screen; Update and Draw act on whatever value it holds when
        /// they run.
        /// </summary>
        public static Screen currScreen;

        /// <summary>
        /// When false, the next main-menu Update reloads the play screens, clears the pause and
        /// game-over flags, and then sets it back to true.
        /// </summary>
        public static bool DataResetComplete = false;

        /// <summary>
        /// Null until LoadContent loads it.
        /// </summary>
        public static Texture2D blankTexture;

        public ScreenManager(GraphicsDeviceManager graphics, ParticleSys particleSys)
        {
            this.graphics = graphics;
            this.particleSys = particleSys;
        }

        public void Initialize(Game Game)
        {
            // A separate manager whose root is the Content folder, so asset names below are
            // relative to it.
            Content = new ContentManager(Game.Services, "Content");

            // Set intro splash screen as default screen
            currScreen = Screen.Intro;


            // Initialize screens
            introScreen = new IntroScreen(graphics);
            // Created before the main menu and game-over screens, because both receive it in their
            // constructors.
            highScoreScreen = new HighScoreScreen(graphics);
            mainMenuScreen = new MainMenuScreen(graphics, highScoreScreen);
            playerSetupScreen = new PlayerSetupScreen(graphics);          
            controlsScreen = new ControlsScreen(graphics);            
            // The only screen that receives the particle systems.
            inGameScreen = new InGameScreen(graphics, particleSys);
            gameOverScreen = new GameOverScreen(graphics, highScoreScreen);
        }

        public void LoadContent(Game Game)
        {
            // Initialize Sprite Batch, Sound Engine, Sound Bank, Wave Bank
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);


            // The engine must exist before the wave bank and sound bank built from it. All three
            // files load by path, not through a content manager.
            audioEngine = new AudioEngine("Content\\Audio\\GameAudio.xgs");
            waveBank = new WaveBank(audioEngine, "Content\\Audio\\Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, "Content\\Audio\\Sound Bank.xsb");

            // Initialize Sounds
            laserEffect = Content.Load<SoundEffect>("Audio\\laser");
            select = Content.Load<SoundEffect>("Audio\\select");
            explo1 = Content.Load<SoundEffect>("Audio\\Explo1");
            explo2 = Content.Load<SoundEffect>("Audio\\Explo2");
            explo3 = Content.Load<SoundEffect>("Audio\\Explo3");
            explo4 = Content.Load<SoundEffect>("Audio\\Explo4");
            exploBomb = Content.Load<SoundEffect>("Audio\\ExploBomb");
            element = Content.Load<SoundEffect>("Audio\\element");
            powerUp = Content.Load<SoundEffect>("Audio\\powerUp");
            enemyLaser = Content.Load<SoundEffect>("Audio\\enemyBullet");
            laserBlue = Content.Load<SoundEffect>("Audio\\laserGreen1");
            laserRed = Content.Load<SoundEffect>("Audio\\laserRed");
            laserGreen = Content.Load<SoundEffect>("Audio\\laserGreen");
          
            // Blank texture used as "depth shadow" type effect
            blankTexture = Game.Content.Load<Texture2D>("Effects/blank");


            // Load screen content
            introScreen.LoadContent(Game);
            mainMenuScreen.LoadContent(Game);
            highScoreScreen.LoadContent(Game);
            playerSetupScreen.LoadContent(Game);            
            controlsScreen.LoadContent(Game);
            inGameScreen.LoadContent(Game);
            // Must come after inGameScreen.LoadContent, because the game-over screen receives the
            // in-game screen while loading.
            gameOverScreen.LoadContent(Game, inGameScreen);

            // Marks the screen data as fresh, so the first main-menu visit does not reload it.
            DataResetComplete = true;
        }

        public void Update(Game Game, GameTime gameTime)
        {
            // Update SoundEngine. This should ALWAYS be stepped each update since it attackles to the music
            audioEngine.Update();

            // If the music is not playing lets start it.
            if (trackCue == null || trackCue.IsStopped)
            {
                // An XACT cue cannot be replayed once stopped, so a new one is fetched. On the
                // first frame trackCue is null and takes this path.
                trackCue = soundBank.GetCue("BgMusic");
            }

            // Music should always be playing in the game
            if (!trackCue.IsPlaying)
                trackCue.Play();

            // Only the current screen is updated; the audio steps above run on every screen.
            switch (currScreen)
            {
                // Intro Splash
                case Screen.Intro:
                    
                    introScreen.Update(gameTime);
                    break;

                // Main Menu
                case Screen.MainMenu:

                      // Reloads every screen except the main menu and high scores, in the same
                      // order as LoadContent, so gameOverScreen again follows inGameScreen. It
                      // then resets the paused and game-over flags.
                      if (!DataResetComplete)
                    {
                        introScreen.LoadContent(Game);
                        playerSetupScreen.LoadContent(Game);                        
                        controlsScreen.LoadContent(Game);
                        inGameScreen.LoadContent(Game);
                        gameOverScreen.LoadContent(Game, inGameScreen);

                        GameData.GamePaused = false;
                        GameData.GameOver = false;

                        DataResetComplete = true;
                    }


                    mainMenuScreen.Update(Game, gameTime);
                    break;

                // High Score Screen
                case Screen.HighScores:
                    highScoreScreen.Update(gameTime);
                    break;

                // Player Setup Screen
                case Screen.PlayerSetupScreen:
                    playerSetupScreen.Update(gameTime);
                    break;			

                // Controls Screen
                case Screen.ControlsScreen:
                    controlsScreen.Update(gameTime);
                    break;

                // In Game
                case Screen.InGame:
                    inGameScreen.Update(Game, gameTime);

                    // Switching here means the next Draw already shows the game-over screen.
                    if (GameData.GameOver)
                        currScreen = Screen.GameOver;
                    break;

                // Game Over
                case Screen.GameOver:
                    gameOverScreen.Update(gameTime);
                    break;
            }
        }

        public void Draw(Game Game, GameTime gameTime)
        {
            // Every case clears to black first. Intro, high scores, player setup and controls are
            // wrapped in Begin and End here. Main menu, in-game and game-over get the batch
            // unopened, so they must begin and end it themselves before drawing with it.
            switch (currScreen)
            {
                // Intro Splash
                case Screen.Intro:
                    Game.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    introScreen.Draw(Game, gameTime, spriteBatch);
                    spriteBatch.End();
                    break;

                // Main Menu
                case Screen.MainMenu:
                    Game.GraphicsDevice.Clear(Color.Black);
                    mainMenuScreen.Draw(Game, gameTime, spriteBatch);
                    break;

                // High Score Screen
                case Screen.HighScores:
                    Game.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    highScoreScreen.Draw(spriteBatch);
                    spriteBatch.End();
                    break;

                // Player Setup Screen
                case Screen.PlayerSetupScreen:
                    Game.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    playerSetupScreen.Draw(gameTime, spriteBatch);
                    spriteBatch.End();
                    break;



                // Controls Screen
                case Screen.ControlsScreen:
                    Game.GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    controlsScreen.Draw(spriteBatch);
                    spriteBatch.End();
                    break;

                // In Game
                case Screen.InGame:
                    Game.GraphicsDevice.Clear(Color.Black);
                    inGameScreen.Draw(Game, gameTime, spriteBatch);
                    break;

                // Game Over
                case Screen.GameOver:
                    Game.GraphicsDevice.Clear(Color.Black);
                    gameOverScreen.Draw(spriteBatch);
                    break;
            }
        }

        /// <summary>
        /// Plays one of four explosion sounds chosen at random. Needs LoadContent first, because
        /// the effects are null until then.
        /// </summary>
        public static void ExplodeSound()
        {
            // Each result from 0 to 3 maps to one sound; any other value falls to default and
            // plays nothing.
            switch (GameData.Random.Next(0, 4))
            {
                case 0:
                    explo1.Play();
                    break;

                case 1:
                    explo2.Play();
                    break;

                case 2:
                    explo3.Play();
                    break;

                case 3:
                    explo4.Play();
                    break;

                default:
                    break;
            }
        }
    }
}
