/*
 * Drives the main menu by feeding GameFixture one InputState per frame. Up and down wrap round the
 * rows, left and right step the four game modes into the ScreenManager flags, X mutes, A acts on
 * the selected row, and Back or the exit row asks the program to close. Drawn frames are sampled
 * at fixed pixels to check the colors of rows and icons. The last test calls InputState directly
 * to pin down the new-press rule that every menu action relies on.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Alphabet_Sub_360
{
    [Collection("Game")]
    public class MenuTests
    {
        GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// The menu is shown with no controlling player, so any pad may drive it.
        /// </summary>
        MainMenuScreen ShowMenu()
        {
            MainMenuScreen menu = new MainMenuScreen();
            game.Show(null, new BackgroundScreen(), menu);
            return menu;
        }

        /// <summary>
        /// One frame in which the given buttons are newly down on pad One.
        /// </summary>
        void Press(GameScreen screen, params Buttons[] buttons)
        {
            game.Frame(screen, GameFixture.Press(PlayerIndex.One, buttons));
        }

        [Fact]
        public void StartPutsTheMainMenuOnScreenWithItsMusic()
        {
            GameScreen[] start = game.StartScreens;
            Assert.IsType<BackgroundScreen>(start[0]);
            Assert.IsType<MainMenuScreen>(start[1]);
            Assert.Null(start[1].ControllingPlayer);

            MainMenuScreen menu = ShowMenu();
            Assert.True(GameFixture.Field<Cue>(menu, "musicCue").IsPlaying);
            // Forty frames are run before drawing, and the pixels are sampled after that.
            game.RunFrames(40);
            Color[] pixels = game.Draw();

            // Row 1 shows letters-long in green, with the sound icon below it, then the
            // instructions row in blue and, in trial, the orange trial exit row.
            Color mode = GameFixture.At(pixels, 640, 275);
            Assert.True(mode.G > 150 && mode.R < 100, mode.ToString());
            Color rightArrow = GameFixture.At(pixels, 430, 275);
            Assert.True(rightArrow.G > rightArrow.R && rightArrow.G > 20, rightArrow.ToString());
            Assert.Equal(new Color(250, 250, 80), GameFixture.At(pixels, 470, 341));
            Assert.Equal(new Color(90, 160, 220), GameFixture.At(pixels, 640, 401));
            Assert.Equal(new Color(230, 150, 40), GameFixture.At(pixels, 640, 464));
        }

        [Fact]
        public void UpAndDownWrapRoundTheThreeRows()
        {
            MainMenuScreen menu = ShowMenu();

            // Rows run from 0 to 2 and wrap: up from 0 gives 2 and down from 2 gives 0. The left
            // stick counts like the D-pad.
            Press(menu, Buttons.DPadUp);
            Assert.Equal(2, GameFixture.Field<int>(menu, "selectedEntry"));
            Press(menu, Buttons.DPadDown);
            Assert.Equal(0, GameFixture.Field<int>(menu, "selectedEntry"));
            Press(menu, Buttons.LeftThumbstickDown);
            Assert.Equal(1, GameFixture.Field<int>(menu, "selectedEntry"));
        }

        [Fact]
        public void LeftAndRightStepTheModesAndStopAtEitherEnd()
        {
            MainMenuScreen menu = ShowMenu();
            ScreenManager screens = game.Screens;

            // Modes 0 to 3 are letters long, letters short, numbers long and numbers short. Each
            // mode sets two of the four flags and clears the other two.
            Press(menu, Buttons.DPadRight);
            Assert.True(screens.ABC_GAME && screens.SHORT_GAME && !screens.NUM_GAME && !screens.LONG_GAME);
            Press(menu, Buttons.DPadRight);
            Assert.True(screens.NUM_GAME && screens.LONG_GAME && !screens.ABC_GAME && !screens.SHORT_GAME);
            // The fourth press right finds mode 3 already selected and leaves it there.
            Press(menu, Buttons.DPadRight);
            Press(menu, Buttons.DPadRight);
            Assert.Equal(3, GameFixture.Field<int>(menu, "gameMode"));
            Assert.True(screens.NUM_GAME && screens.SHORT_GAME);

            // Left and right change nothing away from row 1.
            Press(menu, Buttons.DPadDown);
            Press(menu, Buttons.DPadLeft);
            Assert.Equal(3, GameFixture.Field<int>(menu, "gameMode"));
            Press(menu, Buttons.DPadUp);

            // Of four presses left from mode 3, three reach 0 and the fourth changes nothing.
            for (int i = 0; i < 4; i++)
                Press(menu, Buttons.DPadLeft);
            Assert.Equal(0, GameFixture.Field<int>(menu, "gameMode"));
            Assert.True(screens.ABC_GAME && screens.LONG_GAME && !screens.NUM_GAME && !screens.SHORT_GAME);
        }

        [Fact]
        public void XTogglesMuteAndTheIconFollows()
        {
            MainMenuScreen menu = ShowMenu();
            game.RunFrames(40);

            // Once muted, the sound icon at (470, 341) turns grey.
            Press(menu, Buttons.X);
            Assert.True(game.Screens.SoundMuted);
            Assert.Equal(new Color(110, 110, 110), GameFixture.At(game.Draw(), 470, 341));

            Press(menu, Buttons.X);
            Assert.False(game.Screens.SoundMuted);
        }

        [Fact]
        public void AOnTheInstructionsRowShowsThemAndBHidesThem()
        {
            MainMenuScreen menu = ShowMenu();
            game.RunFrames(40);

            // Down moves to row 1, the instructions row.
            Press(menu, Buttons.DPadDown);
            Press(menu, Buttons.A);
            Assert.True(GameFixture.Field<bool>(menu, "showInstructions"));
            Assert.Equal(new Color(240, 230, 200), GameFixture.At(game.Draw(), 640, 500));

            Press(menu, Buttons.B);
            Assert.False(GameFixture.Field<bool>(menu, "showInstructions"));
            // B closes the instructions within the same menu, and exactly one MainMenuScreen is
            // left on the stack.
            Assert.Single(game.Screens.GetScreens().OfType<MainMenuScreen>());
        }

        [Fact]
        public void AOnThePlayRowLoadsTheGameForThePlayerWhoPressed()
        {
            MainMenuScreen menu = ShowMenu();

            Press(menu, Buttons.DPadRight);
            // Pad Two presses A, so the loaded game belongs to Two. Mode 1 gives a short game.
            game.Frame(menu, GameFixture.Press(PlayerIndex.Two, Buttons.A));
            Assert.IsType<LoadingScreen>(game.Screens.GetScreens().Last());

            // After 60 frames the loading screen has been replaced, and TheGame is the only screen
            // left.
            game.RunFrames(60);
            GameScreen[] screens = game.Screens.GetScreens();
            TheGame theGame = Assert.IsType<TheGame>(Assert.Single(screens));
            Assert.Equal(PlayerIndex.Two, theGame.ControllingPlayer);
            Assert.True(GameFixture.Field<Level>(theGame, "level").Short_Game);
        }

        [Fact]
        public void ExitRowAndBackCloseTheProgram()
        {
            MainMenuScreen menu = ShowMenu();

            // Up from row 0 wraps to row 2, the exit row.
            Press(menu, Buttons.DPadUp);
            Press(menu, Buttons.A);
            Assert.True(game.TakeExit());

            Press(menu, Buttons.Back);
            Assert.True(game.TakeExit());

            // B on the menu does not ask the program to close.
            Press(menu, Buttons.B);
            Assert.False(game.TakeExit());
        }

        [Fact]
        public void InputStateCountsOnlyTheFrameAButtonGoesDown()
        {
            InputState input = GameFixture.Press(PlayerIndex.Three, Buttons.A);
            PlayerIndex player;

            // No controlling player: any pad, and the one that pressed is reported.
            Assert.True(input.IsMenuSelect(null, out player));
            Assert.Equal(PlayerIndex.Three, player);
            Assert.False(input.IsMenuSelect(PlayerIndex.One, out player));
            // When nothing matches, the out value is still set, here to Four, so it means
            // something only when the call returns true.
            Assert.False(input.IsMenuCancel(null, out player));
            Assert.Equal(PlayerIndex.Four, player);

            // Held from the last frame, it is no new press.
            input.LastGamePadStates[2] = input.CurrentGamePadStates[2];
            Assert.False(input.WasAPressed(PlayerIndex.Three));
        }
    }
}
