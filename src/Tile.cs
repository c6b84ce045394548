using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// Whether a tile blocks the submarine and the enemies.
    /// </summary>
    enum TileCollision
    {
        Passable = 0,
        Impassable = 1,
    }

    /// <summary>
    /// One cell of a level's grid: what it shows, if anything, and whether it blocks.
    /// </summary>
    struct Tile
    {
        // Pixels a tile covers, on screen and in the level's grid.
        public const int Width = 24;
        public const int Height = 24;

        public static readonly Vector2 Size = new Vector2(Width, Height);

        public Texture2D Texture;
        public TileCollision Collision;

        public Tile(Texture2D texture, TileCollision collision)
        {
            Texture = texture;
            Collision = collision;
        }
    }
}
