/*
 * Builds one playable level from a text map in which each character becomes a tile and may also
 * spawn the player, an enemy, a letter bubble, the exit or a grass animation. The constructor
 * parses the map first, then snapshots the letters and the shared letter count so that
 * StartNewLife can restore them. Each frame Update counts down the timer, moves the player,
 * enemies and letters, handles collection and the right-edge exit, and drives two controller-motor
 * flags. Draw interleaves screen-space parallax layers with camera-translated world drawing. The
 * Abc/Num and Short/Long flags choose the bubble art, the cues and the collection rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{

    class Level : IDisposable
    {
        /// <summary>
        /// Index of the last background layer drawn before the world. Layer 5 is drawn after the
        /// tiles and player, so it appears in front of them.
        /// </summary>
        private const int EntityLayer = 4;

        // Physical structure of the level.
        private Tile[,] tiles;
        /// <summary>
        /// Six layers. Indexes 1 to 3 are water layers that Draw offsets vertically by bounce1 to
        /// bounce3.
        /// </summary>
        private Layer[] layers;

        // Entities in the level.
        public Player Player
        {
            get { return player; }
        }
        /// <summary>
        /// leftMotor is set when contact with an enemy begins and cleared after 3 seconds away from
        /// enemies. Update clears rightMotor 250 ms after it finds it set.
        /// </summary>
        public bool leftMotor = false;
        public bool rightMotor = false;
        public bool soundMuted = false;

        /// <summary>
        /// Abc/Num choose the bubble sheet and cue set in Letter. Short/Long choose the collection
        /// rules in UpdateLetter and OnExitReached.
        /// </summary>
        public bool abc_Game = false;
        public bool num_Game = false;
        public bool short_game = false;
        public bool long_game = false;

        /// <summary>
        /// letters holds the bubbles still on the map. startLetters is the full list taken right
        /// after loading, and StartNewLife copies it back into letters.
        /// </summary>
        List<Letter> letters = new List<Letter>();
        List<Letter> startLetters;

        private List<Enemy> enemies = new List<Enemy>();

        List<AnimatedTile> animatedTiles = new List<AnimatedTile>();

        // Key locations in the level.        
        private static readonly Point InvalidPosition = new Point(-1, -1);
        /// <summary>
        /// Pixel centre of the 'X' tile. It stays at (-1, -1) if the map has no 'X'.
        /// </summary>
        private Point exit = InvalidPosition;

        /// <summary>
        /// Bottom-centre of the '1' tile, where the player starts and restarts.
        /// </summary>
        Vector2 start;
        private Player player;

        /// <summary>
        /// Top-left corner of the view in level pixels. ScrollCamera keeps it between 0 and the
        /// level size minus the viewport size.
        /// </summary>
        private float cameraPositionX;
        private float cameraPositionY;
        /// <summary>
        /// This is static, so the count is shared by every Level and carries over into the next
        /// level. It is reset only by a long-game exit; StartNewLife sets it back to
        /// startLetterCount, the count the level began with.
        /// </summary>
        static int letterCount = 0;
        /// <summary>
        /// Value of the static letterCount when this level was built, so it includes the letters
        /// collected in earlier levels.
        /// </summary>
        int startLetterCount;
        public int LetterCount
        {
            set { letterCount = value; }
            get { return letterCount; }
        }

        /// <summary>
        /// In the long game, the letter count the player needs before the right edge counts as an
        /// exit. For example, 26 means every letter from A to Z.
        /// </summary>
        static int letterCountMode = 0;
        public int LetterCountMode
        {
            set { letterCountMode = value; }
            get { return letterCountMode; }
        }

        // Level game state.
        private Random random = new Random(0);
        /// <summary>
        /// Vertical offsets for the water layers. bounce1 and bounce3 swing ±3.12 pixels (0.0065 ×
        /// 480); bounce2 shares bounce1's phase but swings ±16.8 pixels.
        /// </summary>
        private float bounce1;
        private float bounce2;
        private float bounce3;
        /// <summary>
        /// Milliseconds that rightMotor has been on.
        /// </summary>
        float vibTimer = 0.0f;
        /// <summary>
        /// Seconds counted toward clearing leftMotor. It grows by the frame time once for each
        /// enemy not touching the player, so with three such enemies the 3-second limit is reached
        /// after one second.
        /// </summary>
        float boundCounter = 0.0f;
        /// <summary>
        /// Latch so that leftMotor is set and boundCounter is reset only when contact begins, not
        /// on every frame of contact.
        /// </summary>
        bool touchEnemy;
        public bool ReachedExit
        {
            get { return reachedExit; }
        }
        bool reachedExit;
        /// <summary>
        /// Starts at five minutes. Update clamps it at zero, and at zero only player physics keep
        /// running.
        /// </summary>
        public TimeSpan timeRemaining;

        private ContentManager content;

        #region Functionality
        /// <summary>
        /// The order matters: LoadTiles must create the player and fill letters before startLetters
        /// and startLetterCount are taken.
        /// </summary>
        public Level(IServiceProvider serviceProvider, Stream fileStream, int levelIndex)
        {
            // Every texture loaded for this level, including those loaded by Letter through
            // Level.Content, comes from this manager, so Dispose frees them together.
            content = new ContentManager(serviceProvider, "Content");
            timeRemaining = TimeSpan.FromMinutes(5.0);

            LoadTiles(fileStream);
            startLetters = new List<Letter>(letters);
            startLetterCount = letterCount;

            layers = new Layer[6];
            layers[0] = new Layer(Content, "Images//Backgrounds//horizonBackground0", 0.5f);
            layers[1] = new Layer(Content, "Images//Backgrounds//waterBack0", 0.8f);
            layers[2] = new Layer(Content, "Images//Backgrounds//waterMid0", 0.6f);
            layers[3] = new Layer(Content, "Images//Backgrounds//waterFront0", 0.7f);
            layers[EntityLayer] = new Layer(Content, "Images//Backgrounds//sandBackground1", 0.9f);
            layers[5] = new Layer(Content, "Images//Backgrounds//sandBackground0", 0.95f);
        }
        /// <summary>
        /// Reads every line first, because the grid size depends on the width of the first line and
        /// the number of lines.
        /// </summary>
        private void LoadTiles(Stream fileStream)
        {
            int width;

            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(fileStream))
            {
                string line = reader.ReadLine();
                width = line.Length;
                while (line != null)
                {
                    lines.Add(line);
                    // lines.Count has just grown, so the message reports a 1-based line number.
                    if (line.Length != width)
                        throw new Exception(string.Format("The length of line {0} is different from the other lines, you better fix it.", lines.Count));
                    line = reader.ReadLine();
                }
            }
            // Allocate the tile grid.
            tiles = new Tile[width, lines.Count];

            // Loop over every tile position,
            for (int x = 0; x < Width; ++x)
            {
                // Rows are inner, so tiles and entities are created column by column, left to
                // right and top to bottom within each column. That is the order letters fills in,
                // and the long game relies on it.
                for (int y = 0; y < Height; ++y)
                {
                    // to load each tile.
                    char tileType = lines[y][x];
                    tiles[x, y] = LoadTile(tileType, x, y);
                }
            }
            // Verify that the level has a beginning and an end.
            if (Player == null)
                throw new NotSupportedException("A level must have a starting point.");
        }
        /// <summary>
        /// Maps one map character to a tile and spawns any entity on it. Entity characters return
        /// an empty passable tile, so they never block movement.
        /// </summary>
        private Tile LoadTile(char tileType, int x, int y)
        {
            switch (tileType)
            {
                // Blank space
                case '.':
                    return new Tile(null, TileCollision.Passable);

                // Platform block
                case '-':
                    return LoadTile("Platform", TileCollision.Impassable);

                // Normal block (Middle part of the ground)
                case '$':
                    // Solid but with no texture, so DrawTiles draws nothing here and the
                    // background shows through.
                    return new Tile(null, TileCollision.Impassable);

                // Normal block (Edge of the ground)
                case '#':
                    return LoadVarietyTile("BlockA", 5, TileCollision.Impassable);

                // Player 1 start point
                case '1':
                    return LoadStartTile(x, y);

                // Exit
                case 'X':
                    return LoadExitTile(x, y, "Exit");

                // Letters
                case 'a':
                    // Each letter character gives a row offset of 35 × its place: 'c' is the
                    // third, so 70, and '`' is the twenty-seventh, so 910.
                    return LoadLetterTile(x, y, 0);
                case 'b':
                    return LoadLetterTile(x, y, 35);
                case 'c':
                    return LoadLetterTile(x, y, 70);
                case 'd':
                    return LoadLetterTile(x, y, 105);
                case 'e':
                    return LoadLetterTile(x, y, 140);
                case 'f':
                    return LoadLetterTile(x, y, 175);
                case 'g':
                    return LoadLetterTile(x, y, 210);
                case 'h':
                    return LoadLetterTile(x, y, 245);
                case 'i':
                    return LoadLetterTile(x, y, 280);
                case 'j':
                    return LoadLetterTile(x, y, 315);
                case 'k':
                    return LoadLetterTile(x, y, 350);
                case 'l':
                    return LoadLetterTile(x, y, 385);
                case 'm':
                    return LoadLetterTile(x, y, 420);
                case 'n':
                    return LoadLetterTile(x, y, 455);
                case 'o':
                    return LoadLetterTile(x, y, 490);
                case 'p':
                    return LoadLetterTile(x, y, 525);
                case 'q':
                    return LoadLetterTile(x, y, 560);
                case 'r':
                    return LoadLetterTile(x, y, 595);
                case 's':
                    return LoadLetterTile(x, y, 630);
                case 't':
                    return LoadLetterTile(x, y, 665);
                case 'u':
                    return LoadLetterTile(x, y, 700);
                case 'v':
                    return LoadLetterTile(x, y, 735);
                case 'w':
                    return LoadLetterTile(x, y, 770);
                case 'x':
                    return LoadLetterTile(x, y, 805);
                case 'y':
                    return LoadLetterTile(x, y, 840);
                case 'z':
                    return LoadLetterTile(x, y, 875);
                case '`':
                    return LoadLetterTile(x, y, 910);

                // Enemy 1
                case 'A':
                    return LoadEnemyTile(x, y, "MonsterA");
                // Enemy 2
                case 'B':
                    return LoadEnemyTile(x, y, "MonsterB");
                // Enemy 3
                case 'C':
                    return LoadEnemyTile(x, y, "MonsterC");
                // Enemy 4
                case 'D':
                    return LoadEnemyTile(x, y, "MonsterD");

                //Grass
                case '~':
                    return LoadGrassTile(x, y, "GrassA");
                case ':':
                    return LoadGrassTile(x, y, "GrassB");

                // Unknown tile type character
                default:
                    // Any character not listed stops loading.
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }
        private Tile LoadTile(string name, TileCollision collision)
        {
            // Texture path is "Images//Tiles/" plus the name, e.g. "Images//Tiles/Platform".
            return new Tile(Content.Load<Texture2D>("Images//Tiles/" + name), collision);
        }
        private Tile LoadVarietyTile(string baseName, int variationCount, TileCollision collision)
        {
            // Next(5) returns 0 to 4, so '#' loads one of BlockA0 to BlockA4.
            int index = random.Next(variationCount);
            return LoadTile(baseName + index, collision);
        }
        private Tile LoadStartTile(int x, int y)
        {
            // A second '1' in the map throws, because a player already exists.
            if (Player != null)
                throw new NotSupportedException("A level may only have one starting point.");
            start = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            player = new Player(this, start);

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadExitTile(int x, int y, string spriteSet)
        {
            Point c = GetBounds(x, y).Center;
            // The exit animation sits at the tile centre, while grass and enemies sit at the
            // bottom centre.
            animatedTiles.Add(new AnimatedTile(this, new Vector2(c.X, c.Y), spriteSet));
            exit = GetBounds(x, y).Center;
            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadEnemyTile(int x, int y, string spriteSet)
        {
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            enemies.Add(new Enemy(this, position, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadGrassTile(int x, int y, string spriteSet)
        {
            Vector2 position = RectangleExtensions.GetBottomCenter(GetBounds(x, y));
            animatedTiles.Add(new AnimatedTile(this, position, spriteSet));
            return new Tile(null, TileCollision.Passable);
        }
        private Tile LoadLetterTile(int x, int y, int yValue)
        {
            Point p = GetBounds(x, y).Center;
            letters.Add(new Letter(this, new Vector2(p.X, p.Y), yValue));
            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Unloads all content loaded through this level's manager.
        /// </summary>
        public void Dispose()
        {
            Content.Unload();
        }
        #endregion

        #region Bounds and collision
        /// <summary>
        /// Columns outside the map are solid walls. Rows outside it are open, so the player can
        /// rise above the top and fall out of the bottom, where Update kills them.
        /// </summary>
        public TileCollision GetCollision(int x, int y)
        {
            // Prevent escaping past the level ends.
            if (x < 0 || x >= Width)
                return TileCollision.Impassable;
            // Allow jumping past the level top and falling through the bottom.
            if (y < 0 || y >= Height)
                return TileCollision.Passable;

            return tiles[x, y].Collision;
        }
        public Rectangle GetBounds(int x, int y)
        {
            // Pixel rectangle of a grid cell, e.g. column 3 starts at 3 × Tile.Width.
            return new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);
        }


        public int Width
        {
            get { return tiles.GetLength(0); }
        }
        public int Height
        {
            get { return tiles.GetLength(1); }
        }
        #endregion

        public virtual void Update(GameTime gameTime)
        {
            // Once the player is dead or the time is zero, only physics runs, so a dead player
            // keeps falling and nothing else updates.
            if (!Player.IsAlive || TimeRemaining == TimeSpan.Zero)
            {
                Player.ApplyPhysics(gameTime);
            }
            else if (ReachedExit)
            {
                // After the exit the clock drains at 200 seconds per real second, in whole
                // seconds. At 60 fps a frame gives 3.33, rounded to 3. Capping at the ceiling of
                // what is left (2.5 s gives 3) can take it below zero, which the clamp below
                // corrects.
                int timeToBeSubtracted = (int)Math.Round(gameTime.ElapsedGameTime.TotalSeconds * 200.0);

                timeToBeSubtracted = Math.Min(timeToBeSubtracted, (int)Math.Ceiling(timeRemaining.TotalSeconds));
                timeRemaining -= TimeSpan.FromSeconds(timeToBeSubtracted);
            }
            else
            {
                timeRemaining -= gameTime.ElapsedGameTime;
                // Control of the Background
                double time1 = gameTime.TotalGameTime.TotalSeconds * 3.0 * -0.75;
                // Two phases for the water layers; bounce1 and bounce2 share time1.
                double time2 = gameTime.TotalGameTime.TotalSeconds * 3.0 * 0.85f;

                bounce1 = (float)Math.Sin(time1) * 0.0065f * 480;
                bounce2 = (float)Math.Sin(time1) * 0.035f * 480;
                bounce3 = (float)Math.Sin(time2) * 0.0065f * 480;

                this.Player.Update(gameTime, false, false);

                // Killed only once the top of the player's rectangle is at or below the bottom of
                // the map, that is, fully out of view.
                if (this.Player.BoundingRectangle.Top >= Height * Tile.Height)
                    OnPlayerKilled(null);

                UpdateEnemies(gameTime);

                UpdateLetter(gameTime);

                UpdateGrassTile(gameTime);

                // The player reaches the exit when passing the right edge of the level.
                if (this.Player.IsAlive &&
                    this.Player.BoundingRectangle.Right >= Width * Tile.Width)
                {
                    OnExitReached();

                    rightMotor = false;

                    leftMotor = false;
                }
            }

            if (timeRemaining < TimeSpan.Zero)
                timeRemaining = TimeSpan.Zero;

            // Runs in every branch, so a set rightMotor always switches off after 250 ms of
            // accumulated frame time.
            if (rightMotor)
            {
                vibTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                if (vibTimer >= 250.0f)
                {
                    rightMotor = false;

                    vibTimer = 0.0f;
                }
            }
        }
        private void UpdateLetter(GameTime gameTime)
        {
            Letter letter;

            // If neither long_game nor short_game is set, letters neither bob nor can be
            // collected.
            if (long_game)
            {
                // Increments throughout the game
                foreach (Letter h in letters)
                {
                    h.Update(gameTime);
                }

                // First letter in the list is only the one that should be collected
                if (letters.Count > 0 && letters[0].BoundingCircle.Intersects(this.Player.BoundingRectangle))
                {
                    OnLetterCollected(letters[0], this.Player, letterCount);
                    letters.Remove(letters[0]);
                }

            }

            else if (short_game) // Letters in random order
            {
                for (int i = 0; i < letters.Count; ++i)
                {
                    letter = letters[i];

                    letter.Update(gameTime);

                    if (letters[i].BoundingCircle.Intersects(this.Player.BoundingRectangle))
                    {
                        // The post-decrement removes letters[i] and steps i back, so the loop's
                        // ++i checks the element that moved into that slot instead of skipping it.
                        letters.Remove(letters[i--]);

                        OnLetterCollected(letter, this.Player, letterCount);
                    }
                }
            }
        }
        /// <summary>
        /// c is the count before any increment, and +1 makes it 1-based. In the long game a count
        /// of 0 voices "A" and then becomes 1. In the short game the count is not changed here, so
        /// every letter in a level voices letterCount + 1.
        /// </summary>
        private void OnLetterCollected(Letter letter, Player collectedBy, int c)
        {
            if (long_game)
                letterCount++;

            letter.OnCollected(collectedBy, c + 1);
        }
        /// <summary>
        /// Enemy contact only drives the left motor here.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            foreach (Enemy enemy in enemies)
            {
                enemy.Update(gameTime);

                if (enemy.BoundingRectangle.Intersects(this.Player.BoundingRectangle))
                {
                    if (!touchEnemy)
                    {
                        touchEnemy = true;
                        leftMotor = true;

                        boundCounter = 0.0f;
                    }
                }
                else
                {
                    // This is the non-intersecting branch, so the test always holds.
                    if (!enemy.BoundingRectangle.Intersects(this.Player.BoundingRectangle))
                    {
                        boundCounter += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        if (boundCounter >= 3.0f)
                        {
                            touchEnemy = false;

                            leftMotor = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Updates both the grass tiles and the exit animation, since both are in animatedTiles.
        /// </summary>
        private void UpdateGrassTile(GameTime gameTime)
        {
            foreach (AnimatedTile tile in animatedTiles)
                tile.Update(gameTime);
        }
        private void OnPlayerKilled(Enemy killedBy)
        {
            this.Player.OnKilled(killedBy);
        }
        private void OnExitReached()
        {
            // The long game needs enough letters and resets the shared count for a new round. If
            // there are too few, nothing happens, and the player can keep collecting.
            if (letterCount >= letterCountMode && long_game)
            {
                AudioManager.PlayCue("wonTheGame");

                this.reachedExit = true;

                letterCount = 0;

                this.Player.OnReachedExit();
            }
            else if (short_game)
            {
                AudioManager.PlayCue("wonTheGame");

                // In the short game the count goes up once per level cleared. Because it is
                // static, it chooses the letter voiced in the next level.
                letterCount++;

                this.reachedExit = true;

                this.Player.OnReachedExit();
            }
        }
        public void StartNewLife()
        {
            // The player goes back to the '1' tile's bottom centre. timeRemaining is not changed
            // here.
            this.Player.Reset(start);

            // The count goes back to where the level began, and the letters already collected
            // are put back, so they must be collected again.
            letterCount = startLetterCount;
            letters = new List<Letter>(startLetters);
        }

        // Draw
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // First batch in screen space: layers 0 to 4, with the water layers offset by their
            // bounce. ScrollCamera runs only after this batch, so these layers use the previous
            // frame's camera position.
            spriteBatch.Begin();
            {
                layers[0].Draw(spriteBatch, cameraPositionX, cameraPositionY);

                layers[1].Draw(spriteBatch, cameraPositionX, cameraPositionY + bounce1);

                layers[2].Draw(spriteBatch, cameraPositionX, cameraPositionY + bounce2);

                layers[3].Draw(spriteBatch, cameraPositionX, cameraPositionY + bounce3);

                layers[EntityLayer].Draw(spriteBatch, cameraPositionX, cameraPositionY);
            }
            spriteBatch.End();
            ScrollCamera(spriteBatch.GraphicsDevice.Viewport);
            // Translating by the negative camera position maps the world pixel at the camera
            // corner to the screen origin.
            Matrix cameraTransform = Matrix.CreateTranslation(-cameraPositionX, -cameraPositionY, 0.0f);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, cameraTransform);
            {
                DrawTiles(spriteBatch);
                this.Player.Draw(gameTime, spriteBatch);
            }
            spriteBatch.End();
            // Layer 5 is drawn in screen space over the tiles and player, but under the enemies,
            // animations and letters drawn next.
            spriteBatch.Begin();
            {
                layers[5].Draw(spriteBatch, cameraPositionX, cameraPositionY);
            }
            spriteBatch.End();
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, cameraTransform);
            {
                foreach (Enemy enemy in enemies)
                    enemy.Draw(gameTime, spriteBatch);

                foreach (AnimatedTile tile in animatedTiles)
                    tile.Draw(gameTime, spriteBatch);

                foreach (Letter letter in letters)
                    letter.Draw(gameTime, spriteBatch);
            }
            spriteBatch.End();
        }
        private void DrawTiles(SpriteBatch spriteBatch)
        {
            // The camera's tile column. With hypothetical numbers, a camera X of 100 and tiles 40
            // wide give left 2; an 800-pixel viewport adds 20 columns, and the inclusive loop
            // draws 21 columns so that partly visible edge tiles appear.
            int left = (int)Math.Floor(cameraPositionX / Tile.Width);
            // The visible span is the viewport size in tiles, starting from the camera's
            // tile. The clamp keeps it inside the grid. left and top stay at 0 or above, because
            // ScrollCamera clamps the camera there.
            int right = left + spriteBatch.GraphicsDevice.Viewport.Width / Tile.Width;
            right = Math.Min(right, Width - 1);

            int top = (int)Math.Floor(cameraPositionY / Tile.Height);
            int bottom = top + spriteBatch.GraphicsDevice.Viewport.Height / Tile.Height;
            bottom = Math.Min(bottom, Height - 1);

            for (int y = top; y <= bottom; ++y)
            {
                for (int x = left; x <= right; ++x)
                {
                    Texture2D texture = tiles[x, y].Texture;
                    if (texture != null)
                    {
                        // Converts the grid cell to a pixel position.
                        var position = new Vector2(x, y) * Tile.Size;
                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the player inside a dead zone: the middle 30% of the width, and from 30% below the
        /// top to 10% above the bottom. When the player leaves it, the camera moves just enough to
        /// put them back on the margin. For example, an 800-pixel view with the camera at 0 has
        /// margins at 280 and 520, so a player at X 600 moves the camera to 80.
        /// </summary>
        private void ScrollCamera(Viewport viewport)
        {
            float marginTop = (cameraPositionY + viewport.Height * 0.3f);
            float marginBottom = (cameraPositionY + viewport.Height - (viewport.Height * 0.1f));
            float ViewMargin = viewport.Width * 0.35f;
            float marginLeft = cameraPositionX + ViewMargin;
            float marginRight = (cameraPositionX + viewport.Width) - ViewMargin;
            float cameraMovementX = 0.0f;
            float cameraMovementY = 0.0f;

            if (Player.Position.X < marginLeft)
                cameraMovementX = Player.Position.X - marginLeft;
            else if (Player.Position.X > marginRight)
                cameraMovementX = Player.Position.X - marginRight;

            if (Player.Position.Y < marginTop)
                cameraMovementY = Player.Position.Y - marginTop;
            else if (Player.Position.Y > marginBottom)
                cameraMovementY = Player.Position.Y - marginBottom;

            // The largest X that still keeps the view inside the level; the clamp below stops
            // scrolling past either end.
            float maxCameraPositionX = Tile.Width * Width - viewport.Width;

            cameraPositionX = MathHelper.Clamp(cameraPositionX + cameraMovementX, 0.0f, maxCameraPositionX);

            float maxCameraPositionY = Tile.Size.Y * Height - viewport.Height;

            cameraPositionY = MathHelper.Clamp(cameraPositionY + cameraMovementY, 0.0f, maxCameraPositionY);
        }
        #region Get and Set
        public Vector2 Start
        {
            get { return start; }
        }
        public bool LeftMotor
        {
            get { return leftMotor; }
            set { leftMotor = value; }
        }

        public bool RightMotor
        {
            get { return rightMotor; }
            set { rightMotor = value; }
        }

        public bool SoundMuted
        {
            get { return soundMuted; }
            set { soundMuted = value; }
        }

        /// <summary>
        /// Letter draws and voices a bubble only when one of these two is set, and Abc_Game wins if
        /// both are set.
        /// </summary>
        public bool Abc_Game
        {
            get { return abc_Game; }
            set { abc_Game = value; }
        }

        public bool Num_Game
        {
            get { return num_Game; }
            set { num_Game = value; }
        }
        /// <summary>
        /// If neither is set, UpdateLetter skips the letters and OnExitReached accepts no exit.
        /// </summary>
        public bool Short_Game
        {
            get { return short_game; }
            set { short_game = value; }
        }
        public bool Long_Game
        {
            get { return long_game; }
            set { long_game = value; }
        }
        #endregion


        public TimeSpan TimeRemaining
        {
            get { return timeRemaining; }
            set { timeRemaining = value; }
        }

        /// <summary>
        /// Letter loads its textures through this, so they are unloaded with the level.
        /// </summary>
        public ContentManager Content
        {
            get { return content; }
        }
    }

}
