using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// A sea monster that swims to and fro along its row, turning round at blocking tiles and at
    /// the level's sides.
    /// </summary>
    class Enemy
    {
        // Pixels a second.
        private const float MoveSpeed = 64.0f;

        Level level;

        // Bottom centre of the sprite.
        Vector2 position;

        // 1 swims right, -1 left.
        int direction = -1;

        Animation swimAnimation;
        AnimationPlayer sprite;

        public Vector2 Position
        {
            get { return position; }
        }

        public Rectangle BoundingRectangle
        {
            get { return sprite.GetBounds(position); }
        }

        public Enemy(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            swimAnimation = new Animation(level.Content.Load<Texture2D>("Sprites/" + spriteSet), 0.1f, true);
            sprite.PlayAnimation(swimAnimation);
        }

        public void Update(GameTime gameTime)
        {
            float step = MoveSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The tile that the leading edge would swim into, at the middle of the enemy's height.
            float aheadX = position.X + direction * (swimAnimation.FrameWidth / 2.0f + step);
            int tileX = (int)Math.Floor(aheadX / Tile.Width);
            int tileY = (int)Math.Floor((position.Y - swimAnimation.FrameHeight / 2.0f) / Tile.Height);

            if (level.GetCollision(tileX, tileY) == TileCollision.Impassable)
                direction = -direction;
            else
                position.X += direction * step;

            sprite.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            SpriteEffects flip = direction > 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            sprite.Draw(spriteBatch, position, flip);
        }
    }
}
