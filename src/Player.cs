using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// The submarine. TheGame adds the pad's sticks and D-pad into movement every frame, and
    /// Update turns it into velocity and moves through the level's tiles.
    /// </summary>
    class Player
    {
        // Pixels a second at full push.
        private const float MoveSpeed = 240.0f;

        Level level;

        // Bottom centre of the sprite.
        Vector2 position;
        Vector2 velocity;
        bool isAlive;

        /// <summary>
        /// This frame's steering, each axis from -1 to 1. Cleared by Update.
        /// </summary>
        public Vector2 movement;

        Animation subAnimation;
        AnimationPlayer sprite;
        SpriteEffects flip = SpriteEffects.None;

        public bool IsAlive
        {
            get { return isAlive; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Rectangle BoundingRectangle
        {
            get { return sprite.GetBounds(position); }
        }

        public Player(Level level, Vector2 position)
        {
            this.level = level;

            subAnimation = new Animation(level.Content.Load<Texture2D>("Sprites/Player/Sub"), 0.1f, true);

            Reset(position);
        }

        /// <summary>
        /// Brings the submarine back to life at the given position, standing still.
        /// </summary>
        public void Reset(Vector2 position)
        {
            Position = position;
            Velocity = Vector2.Zero;
            movement = Vector2.Zero;
            isAlive = true;
            sprite.PlayAnimation(subAnimation);
        }

        /// <summary>
        /// Level passes false for both flags, and they change nothing here.
        /// </summary>
        public void Update(GameTime gameTime, bool unusedA, bool unusedB)
        {
            velocity = movement * MoveSpeed;

            ApplyPhysics(gameTime);

            // The sprite faces the way it last moved.
            if (movement.X > 0)
                flip = SpriteEffects.FlipHorizontally;
            else if (movement.X < 0)
                flip = SpriteEffects.None;

            movement = Vector2.Zero;

            sprite.Update(gameTime);
        }

        /// <summary>
        /// Moves by the velocity, one axis at a time, stopping against impassable tiles.
        /// </summary>
        public void ApplyPhysics(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            position.X += velocity.X * elapsed;
            HandleCollisions(Math.Sign(velocity.X), 0);

            position.Y += velocity.Y * elapsed;
            HandleCollisions(0, Math.Sign(velocity.Y));
        }

        /// <summary>
        /// Pushes the submarine back out of every impassable tile it overlaps, against the way it
        /// moved (dx, dy).
        /// </summary>
        private void HandleCollisions(int dx, int dy)
        {
            if (dx == 0 && dy == 0)
                return;

            Rectangle bounds = BoundingRectangle;
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling((float)bounds.Right / Tile.Width) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling((float)bounds.Bottom / Tile.Height) - 1;

            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    if (level.GetCollision(x, y) != TileCollision.Impassable)
                        continue;

                    Rectangle tileBounds = level.GetBounds(x, y);
                    bounds = BoundingRectangle;
                    if (!tileBounds.Intersects(bounds))
                        continue;

                    if (dx > 0)
                        position.X = tileBounds.Left - bounds.Width / 2.0f;
                    else if (dx < 0)
                        position.X = tileBounds.Right + bounds.Width / 2.0f;
                    else if (dy > 0)
                        position.Y = tileBounds.Top;
                    else
                        position.Y = tileBounds.Bottom + bounds.Height;
                }
            }
        }

        public void OnKilled(Enemy killedBy)
        {
            isAlive = false;
        }

        public void OnReachedExit()
        {
            velocity = Vector2.Zero;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch, Position, flip);
        }
    }
}
