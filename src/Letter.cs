/*
 * Represents one collectable bubble in a level. It picks a 35-by-35 cell from a letter or number
 * sprite sheet by its vertical offset, bobs that cell up and down each frame, and speaks a cue
 * when it is collected. Level creates each instance while it parses the map, calls Update and Draw
 * every frame, and calls OnCollected with a 1-based count that chooses the cue. The Level's
 * Abc_Game and Num_Game flags choose between the two sheets and the two cue sets.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

namespace Alphabet_Sub_360
{
    class Letter
    {
        public const int PointValue = 30;

        Vector2 origin;
        /// <summary>
        /// Pixel offset of this bubble's row in the sprite sheets, always a multiple of 35; Level
        /// passes 0 for 'a' up to 910 for '`'.
        /// </summary>
        int Y;
        string L;

        Texture2D bubbleLetter;
        Texture2D bubbleNumber;

        // State
        Vector2 basePosition;
        float bounce;

        Level level;

        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            // Only the vertical part bounces, so X always equals the base position's X.
            get { return basePosition + new Vector2(0.0f, bounce); }
        }


        // Bounding Circle
        public Circle BoundingCircle
        {
            // The radius is one third of a tile width, centred on the bobbing position, so the hit
            // area moves with the bob.
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        public Letter(Level level, Vector2 position, int yValue)
        {
            this.level = level;
            basePosition = position;
            Y = yValue;

            // Here I can pass other initial values
            LoadContent(yValue);
        }

        public void LoadContent(int yValue)
        {
            bubbleLetter = Level.Content.Load<Texture2D>("Images//Tiles//Bubble//bubbleLetters");
            // Near the centre of a 35-pixel cell, so the 1.25 scale in Draw grows the bubble
            // around its position rather than its corner.
            origin = new Vector2(17, 17);
            bubbleNumber = Level.Content.Load<Texture2D>("Images//Tiles//Bubble//bubbleNumbers");
        }

        public void UnloadContent()
        {
        }

        public void Update(GameTime gameTime)
        {
            // Bounce control
            double time = gameTime.TotalGameTime.TotalSeconds * 1.5f;
            // The phase shifts with X, so neighbouring bubbles bob out of step. The amplitude is
            // 1% of the sheet height, so a 1000-pixel sheet would swing 10 pixels either way.
            float bounceModify = Position.X * -0.75f;

            bounce = (float)Math.Sin(time + bounceModify) * 0.01f * bubbleLetter.Height;
        }

        public void OnCollected(Player collectedBy, int c)
        {
            if (level.Abc_Game)
            {
                // c is 1-based: 1 gives "A" and 26 gives "Z". Any other value leaves L as it was.
                if (c == 1)
                    L = "A";
                if (c == 2)
                    L = "B";
                if (c == 3)
                    L = "C";
                if (c == 4)
                    L = "D";
                if (c == 5)
                    L = "E";
                if (c == 6)
                    L = "F";
                if (c == 7)
                    L = "G";
                if (c == 8)
                    L = "H";
                if (c == 9)
                    L = "I";
                if (c == 10)
                    L = "J";
                if (c == 11)
                    L = "K";
                if (c == 12)
                    L = "L";
                if (c == 13)
                    L = "M";
                if (c == 14)
                    L = "N";
                if (c == 15)
                    L = "O";
                if (c == 16)
                    L = "P";
                if (c == 17)
                    L = "Q";
                if (c == 18)
                    L = "R";
                if (c == 19)
                    L = "S";
                if (c == 20)
                    L = "T";
                if (c == 21)
                    L = "U";
                if (c == 22)
                    L = "V";
                if (c == 23)
                    L = "W";
                if (c == 24)
                    L = "X";
                if (c == 25)
                    L = "Y";
                if (c == 26)
                    L = "Z";

                // Play the letter
                if (!Level.SoundMuted)
                    AudioManager.PlayCue(L + "_female");
            }
            else if (level.Num_Game)
            {
                // Numbers put the count itself in the cue name, so c = 3 plays "3_female".
                if (!Level.SoundMuted)
                    AudioManager.PlayCue(c + "_female");
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (level.Abc_Game)
            {
                // The source rectangle cuts row Y out of the sheet. Both sheets use the same Y, so
                // one map character picks the same row in either sheet.
                spriteBatch.Draw(bubbleLetter, Position, new Rectangle(0, Y, 35, 35), Color.White, 0.0f, origin, 1.25f, SpriteEffects.None, 0.0f);
            }
            else if (level.Num_Game)
            {
                spriteBatch.Draw(bubbleNumber, Position, new Rectangle(0, Y, 35, 35), Color.White, 0.0f, origin, 1.25f, SpriteEffects.None, 0.0f);
            }
        }
    }

}
