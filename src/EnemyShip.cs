using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IronCore4Player
{
    /// <summary>
    /// A pooled enemy: it comes in from above the top edge, moves by its speed and dies once it
    /// has left the bottom of the screen, or once a ram has taken all its health.
    /// </summary>
    public class EnemyShip : BasicObject
    {
        public int Health;
        public int MaxHealth;
        public int fireRate;
        public Vector2 origin;
        public Texture2D hullBar;

        bool startKept;
        Vector2 startPos, startSpeed;

        public EnemyShip(Game Game, string asset)
            : base(Game, asset)
        {
            origin = GameData.GetOrigin(texture);
            hullBar = Game.Content.Load<Texture2D>("Hud/redBar");

            // Somewhere across the play band of 130 to 1150, just above the top edge.
            position = new Vector2(GameData.Random.Next(130 + texture.Width / 2, 1150 - texture.Width / 2), -texture.Height / 2);
            speed = new Vector2(0, GameData.Random.Next(2, 5));
        }

        /// <summary>
        /// Where each life starts: the position its constructors left it at, kept on the first
        /// read, so a boss keeps the start its own constructor gives it.
        /// </summary>
        public Vector2 StartPos
        {
            get { KeepStart(); return startPos; }
        }

        public Vector2 StartSpeed
        {
            get { KeepStart(); return startSpeed; }
        }

        void KeepStart()
        {
            if (!startKept)
            {
                startPos = position;
                startSpeed = speed;
                startKept = true;
            }
        }

        public void Update(Game Game, GameTime gameTime)
        {
            position += speed;

            // Gone past the bottom edge, or rammed to 0 health: the screen puts it back in its
            // pool.
            if (position.Y > 720 + texture.Height / 2 || Health <= 0)
                alive = false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, null, Color.White, rotation, origin, scale, SpriteEffects.None, 1);
            // The health bar sits above the ship, as wide as the ship at full health.
            spriteBatch.Draw(hullBar, new Rectangle((int)position.X, (int)position.Y - (texture.Height / 2 + 10),
                (int)(texture.Width * ((double)Health / MaxHealth)), hullBar.Height), null, Color.White, 0,
                new Vector2(hullBar.Width / 2, 0), SpriteEffects.None, 0);
        }
    }
}
