using Microsoft.Xna.Framework;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// The main menu: play in the chosen mode, the instructions, and exit. MenuScreen draws the
    /// rows and handles the instructions row itself.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen()
            : base("Main Menu")
        {
            MenuEntry playGameMenuEntry = new MenuEntry();
            MenuEntry instructionsMenuEntry = new MenuEntry();
            MenuEntry exitMenuEntry = new MenuEntry();

            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(instructionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        /// <summary>
        /// Starts the game in the mode the menu has set, for the player who chose it.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new TheGame());
        }

        /// <summary>
        /// Leaving the main menu closes the program.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ScreenManager.Game.Exit();
        }
    }
}
