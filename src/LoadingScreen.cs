using System;
using Microsoft.Xna.Framework;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// Moves from one set of screens to another: every screen goes off, and once they are all
    /// gone the new screens are added.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        #region Fields

        GameScreen[] screensToLoad;

        #endregion

        #region Initialization

        private LoadingScreen(GameScreen[] screensToLoad)
        {
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Nothing is drawn while loading, so loadingIsSlow changes nothing here.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                                PlayerIndex? controllingPlayer,
                                params GameScreen[] screensToLoad)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            screenManager.AddScreen(new LoadingScreen(screensToLoad), controllingPlayer);
        }

        #endregion

        #region Update

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Once this is the only screen left, the others have all gone.
            if (ScreenManager.GetScreens().Length == 1)
            {
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                    ScreenManager.AddScreen(screen, ControllingPlayer);
            }
        }

        #endregion
    }
}
