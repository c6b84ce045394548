using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// Plays an Animation: steps its frames by FrameTime, loops or holds the last frame, and
    /// draws the current frame with its bottom centre at the given position.
    /// </summary>
    struct AnimationPlayer
    {
        Animation animation;
        int frameIndex;
        float time;

        public Animation Animation
        {
            get { return animation; }
        }

        public int FrameIndex
        {
            get { return frameIndex; }
        }

        /// <summary>
        /// The bottom centre of a frame.
        /// </summary>
        public Vector2 Origin
        {
            get { return new Vector2(Animation.FrameWidth / 2.0f, Animation.FrameHeight); }
        }

        /// <summary>
        /// The rectangle a frame covers when drawn at the given position.
        /// </summary>
        public Rectangle GetBounds(Vector2 position)
        {
            return new Rectangle((int)Math.Round(position.X - Origin.X),
                                 (int)Math.Round(position.Y - Origin.Y),
                                 Animation.FrameWidth, Animation.FrameHeight);
        }

        /// <summary>
        /// Starts the animation from its first frame, unless it is already playing.
        /// </summary>
        public void PlayAnimation(Animation animation)
        {
            if (Animation == animation)
                return;

            this.animation = animation;
            this.frameIndex = 0;
            this.time = 0.0f;
        }

        /// <summary>
        /// Steps the frames by the time gone since the last update.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (Animation == null)
                throw new NotSupportedException("No animation is currently playing.");

            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            while (time > Animation.FrameTime)
            {
                time -= Animation.FrameTime;

                if (Animation.IsLooping)
                    frameIndex = (frameIndex + 1) % Animation.FrameCount;
                else
                    frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects)
        {
            Rectangle source = new Rectangle(FrameIndex * Animation.FrameWidth, 0,
                                             Animation.FrameWidth, Animation.FrameHeight);

            spriteBatch.Draw(Animation.Texture, position, source, Color.White, 0.0f, Origin, 1.0f,
                             spriteEffects, 0.0f);
        }
    }
}
