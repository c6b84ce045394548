/*
 * A base menu screen that loads its button art and menu music, reads gamepad input to move a
 * selection and pick one of four game modes, and draws fixed button images rather than the text of
 * its MenuEntry list. LoadContent runs first and fills the texture fields and starts the music
 * cue, and HandleInput, Update and Draw then share selectedEntry, gameMode and showInstructions.
 * HandleInput writes gameMode into the ScreenManager's ABC_GAME, NUM_GAME, LONG_GAME and
 * SHORT_GAME flags every call. Update pauses and resumes the cue as the screen loses and regains
 * activity, and Draw picks images from selectedEntry, gameMode, the mute flag and trial mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Background drawn centred on the viewport behind the buttons; its size is also used as
        /// the origin when the instructions image is drawn.
        /// </summary>
        Texture2D menuOverlay;
        Texture2D firstButton;
        Texture2D secondButton;
        Texture2D thirdButton;
        Texture2D fourthButton;
        /// <summary>
        /// Drawn in the fourth row instead of fourthButton when Guide.IsTrialMode is true.
        /// </summary>
        Texture2D fourthButtonT;
        Texture2D instructions;
        Texture2D SoundsOn;
        Texture2D SoundsOff;

        /// <summary>
        /// These four images fill the first row, one per gameMode: firstButton_1 for 0,
        /// firstButton_2 for 1, secondButton_1 for 2, secondButton_2 for 3.
        /// </summary>
        Texture2D firstButton_1;
        Texture2D firstButton_2;
        Texture2D secondButton_1;
        Texture2D secondButton_2;
        Texture2D startButton;

        /// <summary>
        /// Arrow overlays for the first row while entry 0 is selected: button_right at mode 0,
        /// button_left at mode 3 and button_both at modes 1 and 2, matching the directions
        /// HandleInput still allows.
        /// </summary>
        Texture2D button_right;
        Texture2D button_left;
        Texture2D button_both;

        /// <summary>
        /// Highlight drawn over the second or third row when entry 1 or 2 is selected.
        /// </summary>
        Texture2D selectButtonOne;

        /// <summary>
        /// Assigned in LoadContent only if the screen is active then; Update pauses and resumes
        /// this same cue.
        /// </summary>
        Cue musicCue;
        /// <summary>
        /// Filled by derived classes through MenuEntries; HandleInput wraps selectedEntry over its
        /// Count and OnSelectEntry indexes it.
        /// </summary>
        readonly List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Index of the highlighted entry; entries 0, 1 and 2 also decide what Draw highlights and
        /// which overlays appear.
        /// </summary>
        int selectedEntry = 0;
        string menuTitle;
        
        /// <summary>
        /// Counter moved in step with selectedEntry but wrapped separately, kept in 0 to 3 by the
        /// checks in HandleInput.
        /// </summary>
        int soundCue = 0;
        /// <summary>
        /// Set whenever the screen is inactive so Update knows to resume the cue once the screen
        /// becomes active again.
        /// </summary>
        bool WePausedMusic = false;
        /// <summary>
        /// While true Draw shows only the instructions image; set by selecting entry 1 and cleared
        /// by B.
        /// </summary>
        bool showInstructions = false;
        /// <summary>
        /// Mode picked with left and right on entry 0, held in 0 to 3 and translated into the
        /// ScreenManager mode flags.
        /// </summary>
        int gameMode = 0;

        #endregion

        #region Properties


        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // Transition times feed the base class's TransitionPosition, which Draw uses to slide
            // the menu in over half a second and out over a tenth.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
           
            
            TransitionOffTime = TimeSpan.FromSeconds(0.1);
        }

        public override void LoadContent()
        {
            // All textures come from the game's shared ContentManager.
            ContentManager c = ScreenManager.Game.Content;

            firstButton = c.Load<Texture2D>("Images\\Buttons\\firstButton");
            // secondButton takes the asset named thirdButton and thirdButton the asset named
            // secondButton; Draw uses thirdButton for the second row under the mode images.
            secondButton = c.Load<Texture2D>("Images\\Buttons\\thirdButton");
            thirdButton = c.Load<Texture2D>("Images\\Buttons\\secondButton");
            fourthButton = c.Load<Texture2D>("Images\\Buttons\\fourthButton");
            fourthButtonT = c.Load<Texture2D>("Images\\Buttons\\trialExit");
            firstButton_1 = c.Load<Texture2D>("Images\\Buttons\\firstButton1");

            // secondButton_1 and secondButton_2 take the firstButton3 and firstButton4 assets, the
            // mode 2 and 3 images.
            secondButton_1 = c.Load<Texture2D>("Images\\Buttons\\firstButton3");
            firstButton_2 = c.Load<Texture2D>("Images\\Buttons\\firstButton2");
            secondButton_2 = c.Load<Texture2D>("Images\\Buttons\\firstButton4");
            startButton = c.Load<Texture2D>("Images\\Buttons\\startButton");
            SoundsOn = c.Load<Texture2D>("Images\\Buttons\\xMute");
            SoundsOff = c.Load<Texture2D>("Images\\Buttons\\xPlay");
            button_right = c.Load<Texture2D>("Images\\Buttons\\buttonu");
            button_left = c.Load<Texture2D>("Images\\Buttons\\buttond");
            button_both = c.Load<Texture2D>("Images\\Buttons\\buttonm");
            instructions = c.Load<Texture2D>("Images\\Buttons\\InstB");
            selectButtonOne = c.Load<Texture2D>("Images\\Buttons\\selectButton");

            menuOverlay = c.Load<Texture2D>("Images\\MenuBackgroundOverlay");

            // Blocks the calling thread for 500 milliseconds before the music is started.
            Thread.Sleep(500);

            // Music starts only if the screen is already active when content loads.
            if (IsActive)
            {
                musicCue = AudioManager.GetCue("Menu_Music");
                musicCue.Play();


            }
            // Each load of a menu screen clears the shared mute flag, so sound starts unmuted.
            ScreenManager.SoundMuted = false;
        }
        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            
            
            
            // Filled by the select and cancel queries with the player who actually pressed, which
            // matters when ControllingPlayer is null.
            PlayerIndex playerIndex;



            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Wraps upward past the top: with three entries, 0 goes to -1 and then to 2.
                selectedEntry--;
                soundCue--;
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
                // IsMenuUp is still true this frame, so a soundCue of -1 becomes 3; the down check
                // only fires if down was also newly pressed in the same frame.
                if (input.IsMenuUp(ControllingPlayer) && soundCue == -1)
                    soundCue = 3;
                if (input.IsMenuDown(ControllingPlayer) && soundCue == -1)
                    soundCue = 0;

                
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                // Wraps downward past the bottom: with three entries, 2 goes to 3 and then to 0.
                selectedEntry++;
                soundCue++;
                if (selectedEntry > menuEntries.Count - 1)
                    selectedEntry = 0;
                // Mirrors the up branch: soundCue reaching 4 becomes 0 when down is pressed, or 3
                // if up was also newly pressed this frame.
                if (input.IsMenuUp(ControllingPlayer) && soundCue == 4)
                    soundCue = 3;
                if (input.IsMenuDown(ControllingPlayer) && soundCue == 4)
                    soundCue = 0;
                
            }
            // Left and right act only on entry 0 and clamp gameMode to 0..3 without wrapping.
            // Right stops at 3 and left stops at 0.
            if (input.IsMenuRight(ControllingPlayer))
            {
                if (selectedEntry == 0)
                {
                    // Example: gameMode 2 becomes 3; at 3 the range check fails and it stays 3.
                    if (gameMode >= 0 && gameMode <= 2)
                        gameMode++;
                }
            }
            if (input.IsMenuLeft(ControllingPlayer))
            {
                if (selectedEntry == 0)
                {
                    // Example: gameMode 1 becomes 0; at 0 the check fails and it stays 0.
                    if (gameMode <= 3 && gameMode >= 1)
                        gameMode--;

                }
            }
            // These flags are rewritten from gameMode on every input frame, so exactly one of
            // ABC_GAME or NUM_GAME and exactly one of LONG_GAME or SHORT_GAME is true: 0 letters
            // long, 1 letters short, 2 numbers long, 3 numbers short.
            if (gameMode == 0)
            {
                ScreenManager.ABC_GAME = true;
                ScreenManager.LONG_GAME = true;
                ScreenManager.NUM_GAME = false;
                ScreenManager.SHORT_GAME = false;
            }
            if (gameMode == 1)
            {
                ScreenManager.ABC_GAME = true;
                ScreenManager.LONG_GAME = false;
                ScreenManager.NUM_GAME = false;
                ScreenManager.SHORT_GAME = true;
            }
            if (gameMode == 2)
            {
                ScreenManager.ABC_GAME = false;
                ScreenManager.LONG_GAME = true;
                ScreenManager.NUM_GAME = true;
                ScreenManager.SHORT_GAME = false;
            }
            if (gameMode == 3)
            {
                ScreenManager.ABC_GAME = false;
                ScreenManager.LONG_GAME = false;
                ScreenManager.NUM_GAME = true;
                ScreenManager.SHORT_GAME = true;
            }
            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Entry 1 opens the instructions inside this screen instead of calling
                // OnSelectEntry; the inner query reads the same stored states, so it gives the
                // same answer within the frame.
                if (selectedEntry == 1)
                {
                    if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                        showInstructions = true;
                }
                else
                {
                // Every entry but 1 goes through OnSelectEntry, followed by the confirm sound.
                OnSelectEntry(selectedEntry, playerIndex);
                 AudioManager.PlayCue("Menu_SFX_Confirm");
                }
            }

            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Cancel is the Back button; B is read separately below to close the instructions.
                OnCancel(playerIndex);
                AudioManager.PlayCue("Menu_SFX_Confirm");
            }
           
            // Input above is still handled while instructions are shown, so the selection and mode
            // can change behind the image.
            if (showInstructions)
            {
                if (input.WasBPressed(ControllingPlayer))
                    showInstructions = false;
            }

            // X toggles the shared ScreenManager.SoundMuted; Draw reads it to choose between
            // SoundsOn and SoundsOff.
            if (input.WasXPressed(ControllingPlayer))
            {
                // flip the sound mute flag
                if (ScreenManager.SoundMuted == true)
                    ScreenManager.SoundMuted = false;
                else if (ScreenManager.SoundMuted == false)
                    ScreenManager.SoundMuted = true;
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
           
            // Indexes by the selectedEntry field rather than the entryIndex argument; HandleInput
            // passes selectedEntry, so both agree on that path.
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);

        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // ExitScreen is the base class's exit, which the transition times set in the
            // constructor apply to.
            ExitScreen();

        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            // Unwraps the event arguments so this can be attached as a MenuEntry event handler.
            OnCancel(e.PlayerIndex);
        }


        #endregion

        #region Update and Draw
        /// <summary>
        /// Allows the screen to run logic, such as updating the transition position.
        /// Unlike HandleInput, this method is called regardless of whether the screen
        /// is active, hidden, or in the middle of a transition.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {

            // The base update runs first so IsActive and the transition state are current for the
            // code below.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // An entry counts as selected only while this screen is active, so a covered menu
                // shows none selected.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
            // While inactive the flag is set every frame and the cue is paused if it is playing.
            if (!IsActive)
            {
                WePausedMusic = true;
                if (musicCue.IsPlaying)
                {
                    musicCue.Pause();
                }
            }
            // On the first active frame after that, the flag is cleared and a paused cue resumes;
            // a cue that had stopped is left alone.
            if (IsActive && WePausedMusic)
            {
                WePausedMusic = false;
                if (musicCue.IsPaused)
                {
                    musicCue.Resume();
                }
            }
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Buttons are centred horizontally with the first row at y 275, and the overlay is
            // centred on the viewport.
            Viewport viewPort = this.ScreenManager.GraphicsDevice.Viewport;

            Vector2 buttonPos = new Vector2(viewPort.Width / 2, 275);
            Vector2 overlayPos = new Vector2(viewPort.Width / 2, viewPort.Height / 2);

            // Squaring TransitionPosition eases the slide: at 0.5 the offset is 0.25, moving
            // buttons 64 pixels left while coming on and 128 while going off.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == Alphabet_Sub_360.ScreenState.TransitionOn)
            {
                // Coming on, buttons and overlay move together; going off, the buttons slide twice
                // as far as the overlay.
                buttonPos.X -= transitionOffset * 256;
                overlayPos.X -= transitionOffset * 256;
            }
            else
            {
                buttonPos.X -= transitionOffset * 512;
                overlayPos.X -= transitionOffset * 256;
            }

            // A single Begin and End pair wraps every draw call below, in both the menu and
            // instructions branches.
            spriteBatch.Begin();

            if (showInstructions == false)
            {
                spriteBatch.Draw
                (
                    menuOverlay,
                    overlayPos,
                    null,
                    Color.White,
                    0.0f,
                    new Vector2(menuOverlay.Width / 2, menuOverlay.Height / 2),
                    1.0f,
                    SpriteEffects.None,
                    0.0f
                );

                // First row: one image per gameMode, with an arrow overlay drawn on top only while
                // entry 0 is selected.
                if (gameMode == 0)
                {
                    spriteBatch.Draw
                    (
                        firstButton_1,
                        buttonPos,
                        null,
                        Color.White,
                        0.0f,
                        new Vector2(firstButton_1.Width / 2, firstButton_1.Height / 2),
                        1.0f,
                        SpriteEffects.None,
                        0.0f
                    );
                    if (selectedEntry == 0)
                    {
                        spriteBatch.Draw
                        (
                            button_right,
                            buttonPos,
                            null,
                            Color.White,
                            0.0f,
                            new Vector2(button_right.Width / 2, button_right.Height / 2),
                            1.0f,
                            SpriteEffects.None,
                            0.0f
                        );
                    }
                }
                else if (gameMode == 1)
                {
                    spriteBatch.Draw
                    (
                        firstButton_2,
                        buttonPos,
                        null,
                        Color.White,
                        0.0f,
                        new Vector2(firstButton_2.Width / 2, firstButton_2.Height / 2),
                        1.0f,
                        SpriteEffects.None,
                        0.0f
                    );
                    if (selectedEntry == 0)
                    {
                        spriteBatch.Draw
                        (
                            button_both,
                            buttonPos,
                            null,
                            Color.White,
                            0.0f,
                            new Vector2(button_both.Width / 2, button_both.Height / 2),
                            1.0f,
                            SpriteEffects.None,
                            0.0f
                        );
                    }               
                }
                else if (gameMode == 2)
                {
                    spriteBatch.Draw
                    (
                        secondButton_1,
                        buttonPos,
                        null,
                        Color.White,
                        0.0f,
                        new Vector2(secondButton_1.Width / 2, secondButton_1.Height / 2),
                        1.0f,
                        SpriteEffects.None,
                        0.0f
                    );
                    if (selectedEntry == 0)
                    {
                        spriteBatch.Draw
                        (
                            button_both,
                            buttonPos,
                            null,
                            Color.White,
                            0.0f,
                            new Vector2(button_both.Width / 2, button_both.Height / 2),
                            1.0f,
                            SpriteEffects.None,
                            0.0f
                        );
                    }               
                }
                else
                {
                    spriteBatch.Draw
                    (
                        secondButton_2,
                        buttonPos,
                        null,
                        Color.White,
                        0.0f,
                        new Vector2(secondButton_2.Width / 2, secondButton_2.Height / 2),
                        1.0f,
                        SpriteEffects.None,
                        0.0f
                    );
                    if (selectedEntry == 0)
                    {
                        spriteBatch.Draw
                        (
                            button_left,
                            buttonPos,
                            null,
                            Color.White,
                            0.0f,
                            new Vector2(button_left.Width / 2, button_left.Height / 2),
                            1.0f,
                            SpriteEffects.None,
                            0.0f
                        );
                    }
                }
                // Later rows sit below the first by multiples of firstButton's height plus a small
                // gap: if it is 60 tall, rows two, three and four fall at 341, 401 and 464.
                spriteBatch.Draw
                (
                    thirdButton,
                    buttonPos + new Vector2(0, 6 + firstButton.Height * 2),
                    null,
                    Color.White,
                    0.0f,
                    new Vector2(firstButton.Width / 2, firstButton.Height / 2),
                    1.0f,
                    SpriteEffects.None,
                    0.0f
                );

                // In trial mode the fourth row shows the trial image in place of the normal fourth
                // button.
                if (Guide.IsTrialMode == true)
                {
                    spriteBatch.Draw
                    (
                       fourthButtonT,
                       buttonPos + new Vector2(0, 9 + firstButton.Height * 3),
                       null,
                       Color.White,
                       0.0f,
                       new Vector2(firstButton.Width / 2, firstButton.Height / 2),
                       1.0f,
                       SpriteEffects.None,
                       0.0f
                   );
                }
                else
                {
                    spriteBatch.Draw
                    (
                        fourthButton,
                        buttonPos + new Vector2(0, 9 + firstButton.Height * 3),
                        null,
                        Color.White,
                        0.0f,
                        new Vector2(firstButton.Width / 2, firstButton.Height / 2),
                        1.0f,
                        SpriteEffects.None,
                        0.0f
                    );
                }
                // The mute or play icon appears in the second row only while entry 0 is selected.
                if (selectedEntry == 0)
                {
                    if (ScreenManager.SoundMuted != true)
                        spriteBatch.Draw
                        (
                            SoundsOn,
                            buttonPos + new Vector2(0, 6 + firstButton.Height),
                            null,
                            Color.White,
                            0.0f,
                            new Vector2(firstButton.Width / 2, firstButton.Height / 2),
                            1.0f,
                            SpriteEffects.None,
                            0.0f
                        );
                    else
                        spriteBatch.Draw
                        (
                          SoundsOff,
                          buttonPos + new Vector2(0, 6 + firstButton.Height),
                          null,
                          Color.White,
                          0.0f,
                          new Vector2(firstButton.Width / 2, firstButton.Height / 2),
                          1.0f,
                          SpriteEffects.None,
                          0.0f
                        );
                }
                // Entry 1 highlights the third row and entry 2 the fourth row; entry 0 has no
                // highlight here, only the arrow and sound icon.
                if (selectedEntry == 1)
                {
                    spriteBatch.Draw
                    (
                        selectButtonOne,
                        buttonPos + new Vector2(0, 6 + firstButton.Height * 2),
                        null,
                        Color.White,
                        0.0f,
                        new Vector2(firstButton.Width / 2, firstButton.Height / 2),
                        1.0f,
                        SpriteEffects.None,
                        0.0f
                    );
                }
                if (selectedEntry == 2)
                {
                    spriteBatch.Draw
                    (
                        selectButtonOne,
                        buttonPos + new Vector2(0, 9 + firstButton.Height * 3),
                        null,
                        Color.White,
                        0.0f,
                        new Vector2(firstButton.Width / 2, firstButton.Height / 2),
                        1.0f,
                        SpriteEffects.None,
                        0.0f
                    );
                }

            }
            else
            {
                // The instructions image is drawn with the overlay's centre as its origin, so it
                // lines up with the overlay when both are the same size.
                spriteBatch.Draw
                (
                    instructions,
                    overlayPos,
                    null,
                    Color.White,
                    0.0f,
                    new Vector2(menuOverlay.Width / 2, menuOverlay.Height / 2),
                    1.0f,
                    SpriteEffects.None,
                    0.0f
                );
            }

            // Ends the batch begun above so everything queued is drawn this frame.
            spriteBatch.End();
        }
        
        #endregion
    }
}
