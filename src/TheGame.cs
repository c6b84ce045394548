/*
 * Runs one play session on the gameplay screen. LoadContent loads the overlay textures, readies
 * the music and movement cues in a paused state and calls LoadNextLevel to build the first Level
 * from a text file chosen by the ScreenManager category flags. Each frame, Update copies those
 * flags onto the level and advances it only once the start overlay has been dismissed and no pause
 * is up. HandleInput turns gamepad input into player movement, vibration, the movement sound and
 * level flow such as new lives, extra time and the next level. DrawHud chooses at most one overlay
 * to draw over the level. The level field is created in LoadContent and read by every other
 * method, so LoadContent must run first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.IO;

namespace Alphabet_Sub_360
{
    class TheGame : GameScreen
    {
        ContentManager content;

        /// <summary>
        /// Loaded only in trial mode, so it stays null otherwise; DrawHud draws it only while
        /// Guide.IsTrialMode is true.
        /// </summary>
        Texture2D addNiggles;

        /// <summary>
        /// Overlay textures are loaded once in LoadContent. DrawHud picks at most one of them per
        /// frame and centres it in the title-safe area.
        /// </summary>
        Texture2D winOverlay;
        Texture2D loseOverlay;
        Texture2D diedOverlay;
        Texture2D startOverlayLL;
        Texture2D startOverlayLS;
        Texture2D startOverlayNL;
        Texture2D startOverlayNS;
        Texture2D pauseOverlay;
        Texture2D wonThemOverlay;
        Texture2D boughtOverlay;

        /// <summary>
        /// pauseOverlayActive stops both level updates and player movement until the next Continue
        /// press clears it. niggleModeOverlay is set together with it by Y in trial mode, and
        /// DrawHud then shows boughtOverlay in place of pauseOverlay.
        /// </summary>
        bool pauseOverlayActive = false;
        bool niggleModeOverlay = false;

        /// <summary>
        /// Stays false until the player first produces nonzero movement. Until then Update does not
        /// advance the level and the HUD shows the category's start overlay. Nothing sets it back,
        /// so later levels loaded on this screen have no start overlay.
        /// </summary>
        bool startOverlayGone = false;

        private Level level;
        /// <summary>
        /// Nothing here clears checkOnce, so Update copies the mode flags onto the level on every
        /// frame.
        /// </summary>
        private bool checkOnce = true;
        private Cue cueMusic;
        private Cue subMove;

        /// <summary>
        /// States of Continue and Exit from the previous frame, so that level-flow actions fire
        /// only on the frame a button goes down.
        /// </summary>
        bool wasContinuePressed;
        bool wasExitPressed;

        bool wasTrial = false;
        bool wasTrialOnce = false;

        //Level Indexes per category

        private int numberOfLevels_LL = 10;
        /// <summary>
        /// DrawHud pairs the suffixes with the ScreenManager flags this way: LL is ABC with LONG,
        /// LS is ABC with SHORT, NL is NUM with LONG and NS is NUM with SHORT. Each count is the
        /// modulus for levelIndex, so level files run from 0 to count minus 1.
        /// </summary>
        private int numberOfLevels_LS = 26;
        private int numberOfLevels_NL = 10;
        private int numberOfLevels_NS = 20;

        /// <summary>
        /// Starts at -1 so that the first LoadNextLevel gives file 0, for example (-1 + 1) % 26 =
        /// 0.
        /// </summary>
        int levelIndex = -1;

        private static readonly TimeSpan WarningTime = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Makes sure the subMove cue is fetched only once for this screen instance.
        /// </summary>
        private bool checkSoundOnce = true;

        

        public TheGame()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        

        public void Initialize()
        {

        }

        public override void LoadContent()
        {
            // The manager is created only if it is missing, so a repeated LoadContent reuses the
            // same one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            if (Guide.IsTrialMode)
            {
                // Trial mode cuts the categories to 1, 3, 1 and 2 levels, so levelIndex wraps
                // inside those first files.
                numberOfLevels_LL = 1;
                numberOfLevels_LS = 3;
                numberOfLevels_NL = 1;
                numberOfLevels_NS = 2;

                addNiggles = content.Load<Texture2D>(@"Images\Exit\addNiggles");

                wasTrial = true;
            }
            //preload overlays
            winOverlay = content.Load<Texture2D>(@"Images\Overlays\winOverlay");
            wonThemOverlay = content.Load<Texture2D>(@"Images\Overlays\wonOverlay");
            loseOverlay = content.Load<Texture2D>(@"Images\Overlays\loseOverlay");
            diedOverlay = content.Load<Texture2D>(@"Images\Overlays\loseOverlay");
            startOverlayLL = content.Load<Texture2D>(@"Images\Overlays\collectLetters");
            startOverlayLS = content.Load<Texture2D>(@"Images\Overlays\collectShortLetters");
            startOverlayNL = content.Load<Texture2D>(@"Images\Overlays\collectNumbers");
            startOverlayNS = content.Load<Texture2D>(@"Images\Overlays\collectShortNumbers");
            pauseOverlay = content.Load<Texture2D>(@"Images\Overlays\pauseOverlay");
            boughtOverlay = content.Load<Texture2D>(@"Images\Overlays\boughtIt");

            // Resets the game clock so that the time spent loading is not treated as one long
            // frame that the game then tries to catch up on.
            ScreenManager.Game.ResetElapsedTime();

            // Cues are fetched only if the screen is active at load. Calling Play and then Pause
            // leaves each cue prepared but paused, so HoldtheSounds and the movement-sound check
            // can Resume it later instead of starting it.
            if (IsActive)
            {
                if (ScreenManager.ABC_GAME)
                {
                    cueMusic = AudioManager.GetCue("Gameplay_Music_Letters");
                    cueMusic.Play();
                    cueMusic.Pause();
                }
                else
                {
                    cueMusic = AudioManager.GetCue("Gameplay_Music_Numbers");
                    cueMusic.Play();
                    cueMusic.Pause();
                }

                if (checkSoundOnce)
                {
                    subMove = AudioManager.GetCue("subMove");
                    subMove.Play();
                    subMove.Pause();

                    checkSoundOnce = false;
                }
            }
            // Builds the first level. Update, HandleInput and Draw all read level, so this must
            // have run before any of them.
            LoadNextLevel();
        }

        public override void UnloadContent()
        {
            winOverlay.Dispose();
            wonThemOverlay.Dispose();
            loseOverlay.Dispose();
            diedOverlay.Dispose();
            startOverlayLL.Dispose();
            startOverlayLS.Dispose();
            startOverlayNL.Dispose();
            startOverlayNS.Dispose();
            pauseOverlay.Dispose();
            boughtOverlay.Dispose();

            // The level, both cues and the rest of the screen's content, the trial banner too.
            level.Dispose();
            // Immediate stops each cue at once instead of letting its release play out before
            // disposal.
            cueMusic.Stop(AudioStopOptions.Immediate);
            cueMusic.Dispose();
            subMove.Stop(AudioStopOptions.Immediate);
            subMove.Dispose();
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if(wasTrial && !wasTrialOnce)
            {
                //Set all values back to original amounts (10, 26, 10, 20 LEVELS);
                numberOfLevels_LL = 10;
                numberOfLevels_LS = 26;
                numberOfLevels_NL = 10;
                numberOfLevels_NS = 20;

                wasTrialOnce = true;
            }

            // For each pair of ScreenManager flags, the level's matching pair gets opposite
            // values. If neither flag of a pair is set, the level keeps whatever it already had.
            if (checkOnce)
            {
                if (ScreenManager.ABC_GAME)
                {
                    level.Abc_Game = true;
                    level.Num_Game = false;
                }

                if (ScreenManager.NUM_GAME)
                {
                    level.Abc_Game = false;
                    level.Num_Game = true;
                }

                if (ScreenManager.LONG_GAME)
                {
                    level.Long_Game = true;
                    level.Short_Game = false;
                }

                if (ScreenManager.SHORT_GAME)
                {
                    level.Long_Game = false;
                    level.Short_Game = true;
                }

                if (ScreenManager.SoundMuted)
                    level.SoundMuted = true;

                if (!ScreenManager.SoundMuted)
                    level.SoundMuted = false;
            }

            // The level advances only while the screen is active, the start overlay has been
            // dismissed by movement and no pause overlay is showing.
            if (IsActive && startOverlayGone && !pauseOverlayActive)
            {
                level.Update(gameTime);
                
            }
            //Next Load game counts as being in PausedOverlayScreen, in which I Hold music/Sound
            if (!IsActive || 
                level.TimeRemaining == TimeSpan.Zero ||
                !level.Player.IsAlive)
            {
                // Vibration is cleared while the screen is inactive or the level is over, because
                // HandleInput sets the motors only during active play.
                GamePad.SetVibration(ControllingPlayer.Value, 0, 0);

                //Music Resume and Stop Stuff
                HoldtheSounds();
            }
            //Sound Resume and Stop Stuff*****************************************
            if (IsActive &&
               (level.TimeRemaining != TimeSpan.Zero &&
                level.Player.IsAlive))
            {
                // The two conditions are exact complements, so HoldtheSounds runs once on every
                // Update whatever the state. The split only decides whether vibration is cleared
                // first.
                HoldtheSounds();
            }
        }
        /// <summary>
        /// This Method Holds the Music and Sound
        /// </summary>
        public void HoldtheSounds()
        {
            // When the screen is inactive both cues are paused. When it is active only the music
            // is resumed; subMove is left to the movement-sound check in HandleInput.
            if (!IsActive)
            {
                if (cueMusic.IsPlaying)
                    cueMusic.Pause();

                if (subMove.IsPlaying)
                    subMove.Pause();
            }
            else
            {
                if (cueMusic.IsPaused)
                    cueMusic.Resume();
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            //Similar to the XboxController Check but uses comparisons to the FirstPlayersGamepad rather than the controller so am using an Index Value 
            //to accomplish the disconnect
            int playerIndex;
            GamePadState gamePadState;
            // ControllingPlayer must have a value here. Reading Value on an empty Nullable throws,
            // and the index selects this player's entry in the input state arrays.
            playerIndex = (int)ControllingPlayer.Value;
            gamePadState = input.CurrentGamePadStates[playerIndex];
            // This is true while the controlling pad, once connected, is unplugged. It opens the
            // pause overlay so play stops when the pad is lost.
            bool isDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            bool continuePressed = input.ContinuePressed(ControllingPlayer);
            bool exitPressed = input.ExitPressed(ControllingPlayer);
          
            if (input.IsPauseGame(ControllingPlayer) || isDisconnected)
            {
                pauseOverlayActive = true;
            }

            // In trial mode Y brings up the bought overlay on top of a pause. The Marketplace
            // opens only for a profile signed in to Live with the purchase privilege; the
            // SignedInGamers entry is null when that slot has no profile.
            if (Guide.IsTrialMode && input.WasYPressed(ControllingPlayer))
            {
                pauseOverlayActive = true;
                niggleModeOverlay = true;
                if (Gamer.SignedInGamers[ControllingPlayer.Value] != null && Gamer.SignedInGamers[ControllingPlayer.Value].IsSignedInToLive
                    && Gamer.SignedInGamers[ControllingPlayer.Value].Privileges.AllowPurchaseContent)
                {
                    Guide.ShowMarketplace(ControllingPlayer.Value);
                }

            }
            
            if (input.ContinuePressed(ControllingPlayer))
            {

                // Continue on the final level of the current category returns to the main menu,
                // once that level is won and its clock has drained. This is skipped while a pause
                // overlay is up, because that press only closes the overlay.
                if (ScreenManager.NUM_GAME && !pauseOverlayActive)
                {
                    if ((levelIndex == numberOfLevels_NL - 1 && ScreenManager.LONG_GAME || levelIndex == numberOfLevels_NS - 1 && ScreenManager.SHORT_GAME)
                        && level.ReachedExit && level.TimeRemaining == TimeSpan.Zero)
                    {
                        ExitThisScreen();
                    }
                }
                else if (ScreenManager.ABC_GAME && !pauseOverlayActive)
                {
                    if ((levelIndex == numberOfLevels_LL - 1 && ScreenManager.LONG_GAME || levelIndex == numberOfLevels_LS - 1 && ScreenManager.SHORT_GAME)
                        && level.ReachedExit && level.TimeRemaining == TimeSpan.Zero)
                    {
                        ExitThisScreen();
                    }
                }

                // The pause flag is cleared after the category check above, so the press that
                // closes an overlay cannot also leave the screen.
                if (pauseOverlayActive)
                {
                    pauseOverlayActive = false;
                }
                if(niggleModeOverlay && wasTrialOnce)
                {

                    niggleModeOverlay = false;
                }
                if(wasTrialOnce && niggleModeOverlay)
                {
                    wasTrialOnce = false;
                }
            }
            // B goes back to the main menu while either overlay is showing.
            if (input.WasBPressed(ControllingPlayer) && pauseOverlayActive || (input.WasBPressed(ControllingPlayer) && niggleModeOverlay))
            {
                ExitThisScreen();
            }
            // Continue on its press edge does one of three things. A dead player gets a new life.
            // If time has run out and the exit was reached, the next level loads. If time has run
            // out without reaching the exit, the clock is refilled.
            if (continuePressed && !wasContinuePressed)
            {

                if (!level.Player.IsAlive)
                {
                    level.StartNewLife();
                }
                else if (level.TimeRemaining == TimeSpan.Zero)
                {
                    if (level.ReachedExit)
                        LoadNextLevel();
                    else { 
                        // Five minutes is added for another try at the same level; DrawHud shows
                        // pauseOverlay in that timed-out state.
                        level.TimeRemaining = new TimeSpan(0, 5, 0);
                    }
                }
            }
            else if (exitPressed && !wasExitPressed)
            {
                // Exit on its press edge leaves only when the player is dead or time is out.
                // During play it does nothing.
                if (!level.Player.IsAlive)
                    ExitThisScreen();
                else if (level.TimeRemaining == TimeSpan.Zero)
                    ExitThisScreen();
            }

            // Once the player is dead, has reached the exit or has run out of time, velocity is
            // zeroed and no stick or D-pad input is read.
            if (!level.Player.IsAlive ||
                level.ReachedExit ||
                level.TimeRemaining == TimeSpan.Zero)
            {
                level.Player.Velocity = new Vector2(0, 0);

                HoldtheSounds();

            }
            else if (!pauseOverlayActive)
            {

                // The right stick takes priority; the left stick is read only when the right one
                // is centred. Y is subtracted because stick up is positive while screen Y grows
                // downward.
                if (gamePadState.ThumbSticks.Right.X != 0 || gamePadState.ThumbSticks.Right.Y != 0)
                {
                    level.Player.movement.X += gamePadState.ThumbSticks.Right.X;
                    level.Player.movement.Y -= gamePadState.ThumbSticks.Right.Y;
                }
                else if (gamePadState.ThumbSticks.Left.X != 0 || gamePadState.ThumbSticks.Left.Y != 0)
                {
                    level.Player.movement.X += gamePadState.ThumbSticks.Left.X;
                    level.Player.movement.Y -= gamePadState.ThumbSticks.Left.Y;
                }

                //Dead Zone Check
                if (Math.Abs(level.Player.movement.X) < 0.15) level.Player.movement.X = 0;
                if (Math.Abs(level.Player.movement.Y) < 0.15) level.Player.movement.Y = 0;

                if (gamePadState.IsButtonDown(Buttons.DPadLeft))
                    level.Player.movement.X -= 1;
                else if (gamePadState.IsButtonDown(Buttons.DPadRight))
                    level.Player.movement.X += 1;

                if (gamePadState.IsButtonDown(Buttons.DPadUp))
                    level.Player.movement.Y -= 1;
                else if (gamePadState.IsButtonDown(Buttons.DPadDown))
                    level.Player.movement.Y += 1;

                // Caps diagonal speed. For example, (1, 1) has length 1.414 and becomes (0.707,
                // 0.707). Stick input shorter than 1 keeps its analogue strength.
                if (level.Player.movement.Length() > 1)
                    level.Player.movement.Normalize();
                
                // The first nonzero movement dismisses the start overlay and lets Update begin
                // advancing the level.
                if (level.Player.movement.Length() > 0)
                    startOverlayGone = true;

                // Each SetVibration call sets both motors. When both flags are set, the second
                // call wins and only the right motor runs, at 0.3.
                if (level.leftMotor)
                    GamePad.SetVibration(ControllingPlayer.Value, 0.15f, 0);
                if (level.rightMotor)
                    GamePad.SetVibration(ControllingPlayer.Value, 0, 0.3f);
                else if (!level.rightMotor && !level.leftMotor)
                    GamePad.SetVibration(ControllingPlayer.Value, 0, 0);


                // The movement sound plays when vertical movement is above 0.5 or horizontal
                // movement is above 0.25. For example, (0.3, 0) resumes it and (0, 0.4) pauses it.
                if (!level.SoundMuted)
                {
                    //Move Sound Check
                    if (Math.Abs(level.Player.movement.Y) > 0.5 || Math.Abs(level.Player.movement.X) > 0.25)
                    {
                        //If it's Paused, Resume
                        if (subMove.IsPaused)
                            subMove.Resume();

                    }
                    else
                    {
                        if (subMove.IsPlaying)
                            subMove.Pause();
                    }
                }
            }

            // The previous-press flags are stored on every frame, so the edge check always
            // compares against the frame before.
            wasContinuePressed = continuePressed;
            wasExitPressed = exitPressed;
        }


        /// <summary>
        /// Moves the index on within the current category's count, disposes the old level and
        /// builds the new one from the numbered text file. For example, ABC short at index 25 of 26
        /// wraps to 0 and opens LevelData/ABC_Levels/Short/0.txt. Only long levels set
        /// LetterCountMode, to 26 for letters or 20 for numbers.
        /// </summary>
        private void LoadNextLevel()
        {
            // Find the path of the next level.
            if (ScreenManager.ABC_GAME)
            {
                if (ScreenManager.SHORT_GAME)
                    levelIndex = (levelIndex + 1) % numberOfLevels_LS;
                else
                    levelIndex = (levelIndex + 1) % numberOfLevels_LL;
            }
            else if (ScreenManager.NUM_GAME)
            {
                if (ScreenManager.SHORT_GAME)
                    levelIndex = (levelIndex + 1) % numberOfLevels_NS;
                else
                    levelIndex = (levelIndex + 1) % numberOfLevels_NL;
            }

            // Unloads the content for the current level before loading the next one.
            if (level != null)
                level.Dispose();

            // Load the level.
            if (ScreenManager.ABC_GAME)
            {
                if (!ScreenManager.SHORT_GAME)
                {
                    string levelPath = string.Format("LevelData/ABC_Levels/Long/{0}.txt", levelIndex);
                    // The stream is closed as soon as the Level constructor returns, so the level
                    // must read everything it needs during construction.
                    using (Stream fileStream = TitleContainer.OpenStream(levelPath))
                        level = new Level(ScreenManager.Game.Services, fileStream, levelIndex);
                    level.LetterCountMode = 26;
                }
                else
                {
                    string levelPath = string.Format("LevelData/ABC_Levels/Short/{0}.txt", levelIndex);
                    using (Stream fileStream = TitleContainer.OpenStream(levelPath))
                        level = new Level(ScreenManager.Game.Services, fileStream, levelIndex);
                }
            }
            else if (ScreenManager.NUM_GAME)
            {
                if (!ScreenManager.SHORT_GAME)
                {
                    string levelPath = string.Format("LevelData/Num_Levels/Long/{0}.txt", levelIndex);
                    using (Stream fileStream = TitleContainer.OpenStream(levelPath))
                        level = new Level(ScreenManager.Game.Services, fileStream, levelIndex);
                    level.LetterCountMode = 20;
                }
                else
                {
                    string levelPath = string.Format("LevelData/Num_Levels/Short/{0}.txt", levelIndex);
                    using (Stream fileStream = TitleContainer.OpenStream(levelPath))
                        level = new Level(ScreenManager.Game.Services, fileStream, levelIndex);
                }
            }

        }

        /// <summary>
        /// Moves the index back one so that LoadNextLevel reopens the same file. At index 0 it goes
        /// to -1 and then back to 0.
        /// </summary>
        private void ReloadCurrentLevel()
        {
            --levelIndex;
            LoadNextLevel();
        }

        /// <summary>
        /// Plays the confirm sound and asks LoadingScreen to replace the screens with a background
        /// and the main menu, then sets the level's LetterCount to 0.
        /// </summary>
        protected virtual void ExitThisScreen()
        {
            AudioManager.PlayCue("Menu_SFX_Confirm");
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            level.LetterCount = 0;
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Draw the level first so they are under the HUD when they get drawn
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            level.Draw(gameTime, spriteBatch);
            DrawHud();
        }

        /// <summary>
        /// At most one overlay is drawn, and later checks override earlier ones: the start overlay
        /// first, then pause or bought (bought wins), then the timed-out win, final-win or pause
        /// overlay, and the died overlay last.
        /// </summary>
        private void DrawHud()
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;


            spriteBatch.Begin();

            Rectangle titleSafeArea = ScreenManager.GraphicsDevice.Viewport.TitleSafeArea;

            // The overlay is drawn at the centre minus half its size. For example, a safe area at
            // (64, 36) of size 1152 by 648 has its centre at (640, 360), so a 400 by 200 overlay
            // is drawn at (440, 260).
            Vector2 center = new Vector2(titleSafeArea.X + titleSafeArea.Width / 2.0f,
                                          titleSafeArea.Y + titleSafeArea.Height / 2.0f);

            Texture2D overlayMessage = null;
            Vector2 overlaySize;

            if (level.Player.IsAlive && !startOverlayGone)
            {
                if (!startOverlayGone)
                {
                    // Any flag combination not matched above falls through to the NL overlay.
                    if (ScreenManager.ABC_GAME && ScreenManager.LONG_GAME)
                        overlayMessage = startOverlayLL;
                    else if (ScreenManager.ABC_GAME && ScreenManager.SHORT_GAME)
                        overlayMessage = startOverlayLS;
                    else if (ScreenManager.NUM_GAME && ScreenManager.SHORT_GAME)
                        overlayMessage = startOverlayNS;
                    else
                        overlayMessage = startOverlayNL;
                } 
            }

            if (level.Player.IsAlive && startOverlayGone)
            {
                if (pauseOverlayActive)
                {
                    overlayMessage = pauseOverlay;
                }
                if (niggleModeOverlay)
                {
                    overlayMessage = boughtOverlay;
                }

            }
            
            // When time runs out, reaching the exit shows winOverlay, or wonThemOverlay on the
            // category's last index. Not reaching it shows pauseOverlay, which matches Continue
            // adding five minutes.
            if (level.TimeRemaining == TimeSpan.Zero)
            {
                if (level.ReachedExit)
                {
                    if (ScreenManager.ABC_GAME)
                    {
                        // subMove is paused on every frame a win overlay is drawn.
                        subMove.Pause(); //Pause Sound for when one of the good tunes is playing
                        if (levelIndex == numberOfLevels_LL - 1 && ScreenManager.LONG_GAME)
                        {
                            overlayMessage = wonThemOverlay;
                        }
                        else if (levelIndex == numberOfLevels_LS - 1 &&  ScreenManager.SHORT_GAME)
                        {
                            overlayMessage = wonThemOverlay;
                        }
                        else
                        {
                            overlayMessage = winOverlay;
                        }
                    }
                    else if (ScreenManager.NUM_GAME)
                    {
                        subMove.Pause(); //Pause Sound for when one of the good tunes is playing
                        if (levelIndex == numberOfLevels_NL - 1 && ScreenManager.LONG_GAME)
                        {
                            overlayMessage = wonThemOverlay;
                        }
                        else if (levelIndex == numberOfLevels_NS - 1 && ScreenManager.SHORT_GAME)
                        {
                            overlayMessage = wonThemOverlay;
                        }
                        else if (levelIndex < numberOfLevels_NL || levelIndex < numberOfLevels_NS)
                        {
                            overlayMessage = winOverlay;
                        }

                    }
                }
                else overlayMessage = pauseOverlay;
            }
            else
            {
                // The died overlay is chosen only while time remains; a timed-out state keeps the
                // overlay chosen above.
                if (!level.Player.IsAlive)
                {
                    overlayMessage = diedOverlay;
                }
            }
            
            if (overlayMessage != null)
            {
                overlaySize = new Vector2(overlayMessage.Width, overlayMessage.Height);
                    spriteBatch.Draw(overlayMessage, center - overlaySize / 2, Color.White);
            }

            if (Guide.IsTrialMode)
            {
                // Drawn at a fixed pixel position with its origin at the texture's centre, so it
                // sits centred on x 640 whatever the title-safe area is.
                spriteBatch.Draw(addNiggles, new Vector2(640, 100), null, Color.White, 0f,
                    new Vector2(addNiggles.Width / 2, addNiggles.Height / 2), 1.0f,
                    SpriteEffects.None, 0);
            }
            
            spriteBatch.End();
        }
    }
}
