/*
 * A pooled projectile: Update moves it by its speed while alive and kills it once past the bottom
 * of a 720-high screen, and Draw renders it around the origin computed at load.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    /// <summary>
    /// Bullet class
    /// </summary>
    public class Bullet : BasicObject
    {
        Vector2 origin = new Vector2();
        public double plusTimer;

        public Bullet(Game Game, string asset)
            : base(Game, asset)
        {
            origin = GameData.GetOrigin(this.texture);
            plusTimer = 1000;
        }

        public void Update(Game Game, GameTime gameTime)
        {
            // Only live bullets move, but the off-screen check below runs either way.
            if (alive)
                position += speed;

            //kill bullet once off screen
            if (position.Y > 720 + (this.texture.Height / 2))
                alive = false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, Color.White, rotation, origin, scale, SpriteEffects.None, 1);
        }
    }
}
