using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// One background image across the screen, moved with the camera at its own rate: a rate
    /// under 1 moves it slower than the tiles, so it seems further away.
    /// </summary>
    class Layer
    {
        Texture2D texture;
        float scrollRate;

        public Layer(ContentManager content, string path, float scrollRate)
        {
            texture = content.Load<Texture2D>(path);
            this.scrollRate = scrollRate;
        }

        public void Draw(SpriteBatch spriteBatch, float cameraPositionX, float cameraPositionY)
        {
            // The image repeats to the right, so it covers the screen wherever the camera is.
            float x = -((cameraPositionX * scrollRate) % texture.Width);
            float y = -cameraPositionY * scrollRate;

            spriteBatch.Draw(texture, new Vector2(x, y), Color.White);
            spriteBatch.Draw(texture, new Vector2(x + texture.Width, y), Color.White);
        }
    }
}
