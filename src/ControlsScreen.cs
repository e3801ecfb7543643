/*
 * Shows the controls background and runs a three-state fade cycle held in the static currState.
 * LoadContent must run first: it sets the state to FadeIn, makes the black overlay fully opaque,
 * loads the texture and sets the delay. Update lowers the overlay opacity until the screen is
 * Active. A new A press then switches it to FadeOut, which raises the opacity back to full and
 * hands control to ScreenManager's InGame screen. Draw paints the background and, outside Active,
 * a black rectangle at the current opacity over it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;


namespace IronCore4Player
{
    public class ControlsScreen
    {
        public enum ScreenState
        {
            FadeIn,
            Active,
            FadeOut
        };

        GraphicsDeviceManager graphics;
        public static ScreenState currState;
        InputState input = new InputState();
        /// <summary>
        /// Opacity of the black overlay, where 1 is fully black and 0 leaves the background fully
        /// visible.
        /// </summary>
        float alpha;
        Texture2D controls;
        PlayerIndex controller;
        double delayTimer;

        public ControlsScreen(GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;
        }

        public void LoadContent(Game Game)
        {
            currState = ScreenState.FadeIn;
            alpha = 1f;
            controls = Game.Content.Load<Texture2D>("Backgrounds/controlsScreen");
            delayTimer = 0.5f;
        }

        public void Update(GameTime gameTime)
        {
            if (currState == ScreenState.Active)
            {
                input.Update();
                if (input.IsNewButtonPress(Buttons.A, null, out controller)) //A Button starts the game
                {
                    WaitForDelay(gameTime);
                    ResetDelay();
                    currState = ScreenState.FadeOut;
                }
            }
            else if (currState == ScreenState.FadeIn) //Fades In
            {
                // At 0.01 per Update call, going from 1 to below 0 takes about 100 calls, and the
                // clamp then pins it at exactly 0.
                alpha -= 0.01f;
                if (alpha < 0.0f)
                {
                    alpha = 0.0f;
                    currState = ScreenState.Active;
                }
            }
            else if (currState == ScreenState.FadeOut) //Fades out
            {
                alpha += 0.01f;
                if (alpha > 1.0f)
                {
                    alpha = 1.0f;
                    // Leaving the state at FadeIn with alpha at 1 means a later visit starts from
                    // black and fades in without calling LoadContent again.
                    currState = ScreenState.FadeIn;
                    ScreenManager.currScreen = ScreenManager.Screen.InGame;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(controls, Vector2.Zero, Color.White);
           
            // In the Active state no overlay is drawn, so the background shows unobscured.
            if (currState == ScreenState.FadeIn)
            {
                FadeBackBufferToBlack(spriteBatch, alpha);
            }
            else if (currState == ScreenState.FadeOut)
            {
                FadeBackBufferToBlack(spriteBatch, alpha);
            }
        }

        private void WaitForDelay(GameTime gameTime)
        {
            while (delayTimer > 0)
            {
                delayTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
        }

        private void ResetDelay()
        {
            delayTimer = 0.5f;
        }

        public void FadeBackBufferToBlack(SpriteBatch spriteBatch, float alpha)
        {
            spriteBatch.Draw(ScreenManager.blankTexture, Game1.SCREEN_RECT, Color.Black * alpha);
        }
    }
}
