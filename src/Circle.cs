using Microsoft.Xna.Framework;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// A circle, for the bubbles' collision with the submarine.
    /// </summary>
    struct Circle
    {
        public Vector2 Center;
        public float Radius;

        public Circle(Vector2 position, float radius)
        {
            Center = position;
            Radius = radius;
        }

        /// <summary>
        /// True when the rectangle's nearest point to the centre lies within the radius, or the
        /// centre is inside the rectangle.
        /// </summary>
        public bool Intersects(Rectangle rectangle)
        {
            Vector2 v = new Vector2(MathHelper.Clamp(Center.X, rectangle.Left, rectangle.Right),
                                    MathHelper.Clamp(Center.Y, rectangle.Top, rectangle.Bottom));

            Vector2 direction = Center - v;
            float distanceSquared = direction.LengthSquared();

            return distanceSquared < Radius * Radius;
        }
    }
}
