using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// One running game for every test: the window, the content, the sound banks and the screens,
    /// as the program starts them.
    /// </summary>
    public class GameFixture : IDisposable
    {
        internal SubGame Game;
        internal ScreenManager Screens;
        internal GameScreen[] StartScreens;
        TimeSpan total = TimeSpan.Zero;

        public GameFixture()
        {
            Game = new SubGame();
            Game.RunOneFrame();
            Screens = Game.Components.OfType<ScreenManager>().First();
            StartScreens = Screens.GetScreens();
        }

        /// <summary>
        /// Whether the program has been asked to close; the request is cleared, so the game goes
        /// on for the next test.
        /// </summary>
        internal bool TakeExit()
        {
            FieldInfo field = typeof(Game).GetField("_shouldExit", BindingFlags.Instance | BindingFlags.NonPublic);
            bool exiting = (bool)field.GetValue(Game);
            field.SetValue(Game, false);
            return exiting;
        }

        public void Dispose()
        {
            Game.Dispose();
        }

        /// <summary>
        /// The next frame's time, one sixtieth of a second on.
        /// </summary>
        public GameTime Tick()
        {
            total += TimeSpan.FromSeconds(1 / 60.0);
            return new GameTime(total, TimeSpan.FromSeconds(1 / 60.0));
        }

        /// <summary>
        /// Runs the screens for a number of frames with no pad input.
        /// </summary>
        internal void RunFrames(int frames)
        {
            for (int i = 0; i < frames; i++)
                Screens.Update(Tick());
        }

        /// <summary>
        /// Gives a screen one frame of pad input, then updates it as the top screen with focus.
        /// </summary>
        internal void Frame(GameScreen screen, InputState input)
        {
            screen.HandleInput(input);
            screen.Update(Tick(), false, false);
        }

        /// <summary>
        /// Takes every screen off and puts the given ones on, as the game's start does.
        /// </summary>
        internal void Show(PlayerIndex? player, params GameScreen[] screens)
        {
            foreach (GameScreen screen in Screens.GetScreens())
                Screens.RemoveScreen(screen);
            foreach (GameScreen screen in screens)
                Screens.AddScreen(screen, player);
        }

        /// <summary>
        /// Picks a mode on the main menu with right presses, and plays it with A.
        /// </summary>
        internal TheGame StartFromMenu(int mode)
        {
            MainMenuScreen menu = new MainMenuScreen();
            Show(null, new BackgroundScreen(), menu);
            // Leaving a game clears the count that every level shares.
            typeof(Level).GetField("letterCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            for (int i = 0; i < mode; i++)
                Frame(menu, Press(PlayerIndex.One, Buttons.DPadRight));
            Frame(menu, Press(PlayerIndex.One, Buttons.A));
            RunFrames(60);
            return (TheGame)Screens.GetScreens().Single();
        }

        internal void Steer(TheGame screen, Vector2 left, Vector2 right, params Buttons[] buttons)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[0] = new GamePadState(left, right, 0, 0, buttons);
            Frame(screen, input);
        }

        internal void Steer(TheGame screen, int frames, params Buttons[] buttons)
        {
            for (int i = 0; i < frames; i++)
                Steer(screen, Vector2.Zero, Vector2.Zero, buttons);
        }

        /// <summary>
        /// Draws the screens into a target and reads back its pixels.
        /// </summary>
        internal Color[] Draw()
        {
            GraphicsDevice device = Game.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, 1280, 720))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                Screens.Draw(Tick());
                device.SetRenderTarget(null);
                Color[] pixels = new Color[1280 * 720];
                target.GetData(pixels);
                return pixels;
            }
        }

        internal static Color At(Color[] pixels, int x, int y)
        {
            return pixels[y * 1280 + x];
        }

        internal static Level LevelOf(TheGame screen)
        {
            return Field<Level>(screen, "level");
        }

        /// <summary>
        /// A frame of input where the given buttons have just gone down on one player's pad.
        /// </summary>
        internal static InputState Press(PlayerIndex player, params Buttons[] buttons)
        {
            InputState input = new InputState();
            input.CurrentGamePadStates[(int)player] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, buttons);
            return input;
        }

        /// <summary>
        /// A private field of one of the game's objects.
        /// </summary>
        internal static T Field<T>(object target, string name)
        {
            FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            if (field == null)
                field = target.GetType().BaseType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            return (T)field.GetValue(target);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
