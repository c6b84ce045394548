/*
 * Plays TheGame after starting it from the menu and checks its overlays: pause, time up, level
 * won, game won, and the trial banner and purchase overlay, each told apart by the pixel at a
 * fixed point. Every way out of play, whether B on an overlay or winning the last level, is
 * expected to land on the background and the main menu with its music playing; AssertBackOnTheMenu
 * checks this. Guide's trial flag is shared by all tests, so the paid-game test puts it back in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Alphabet_Sub_360
{
    [Collection("Game")]
    public class TheGameTests
    {
        /// <summary>
        /// Color of both the pause overlay and the time-up overlay at (640, 360).
        /// </summary>
        static readonly Color PauseGrey = new Color(90, 90, 90);
        /// <summary>
        /// Color of the trial banner at (640, 100), the same orange as the trial exit row in the
        /// menu.
        /// </summary>
        static readonly Color BannerOrange = new Color(230, 150, 40);

        GameFixture game;

        public TheGameTests(GameFixture game)
        {
            this.game = game;
        }

        void Press(TheGame screen, Buttons button)
        {
            game.Frame(screen, GameFixture.Press(PlayerIndex.One, button));
        }

        /// <summary>
        /// Asserts that the screens have gone back to the background and the main menu, with its
        /// music on.
        /// </summary>
        void AssertBackOnTheMenu()
        {
            // Eighty frames give the screens time to change over to the menu.
            game.RunFrames(80);
            GameScreen[] screens = game.Screens.GetScreens();
            Assert.IsType<BackgroundScreen>(screens[0]);
            MainMenuScreen menu = Assert.IsType<MainMenuScreen>(screens[1]);
            Assert.True(GameFixture.Field<Cue>(menu, "musicCue").IsPlaying);
        }

        [Fact]
        public void StartPausesAndFreezesTheLevelAUnpausesAndBLeavesToTheMenu()
        {
            TheGame screen = game.StartFromMenu(0);
            Level level = GameFixture.LevelOf(screen);
            // One push starts the clock before the game is paused.
            game.Steer(screen, 1, Buttons.DPadRight);

            Press(screen, Buttons.Start);
            TimeSpan frozen = level.TimeRemaining;
            // While paused, ten frames of steering leave TimeRemaining unchanged.
            game.Steer(screen, 10, Buttons.DPadRight);
            Assert.Equal(frozen, level.TimeRemaining);
            Assert.Equal(PauseGrey, GameFixture.At(game.Draw(), 640, 360));

            Press(screen, Buttons.A);
            game.Steer(screen, 1, Buttons.DPadRight);
            Assert.True(level.TimeRemaining < frozen);

            // Pulling out the controlling pad pauses too.
            InputState unplugged = new InputState();
            unplugged.GamePadWasConnected[0] = true;
            game.Frame(screen, unplugged);
            Assert.True(GameFixture.Field<bool>(screen, "pauseOverlayActive"));

            Press(screen, Buttons.B);
            Assert.IsType<LoadingScreen>(game.Screens.GetScreens().Last());
            AssertBackOnTheMenu();
        }

        [Fact]
        public void WhenTimeRunsOutAGivesFiveMinutesAndBLeaves()
        {
            TheGame screen = game.StartFromMenu(2);
            Level level = GameFixture.LevelOf(screen);
            game.Steer(screen, 1, Buttons.DPadRight);

            // 0.01 s runs out within one frame, and the clock clamps to zero and brings up the
            // time-up overlay.
            level.TimeRemaining = TimeSpan.FromSeconds(0.01);
            game.Steer(screen, 1, Buttons.DPadRight);
            Assert.Equal(TimeSpan.Zero, level.TimeRemaining);
            Assert.Equal(PauseGrey, GameFixture.At(game.Draw(), 640, 360));

            // A refills the clock to five minutes, so more than 299 s are left after one frame,
            // and the level is not counted as won.
            Press(screen, Buttons.A);
            Assert.True(level.TimeRemaining > TimeSpan.FromSeconds(299));
            Assert.False(level.ReachedExit);

            // With the clock back at zero, B leaves for the menu.
            level.TimeRemaining = TimeSpan.Zero;
            Press(screen, Buttons.B);
            AssertBackOnTheMenu();
        }

        [Fact]
        public void EachWinLoadsTheNextLevelAndTheLastOneEndsOnTheMenu()
        {
            TheGame screen = game.StartFromMenu(0);
            game.Steer(screen, 1, Buttons.DPadRight);

            // Ten levels, indices 0 to 9. Each is won by setting the count to 26 and swimming
            // right from near the edge, and 120 frames then drain the clock.
            for (int index = 0; index < 10; index++)
            {
                Assert.Equal(index, GameFixture.Field<int>(screen, "levelIndex"));
                Level level = GameFixture.LevelOf(screen);
                // A in play is no win, on the last level too.
                Press(screen, Buttons.A);
                Assert.Same(screen, game.Screens.GetScreens().Last());
                level.LetterCount = 26;
                level.Player.Position = new Vector2(1500, 168);
                game.Steer(screen, 120, Buttons.DPadRight);
                Assert.Equal(TimeSpan.Zero, level.TimeRemaining);

                Color overlay = GameFixture.At(game.Draw(), 640, 360);
                // Levels 0 to 8 end on the level-won overlay, while level 9 shows a different one.
                // A from that overlay returns to the menu.
                if (index < 9)
                    Assert.Equal(new Color(60, 180, 90), overlay);
                else
                    Assert.Equal(new Color(250, 210, 60), overlay);
                Press(screen, Buttons.A);
            }
            AssertBackOnTheMenu();
        }

        [Fact]
        public void TheTrialShowsItsBannerAndYTheUnpaidPurchaseOverlay()
        {
            // The game is built directly with the letters-short flags rather than through the
            // menu, so its first load can be read before any Update.
            TheGame screen = new TheGame();
            game.Screens.ABC_GAME = true;
            game.Screens.SHORT_GAME = true;
            game.Screens.LONG_GAME = false;
            game.Screens.NUM_GAME = false;
            game.Show(PlayerIndex.One, screen);

            // The first load is capped, then the full counts come back.
            Assert.Equal(3, GameFixture.Field<int>(screen, "numberOfLevels_LS"));
            game.Steer(screen, 1, Buttons.DPadRight);
            Assert.Equal(26, GameFixture.Field<int>(screen, "numberOfLevels_LS"));
            Assert.Equal(BannerOrange, GameFixture.At(game.Draw(), 640, 100));

            // Y opens the purchase overlay, which also sets the pause flag.
            Press(screen, Buttons.Y);
            Assert.True(GameFixture.Field<bool>(screen, "pauseOverlayActive"));
            Assert.Equal(new Color(240, 120, 160), GameFixture.At(game.Draw(), 640, 360));

            // With no purchase made, A clears both niggleModeOverlay and the pause flag.
            Press(screen, Buttons.A);
            Assert.False(GameFixture.Field<bool>(screen, "niggleModeOverlay"));
            Assert.False(GameFixture.Field<bool>(screen, "pauseOverlayActive"));

            // Y reopens the overlay, and B on it leaves for the menu.
            Press(screen, Buttons.Y);
            Press(screen, Buttons.B);
            AssertBackOnTheMenu();
        }

        [Fact]
        public void APaidGameShowsThePlainExitRowAndNoBanner()
        {
            // Guide.IsTrialMode is shared by every test, so the finally block sets it back to true
            // whatever happens.
            Guide.IsTrialMode = false;
            try
            {
                game.Show(null, new BackgroundScreen(), new MainMenuScreen());
                game.RunFrames(40);
                // In a paid game, the exit row at (640, 464) has its own color instead of the
                // trial orange.
                Assert.Equal(new Color(220, 90, 90), GameFixture.At(game.Draw(), 640, 464));

                TheGame screen = game.StartFromMenu(0);
                game.Steer(screen, 1, Buttons.DPadRight);
                // Without the trial, nothing at (640, 100) is drawn in the banner's orange.
                Assert.NotEqual(BannerOrange, GameFixture.At(game.Draw(), 640, 100));
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void TouchingAnEnemyInPlaySetsTheLeftMotor()
        {
            TheGame screen = game.StartFromMenu(0);
            Level level = GameFixture.LevelOf(screen);
            game.Steer(screen, 1, Buttons.DPadRight);
            Enemy enemy = GameFixture.Field<List<Enemy>>(level, "enemies")[0];

            // Touching the first enemy during the screen's own update sets LeftMotor, as in the
            // direct Level test.
            level.Player.Position = enemy.Position;
            game.Steer(screen, 1, Buttons.DPadRight);
            Assert.True(level.LeftMotor);
        }
    }
}
