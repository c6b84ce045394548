using System;
using Microsoft.Xna.Framework;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// One row of a MenuScreen. MenuScreen draws the rows itself from its button images, so an
    /// entry only carries what happens when it is chosen.
    /// </summary>
    class MenuEntry
    {
        #region Events

        /// <summary>
        /// Raised when the entry is chosen.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        #endregion

        #region Update

        /// <summary>
        /// The rows are still images, so there is nothing to step here.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
        }

        #endregion
    }
}
