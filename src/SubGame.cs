using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// The game itself: a 1280x720 window, the sound banks, and the screens, starting on the main
    /// menu.
    /// </summary>
    class SubGame : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public SubGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";

            AudioManager.Initialize(this, "Content/Audio/Sounds.xgs", "Content/Audio/Waves.xwb",
                                    "Content/Audio/Sounds.xsb");

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // The menu takes input from any player until one of them starts a game.
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
        }

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }
    }
}
