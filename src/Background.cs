#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace IronCore4Player
{
    /// <summary>
    /// Two copies of the starfield and two of the nebula are scrolled downward and wrapped, which
    /// gives a seamless vertical loop.
    /// </summary>
    public class Background
    {
        GraphicsDeviceManager graphics;

        Texture2D nebula;
        Texture2D starfield1;
        Texture2D starfield2;

        Vector2 cloudPos1;
        Vector2 cloudPos2;

        Vector2 starPos1;
        Vector2 starPos2;

        Vector2 cloudSpeed;
        Vector2 starSpeed;

        Color cloudColor;

        public Background(GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;
        }

        public void LoadContent(Game Game)
        {
            // Load Textures
            nebula = Game.Content.Load<Texture2D>("Backgrounds/nebulaClouds");
            starfield1 = Game.Content.Load<Texture2D>("Backgrounds/starfield");
            starfield2 = starfield1;

            // Initialize Positions/Pan Speeds
            starPos1 = Vector2.Zero;
            // The second copy starts one screen height (720) above the first so the two tile
            // without a gap.
            starPos2 = new Vector2(0, -720);
            starSpeed = new Vector2(0, 0.5f);

            // The nebula copies tile the same way as the stars.
            cloudPos1 = Vector2.Zero;
            cloudPos2 = new Vector2(0, -720);
            cloudSpeed = new Vector2(0, 0.6f);

            // An alpha of 65 draws the nebula faint over the stars.
            cloudColor = new Color(255, 255, 255, 65);


        }

        public void Update(GameTime gameTime)
        {
            // Set positions according to speed
            starPos1 += starSpeed;
            starPos2 += starSpeed;

            cloudPos1 += cloudSpeed;
            cloudPos2 += cloudSpeed;


            // Scroll background continuously.
            // The dimensions are hardcoded for a specific background size so if a different image is used below
            // then make sure to change the "720" to something else.
            if (starPos1.Y > 720)
                starPos1.Y = -720;

            if (starPos2.Y > 720)
                starPos2.Y = -720;

            if (cloudPos1.Y > 720)
                cloudPos1.Y = -720;

            if (cloudPos2.Y > 720)
                cloudPos2.Y = -720;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Additive blending brightens where the layers overlap, so the draw order here does
            // not change the result.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);

            // Draw the stars first    
            spriteBatch.Draw(starfield1, starPos1, Color.White);
            spriteBatch.Draw(starfield2, starPos2, Color.White);

            // Draw clouds second
            spriteBatch.Draw(nebula, cloudPos1, cloudColor);
            spriteBatch.Draw(nebula, cloudPos2, cloudColor);

            spriteBatch.End();
        }
    }
}
