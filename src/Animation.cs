using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Alphabet_Sub_360
{
    /// <summary> 
    /// Animation represents a set of images 
    /// used to create an animation. 
    /// </summary> 
    class Animation
    {
        #region Fields

        // All frames in the animation arranged horizontally. 
        Texture2D texture;

        // Duration of time to show each frame. 
        float frameTime;

        /// <summary>
        /// Whether playback restarts after the last frame.
        /// </summary>
        bool isLooping;

        #endregion

        #region Properties

        public Texture2D Texture
        {
            get { return texture; }
        }

        public float FrameTime
        {
            get { return frameTime; }
        }

        public bool IsLooping
        {
            get { return isLooping; }
        }

        // Gets the number of frames in the animation. 
        public int FrameCount
        {
            // Frames sit side by side, each square with side equal to the texture height. A 512 by
            // 64 texture gives 8 frames, and integer division drops any partial frame at the right
            // edge.
            get { return Texture.Width / FrameWidth; }
        }

        // Gets the width of a frame in the animation. 
        public int FrameWidth
        {
            // Assuming a square aspect ratio, this is the same as frame height. 
            get { return Texture.Height; }
        }

        // Gets the height of a frame in the animation. 
        public int FrameHeight
        {
            get { return Texture.Height; }
        }

        #endregion

        #region Methods

        /// <summary> 
        /// Constructors a new animation. 
        /// </summary> 
        public Animation(Texture2D texture, float frameTime, bool isLooping)
        {
            // Texture must be non-null before FrameCount, FrameWidth or FrameHeight are read.
            this.texture = texture;
            this.frameTime = frameTime;
            this.isLooping = isLooping;
        }

        #endregion
    }
}
