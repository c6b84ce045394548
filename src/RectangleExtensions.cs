using Microsoft.Xna.Framework;

namespace Alphabet_Sub_360
{
    static class RectangleExtensions
    {
        /// <summary>
        /// The middle of the rectangle's bottom edge.
        /// </summary>
        public static Vector2 GetBottomCenter(this Rectangle rect)
        {
            return new Vector2(rect.X + rect.Width / 2.0f, rect.Bottom);
        }
    }
}
