using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    /// <summary>
    /// The game: a 1280x720 window whose screens are run by the ScreenManager, with the particle
    /// systems registered as components and drawn over the screens.
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Every screen draws in these fixed coordinates.
        /// </summary>
        public static Rectangle SCREEN_RECT = new Rectangle(0, 0, 1280, 720);

        GraphicsDeviceManager graphics;
        ParticleSys particleSys;
        ScreenManager screenManager;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = SCREEN_RECT.Width;
            graphics.PreferredBackBufferHeight = SCREEN_RECT.Height;
            Content.RootDirectory = "Content";

            particleSys = new ParticleSys(this);
            Components.Add(particleSys);
            screenManager = new ScreenManager(graphics, particleSys);
        }

        protected override void Initialize()
        {
            screenManager.Initialize(this);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            screenManager.LoadContent(this);
        }

        protected override void Update(GameTime gameTime)
        {
            // Set by Quit on the main menu.
            if (GameData.GameQuit)
                Exit();

            screenManager.Update(this, gameTime);

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            screenManager.Draw(this, gameTime);

            base.Draw(gameTime);
        }
    }
}
