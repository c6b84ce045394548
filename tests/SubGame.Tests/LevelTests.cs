/*
 * Checks the Level and the play screen that drives it in two ways: by reaching a real level
 * through the menu with GameFixture.StartFromMenu and steering it with simulated pads, or by
 * building a small level from text rows with Make and calling Update directly with fixture ticks.
 * Private state such as the bubble list, the enemies and the camera offset is read by name through
 * GameFixture.Field. Overlays are told apart by the color of the pixel drawn at (640, 360). All
 * classes in the Game collection share one GameFixture, and LetterCount is shared across Level
 * instances, so tests that change it set it back to zero before they end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Alphabet_Sub_360
{
    [Collection("Game")]
    public class LevelTests
    {
        GameFixture game;

        /// <summary>
        /// xUnit injects the single collection fixture, so game and screen state carry over between
        /// these tests and the other Game-collection classes.
        /// </summary>
        public LevelTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Each string becomes one row of tiles, one character per tile, joined with newlines and
        /// read as ASCII by the Level constructor. ALevelFileNeedsEvenLinesKnownTilesAndOneStart
        /// exercises the loader's checks on row length, unknown characters and the single start
        /// tile.
        /// </summary>
        Level Make(params string[] rows)
        {
            Stream stream = new MemoryStream(Encoding.ASCII.GetBytes(string.Join("\n", rows)));
            return new Level(game.Game.Services, stream, 0);
        }

        /// <summary>
        /// Positions come from float arithmetic, so they are compared within a length of 0.01. The
        /// failure message shows the actual position.
        /// </summary>
        static void Near(Vector2 expected, Vector2 actual)
        {
            Assert.True((expected - actual).Length() < 0.01f, actual.ToString());
        }

        [Fact]
        public void EachModeLoadsItsFirstLevelBehindItsStartOverlay()
        {
            // Letters long, letters short, numbers long, numbers short.
            int[] bubbles = { 26, 3, 20, 3 };
            // Colors of each mode's start overlay at (640, 360), indexed by menu mode in the same
            // order as bubbles.
            Color[] overlays = { new Color(60, 180, 90), new Color(40, 120, 60), new Color(150, 90, 200), new Color(100, 50, 150) };
            for (int mode = 0; mode < 4; mode++)
            {
                TheGame screen = game.StartFromMenu(mode);
                Level level = GameFixture.LevelOf(screen);
                // Modes 0 and 1 are letter games and the even modes are long games, so two flags
                // encode the four menu modes.
                Assert.Equal(mode < 2, level.Abc_Game);
                Assert.Equal(mode % 2 == 0, level.Long_Game);
                Assert.Equal(bubbles[mode], GameFixture.Field<List<Letter>>(level, "letters").Count);
                Assert.Equal(overlays[mode], GameFixture.At(game.Draw(), 640, 360));

                // The clock waits for the first push.
                game.Steer(screen, 5);
                Assert.Equal(TimeSpan.FromMinutes(5), level.TimeRemaining);
                // A single D-pad push starts the clock, and the start overlay gives way to play.
                game.Steer(screen, 2, Buttons.DPadUp);
                Assert.True(level.TimeRemaining < TimeSpan.FromMinutes(5));
                Assert.NotEqual(overlays[mode], GameFixture.At(game.Draw(), 640, 360));
            }
        }

        [Fact]
        public void SticksAndDPadSteerTheSubmarineAndTheCameraFollows()
        {
            TheGame screen = game.StartFromMenu(0);
            Level level = GameFixture.LevelOf(screen);
            Player player = level.Player;
            // (60, 168) is where the first letters-long level puts the player.
            Assert.Equal(new Vector2(60, 168), player.Position);

            // Each call here is one frame, and a full stick moves the submarine 4 units.
            game.Steer(screen, new Vector2(1, 0), Vector2.Zero);
            Near(new Vector2(64, 168), player.Position);
            Assert.True(GameFixture.Field<Cue>(screen, "subMove").IsPlaying);

            // The right stick wins; up on a stick is up on the screen.
            game.Steer(screen, new Vector2(1, 0), new Vector2(0, 1));
            Near(new Vector2(64, 164), player.Position);

            // Under 0.15 is ignored.
            game.Steer(screen, new Vector2(0.14f, 0), Vector2.Zero);
            Near(new Vector2(64, 164), player.Position);

            // A diagonal is no faster.
            game.Steer(screen, 1, Buttons.DPadRight, Buttons.DPadDown);
            // The move is 4 units from where the frame began, not about 5.66 as two full axes
            // added together would give.
            Assert.Equal(4, (player.Position - new Vector2(64, 164)).Length(), 3);

            // The sea floor (row 10) stops it.
            game.Steer(screen, 40, Buttons.DPadDown);
            // Forty frames at 4 units would carry Y from 164 to 324, but it stops at 240.
            Assert.Equal(240, player.Position.Y);

            // The background sways and the bubbles bob.
            float sway = GameFixture.Field<float>(level, "bounce2");
            Letter bubble = GameFixture.Field<List<Letter>>(level, "letters")[0];
            float bob = bubble.Position.Y;
            game.Steer(screen, 10, Buttons.DPadRight);
            Assert.NotEqual(sway, GameFixture.Field<float>(level, "bounce2"));
            Assert.NotEqual(bob, bubble.Position.Y);

            // Two hundred frames right carry the player far enough that, once a frame is drawn,
            // the camera's X offset has moved off zero.
            game.Steer(screen, 200, Buttons.DPadRight);
            game.Draw();
            Assert.True(GameFixture.Field<float>(level, "cameraPositionX") > 0);
        }

        [Fact]
        public void TheLongGameSpeaksByCountAndTheShortGameTheLevelsOwn()
        {
            TheGame screen = game.StartFromMenu(0);
            Level level = GameFixture.LevelOf(screen);
            List<Letter> letters = GameFixture.Field<List<Letter>>(level, "letters");
            // The bubbles are kept in an array before steering, because taken ones leave the list;
            // their L values are read afterwards.
            Letter[] firstThree = letters.Take(3).ToArray();

            // Forty-five frames right from the start collect the first three bubbles of the long
            // letters level, labelled A, B and C in that order.
            game.Steer(screen, 45, Buttons.DPadRight);
            Assert.Equal(3, level.LetterCount);
            Assert.Equal(new[] { "A", "B", "C" }, firstThree.Select(l => GameFixture.Field<string>(l, "L")));

            // Mode 1 is the short letters game. After 60 frames right, the first bubble reads A
            // while LetterCount is still 0.
            screen = game.StartFromMenu(1);
            level = GameFixture.LevelOf(screen);
            Letter first = GameFixture.Field<List<Letter>>(level, "letters")[0];
            game.Steer(screen, 60, Buttons.DPadRight);
            Assert.Equal("A", GameFixture.Field<string>(first, "L"));
            Assert.Equal(0, level.LetterCount);
        }

        [Fact]
        public void EnemiesPatrolAndTouchingOneRumblesUntilThreeSecondsAfter()
        {
            // The A cell gives the level's only enemy, one row below the start and between two
            // walls.
            Level level = Make(
                "#1......#",
                "#....A..#",
                "#########");
            Enemy enemy = GameFixture.Field<List<Enemy>>(level, "enemies")[0];

            // It swims left, turns at the wall and comes back.
            float startX = enemy.Position.X;
            for (int i = 0; i < 30; i++)
                level.Update(game.Tick());
            Assert.True(enemy.Position.X < startX);
            for (int i = 0; i < 120; i++)
                level.Update(game.Tick());
            // After 150 ticks in all, the enemy has turned at the left wall, and direction 1 is
            // the way back.
            Assert.Equal(1, GameFixture.Field<int>(enemy, "direction"));

            // Overlapping the enemy sets LeftMotor in the same Update.
            level.Player.Position = enemy.Position;
            level.Update(game.Tick());
            Assert.True(level.LeftMotor);

            // The player is moved far above the level so that contact ends. After 170 ticks the
            // motor still runs and after 190 it has stopped, which brackets the three seconds
            // named in the test.
            level.Player.Position = new Vector2(level.Player.Position.X, -100);
            for (int i = 0; i < 170; i++)
                level.Update(game.Tick());
            Assert.True(level.LeftMotor);
            for (int i = 0; i < 20; i++)
                level.Update(game.Tick());
            Assert.False(level.LeftMotor);
        }

        [Fact]
        public void GrassAndTheExitStepTheirFramesAsTheLevelPlays()
        {
            // One row holding the start, an open cell, ~ and X. Both animated tiles keep the same
            // two-frame timing.
            Level level = Make("1.~X.");
            List<AnimatedTile> tiles = GameFixture.Field<List<AnimatedTile>>(level, "animatedTiles");

            // Two frames of 0.15 s each, looping.
            for (int i = 0; i < 10; i++)
                level.Update(game.Tick());
            // Ten ticks pass the first 0.15 s boundary, so every tile shows frame 1.
            Assert.All(tiles, t => Assert.Equal(1, GameFixture.Field<AnimationPlayer>(t, "sprite").FrameIndex));
            // Nine more ticks pass 0.30 s, and the index wraps back to 0.
            for (int i = 0; i < 9; i++)
                level.Update(game.Tick());
            Assert.All(tiles, t => Assert.Equal(0, GameFixture.Field<AnimationPlayer>(t, "sprite").FrameIndex));
        }

        [Fact]
        public void CrossingTheRightEdgeWinsAndADrainsToTheNextLevel()
        {
            TheGame screen = game.StartFromMenu(0);
            Level level = GameFixture.LevelOf(screen);
            // One push starts the clock so that the level is live.
            game.Steer(screen, 1, Buttons.DPadUp);

            // Short of all 26 letters, the edge is only a wall.
            level.LetterCount = 25;
            // From 1500, ten frames right end with the player's box flush at 1536, the right edge
            // of this level.
            level.Player.Position = new Vector2(1500, 168);
            game.Steer(screen, 10, Buttons.DPadRight);
            Assert.False(level.ReachedExit);
            Assert.Equal(1536, level.Player.BoundingRectangle.Right);

            // With all 26 bubbles counted, one more frame against the edge is a win.
            level.LetterCount = 26;
            game.Steer(screen, 1, Buttons.DPadRight);
            Assert.True(level.ReachedExit);
            // A hundred idle frames drain the rest of the clock to zero, and the level-won overlay
            // shows.
            game.Steer(screen, 100);
            Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
            Assert.Equal(new Color(60, 180, 90), GameFixture.At(game.Draw(), 640, 360));

            // A on that overlay moves levelIndex to 1 and loads a new Level, whose ReachedExit
            // starts false.
            game.Frame(screen, GameFixture.Press(PlayerIndex.One, Buttons.A));
            Assert.Equal(1, GameFixture.Field<int>(screen, "levelIndex"));
            Assert.False(GameFixture.LevelOf(screen).ReachedExit);
        }

        [Fact]
        public void SinkingBelowTheLastRowDiesAndABringsANewLifeOrBTheMenu()
        {
            TheGame screen = game.StartFromMenu(0);
            Level level = GameFixture.LevelOf(screen);
            // Thirty frames right collect at least one bubble, so that the reset below can be
            // seen.
            game.Steer(screen, 30, Buttons.DPadRight);
            Assert.True(level.LetterCount > 0);

            // A is pressed on every frame, the last one before the death too.
            level.Player.Position = new Vector2(756, 200);
            game.Steer(screen, 30, Buttons.A, Buttons.DPadDown);
            Assert.False(level.Player.IsAlive);
            Assert.Equal(new Color(180, 40, 40), GameFixture.At(game.Draw(), 640, 360));

            // One frame with nothing held releases A, so the next A counts as a new press. A held
            // button is not counted, as InputStateCountsOnlyTheFrameAButtonGoesDown shows.
            game.Steer(screen, 1);
            game.Frame(screen, GameFixture.Press(PlayerIndex.One, Buttons.A));
            Assert.True(level.Player.IsAlive);
            Assert.Equal(level.Start, level.Player.Position);
            // The count starts again, and so do the bubbles already taken.
            Assert.Equal(0, level.LetterCount);
            Assert.Equal(26, GameFixture.Field<List<Letter>>(level, "letters").Count);

            // The player dies a second time, then B on the death overlay leaves, and 80 frames let
            // the screens change over to the menu.
            level.Player.Position = new Vector2(756, 200);
            game.Steer(screen, 30, Buttons.DPadDown);
            game.Frame(screen, GameFixture.Press(PlayerIndex.One, Buttons.B));
            game.RunFrames(80);
            GameScreen[] screens = game.Screens.GetScreens();
            Assert.IsType<BackgroundScreen>(screens[0]);
            Assert.IsType<MainMenuScreen>(screens[1]);
        }

        [Fact]
        public void ALevelFileNeedsEvenLinesKnownTilesAndOneStart()
        {
            // A row of a different length throws a plain Exception. An unknown character, no start
            // tile or two start tiles each throw NotSupportedException.
            Assert.Throws<Exception>(() => Make("1..", "...."));
            Assert.Throws<NotSupportedException>(() => Make("1.?"));
            Assert.Throws<NotSupportedException>(() => Make("..."));
            Assert.Throws<NotSupportedException>(() => Make("1.1"));
        }

        [Fact]
        public void TheLongGameTakesBubblesOnlyInListOrder()
        {
            // Listed column by column: a (above) comes before b.
            Level level = Make(
                "......a.",
                "........",
                "........",
                "1.....b.");
            // The mode flags are set directly on the built level, and the shared count is zeroed
            // so that bubble a is due first.
            level.Long_Game = true;
            level.Abc_Game = true;
            level.LetterCount = 0;
            List<Letter> letters = GameFixture.Field<List<Letter>>(level, "letters");
            Letter a = letters[0];

            // (156, 96) reaches b, but b is second in the list, so it is not taken and both
            // bubbles remain.
            level.Player.Position = new Vector2(156, 96);
            level.Update(game.Tick());
            Assert.Equal(2, letters.Count);

            // (156, 24) reaches a, the first listed bubble: it is taken, b is left alone, a reads
            // A and the count becomes 1.
            level.Player.Position = new Vector2(156, 24);
            level.Update(game.Tick());
            Assert.Same(letters.Single(), letters[0]);
            Assert.Equal("A", GameFixture.Field<string>(a, "L"));
            Assert.Equal(1, level.LetterCount);
        }

        [Fact]
        public void TheShortGameTakesAnyBubbleAndCountsTheExit()
        {
            // Four levels won: the count carries into the next one.
            Make("1..").LetterCount = 4;
            Level level = Make(
                "1.c...c...c.");
            level.Short_Game = true;
            level.Abc_Game = true;
            List<Letter> letters = GameFixture.Field<List<Letter>>(level, "letters");
            Letter last = letters[2];

            // (252, 24) reaches the third c. The short game takes it out of order, and with 4
            // already counted it reads E.
            level.Player.Position = new Vector2(252, 24);
            level.Update(game.Tick());
            Assert.Equal(2, letters.Count);
            Assert.Equal("E", GameFixture.Field<string>(last, "L"));

            // A new life puts the bubble back and keeps the count the level began with.
            level.StartNewLife();
            Assert.Equal(3, GameFixture.Field<List<Letter>>(level, "letters").Count);
            Assert.Equal(4, level.LetterCount);

            // Moving right from (270, 24) crosses the end of the twelve-cell row and wins. The
            // short game counts the win, taking 4 to 5.
            level.Player.Position = new Vector2(270, 24);
            level.Player.movement = new Vector2(1, 0);
            level.Update(game.Tick());
            Assert.True(level.ReachedExit);
            Assert.Equal(5, level.LetterCount);
            level.LetterCount = 0;
        }

        [Fact]
        public void AfterTheExitTheClockDrainsTwoHundredTimesFasterAndStopsAtZero()
        {
            // In a three-cell row, one tick moving right from (60, 24) reaches the exit.
            Level level = Make("1..");
            level.Short_Game = true;
            level.Player.Position = new Vector2(60, 24);
            level.Player.movement = new Vector2(1, 0);
            level.Update(game.Tick());
            Assert.True(level.ReachedExit);
            level.LetterCount = 0;

            // One tick after the win drains 3 s from the clock.
            level.TimeRemaining = TimeSpan.FromSeconds(60);
            level.Update(game.Tick());
            Assert.Equal(TimeSpan.FromSeconds(57), level.TimeRemaining);

            // 2.5 s minus one tick's 3 s would be -0.5 s, but the clock stops at zero instead.
            level.TimeRemaining = TimeSpan.FromSeconds(2.5);
            level.Update(game.Tick());
            Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
        }

        [Fact]
        public void TilesAndTheSidesBlockButTheTopIsOpen()
        {
            Level level = Make(
                "........",
                "........",
                "1.......",
                "....-...");

            // Moving left from the start in column 0 leaves the box's left edge at 0, the side of
            // the level.
            level.Player.movement = new Vector2(-1, 0);
            level.Update(game.Tick());
            Assert.Equal(16, level.Player.BoundingRectangle.Left + 16);

            // From (108, 60), above the '-' tile in the last row, ten frames down stop the player
            // at Y 72.
            level.Player.Position = new Vector2(108, 60);
            for (int i = 0; i < 10; i++)
            {
                level.Player.movement = new Vector2(0, 1);
                level.Update(game.Tick());
            }
            Assert.Equal(72, level.Player.Position.Y);

            // Thirty frames up take the player above Y 0 and it stays alive, so the top edge
            // neither blocks nor kills.
            for (int i = 0; i < 30; i++)
            {
                level.Player.movement = new Vector2(0, -1);
                level.Update(game.Tick());
            }
            Assert.True(level.Player.Position.Y < 0);
            Assert.True(level.Player.IsAlive);
        }
    }
}
