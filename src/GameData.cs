using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    /// <summary>
    /// Shared state and helpers that every screen reaches statically: the one random number
    /// generator, the game flags and small maths for drawing.
    /// </summary>
    public static class GameData
    {
        /// <summary>
        /// The one generator for the whole game, so every caller draws from the same sequence.
        /// </summary>
        public static Random Random = new Random();

        public static bool GameOver;
        public static bool GamePaused;
        public static bool GameQuit;

        /// <summary>
        /// Set once a controller has pressed Start on the main menu; cleared when the game goes
        /// back to the "Press Start" prompt.
        /// </summary>
        public static bool IndexSet;

        /// <summary>
        /// The centre of a texture, the origin for drawing it centred on its position.
        /// </summary>
        public static Vector2 GetOrigin(Texture2D texture)
        {
            return new Vector2(texture.Width / 2f, texture.Height / 2f);
        }

        /// <summary>
        /// The centre point of a rectangle.
        /// </summary>
        public static Vector2 Center(Rectangle rectangle)
        {
            return new Vector2(rectangle.X + rectangle.Width / 2f, rectangle.Y + rectangle.Height / 2f);
        }

        /// <summary>
        /// Swings between min and max and back over time, speed radians per second.
        /// </summary>
        public static float Pulsate(GameTime gameTime, float speed, float min, float max)
        {
            double wave = Math.Sin(gameTime.TotalGameTime.TotalSeconds * speed);
            return min + (max - min) * (float)(wave + 1) / 2f;
        }

        /// <summary>
        /// A point going round the unit circle, speed radians per second.
        /// </summary>
        public static Vector2 MoveInCircle(GameTime gameTime, float speed)
        {
            double angle = gameTime.TotalGameTime.TotalSeconds * speed;
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }
    }
}
