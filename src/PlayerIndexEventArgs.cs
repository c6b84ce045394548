using System;
using Microsoft.Xna.Framework;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// Event arguments that say which player set the event off.
    /// </summary>
    class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
