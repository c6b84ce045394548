using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Alphabet_Sub_360
{
	/// <summary>
	/// Helper for reading input from keyboard and gamepad. This class tracks both
	/// the current and previous state of both input devices, and implements query
	/// methods for high level input actions such as "move up through the menu"
	/// or "pause the game".
	/// </summary>
	public class InputState
	{
        public bool soundMuted = false;
        public bool sellScreen = true;
		/// <summary>
		/// One slot per PlayerIndex value. Every array here is indexed by (int)PlayerIndex.
		/// </summary>
		public const int MaxInputs = 4;
		public readonly KeyboardState[] CurrentKeyboardStates;
		public readonly GamePadState[] CurrentGamePadStates;
		public readonly KeyboardState[] LastKeyboardStates;
		public readonly GamePadState[] LastGamePadStates;
		public readonly bool[] GamePadWasConnected;
	
		public InputState()
		{
			CurrentKeyboardStates = new KeyboardState[MaxInputs];
			CurrentGamePadStates = new GamePadState[MaxInputs];
		
			LastKeyboardStates = new KeyboardState[MaxInputs];
			LastGamePadStates = new GamePadState[MaxInputs];
			GamePadWasConnected = new bool[MaxInputs];
		}
		/// <summary>
		/// Call once per frame before any query. Copying current into last before reading new state
		/// is what makes a press count as new for exactly one Update.
		/// </summary>
		public void Update()
		{
			for (int i = 0; i < MaxInputs; i++)
			{
				LastKeyboardStates[i] = CurrentKeyboardStates[i];
				LastGamePadStates[i] = CurrentGamePadStates[i];
				CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
				CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
				
				// Keep track of whether a gamepad has ever been
				// connected, so we can detect if it is unplugged.
				if (CurrentGamePadStates[i].IsConnected)
				{
					// Update only ever sets entries to true, so a pad that was seen once stays
					// marked after it disconnects.
					GamePadWasConnected[i] = true;
				}
			}
		}
        /// <summary>
        /// True only on the frame a button goes from up to down, so holding it fires once. With no
        /// controlling player, players One to Four are tried in order and playerIndex is the first
        /// that pressed. If none pressed, playerIndex is left as Four.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			if (controllingPlayer.HasValue)
			{
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;
                // The index relies on PlayerIndex One to Four mapping to 0 to 3, matching
                // MaxInputs.
                int i = (int)playerIndex;
                return (CurrentGamePadStates[i].IsButtonDown(button) &&
                        LastGamePadStates[i].IsButtonUp(button));
			}
            else
            {
                // Accept input from any player.
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
		}
        /// <summary>
        /// A or Start selects. Cancel uses Back, not B.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // The A or Start buttons are a generic "go ahead and do that" 
            // input that we use for activating the selected menu entry.
            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex));
                    
        }
        public bool WasAPressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex));
        }
        public bool WasXPressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.X, controllingPlayer, out playerIndex));

        }
        public bool WasYPressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.Y, controllingPlayer, out playerIndex));

        }
        public bool WasBPressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex));

        }
        //Had to add some for the pause menu
        public bool IsPauseMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex));

        }
        //Had to add some for the trial version
        public bool IsTrialSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            
            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex));

        }
        //Had to add some for the trial version
        public bool IsTrialCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {

            return (IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex));

        }
        public bool IsMenuCancel(PlayerIndex? controllingPlayer,
                                         out PlayerIndex playerIndex)
        {
            // Only Back cancels a menu. B is handled separately by IsBoxCancel and WasBPressed.
            return IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }

        public bool IsBoxCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex);
        }



		/// <summary>
		/// Checks for a "menu up" input action.
		/// </summary>
		public bool IsMenuUp(PlayerIndex? controllingPlayer)
		{
            PlayerIndex playerIndex;

            // Thumbstick directions count as buttons, so pushing the stick registers once until it
            // returns.
            return (IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex));
		}

		/// <summary>
		/// Checks for a "menu down" input action.
		/// </summary>
		public bool IsMenuDown(PlayerIndex? controllingPlayer)
		{
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex));
		}
        /// <summary>
        /// Checks for a "menu right" input action.
        /// </summary>
        public bool IsMenuRight(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex));
        }

        /// <summary>
        /// Checks for a "menu left" input action.
        /// </summary>
        public bool IsMenuLeft(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex));
        }

		/// <summary>
		/// Checks for a "pause the game" input action.
		/// </summary>
		public bool IsPauseGame(PlayerIndex? controllingPlayer)
		{
         
            PlayerIndex playerIndex;

            return 
                    IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
		}
        public bool IsCreditScreen(PlayerIndex? controllingPlayer)
        {
         
            PlayerIndex playerIndex;

            return IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
                
        }
        public bool IsStartSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                    IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex));
        }
        public bool ContinuePressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex));
                    
        }
        public bool ExitPressed(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex));

        }
        public bool RemoveOverlay(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return (IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex));

        }
    }
}
