/*
 * Shows two full-screen logo splashes one after the other and then hands control to the main menu.
 * Update counts a 3000 ms timer down by elapsed game time; when it runs out it moves from the
 * first logo to the second, and then to ScreenManager.Screen.MainMenu. The two flags say which
 * logo Draw shows. LoadContent must run first, because it loads both textures and arms the first
 * splash.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace IronCore4Player
{
    public class IntroScreen
    {
        GraphicsDeviceManager graphics;

        Texture2D gameLogo;
        Texture2D musicLogo;

        /// <summary>
        /// Milliseconds left on the current logo, counted down by ElapsedGameTime.
        /// </summary>
        double timer;

        bool gameIntro;
        bool musicIntro;

        public IntroScreen(GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;
        }

        public void LoadContent(Game Game)
        {
            this.gameLogo = Game.Content.Load<Texture2D>("Logos/rensaNex");
            this.musicLogo = Game.Content.Load<Texture2D>("Logos/priletra");

            this.gameIntro = true;
            this.musicIntro = false;
            this.timer = 3000;
        }

        public void Update(GameTime gameTime)
        {
            this.timer -= gameTime.ElapsedGameTime.TotalMilliseconds;

            if ((this.timer <= 0)
                && gameIntro)
            {
                this.gameIntro = false;
                this.musicIntro = true;
                this.timer = 3000;
                // The timer was just reset to 3000, so the check below fails in this same update,
                // and the second logo gets its full time.
                ScreenManager.currScreen = ScreenManager.Screen.Intro;
            }
            if ((this.timer <= 0)
                && musicIntro)
            {
                this.musicIntro = false;
                // Rearming gameIntro means the sequence starts again from the first logo if this
                // screen is shown again.
                this.gameIntro = true;
                this.timer = 3000;
                ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
            }
        }

        public void Draw(Game Game, GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (gameIntro)
            {
                // Draw does not call Begin or End, so the caller's SpriteBatch must already be
                // open.
                spriteBatch.Draw(this.gameLogo, GameData.Center(Game1.SCREEN_RECT), null, Color.White, 0, GameData.GetOrigin(this.gameLogo), 1, SpriteEffects.None, 1);
            }
            else if (musicIntro)
            {
                spriteBatch.Draw(this.musicLogo, GameData.Center(Game1.SCREEN_RECT), null, Color.White, 0, GameData.GetOrigin(this.musicLogo), 1, SpriteEffects.None, 1);
            }

        }
    }
}
