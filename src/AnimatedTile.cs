using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// A tile that plays its sprite set's animation in place, such as the exit and the grass.
    /// </summary>
    class AnimatedTile
    {
        Vector2 position;
        AnimationPlayer sprite;

        public AnimatedTile(Level level, Vector2 position, string spriteSet)
        {
            this.position = position;

            Animation animation = new Animation(level.Content.Load<Texture2D>("Sprites/" + spriteSet), 0.15f, true);
            sprite.PlayAnimation(animation);
        }

        public void Update(GameTime gameTime)
        {
            sprite.Update(gameTime);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(spriteBatch, position, SpriteEffects.None);
        }
    }
}
