using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    /// <summary>
    /// A sprite with a position and speed; the base of bullets and enemy ships, and a plain
    /// picture for the boxes and bars of the menus.
    /// </summary>
    public class BasicObject
    {
        public Texture2D texture;
        public Vector2 position;
        public Vector2 speed;
        public float rotation;
        public float scale = 1.0f;
        /// <summary>
        /// Pooled objects start dead; a pool revives one by setting this to true.
        /// </summary>
        public bool alive;

        public BasicObject(Game Game, string asset)
        {
            texture = Game.Content.Load<Texture2D>(asset);
        }

        /// <summary>
        /// The texture-sized box centred on the position.
        /// </summary>
        public Rectangle CollisionRect
        {
            get
            {
                return new Rectangle((int)position.X - texture.Width / 2, (int)position.Y - texture.Height / 2, texture.Width, texture.Height);
            }
        }

        /// <summary>
        /// True while the centre lies outside the given bounds.
        /// </summary>
        public bool IsOutOfBounds(Rectangle bounds)
        {
            return !bounds.Contains((int)position.X, (int)position.Y);
        }
    }
}
