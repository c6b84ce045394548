using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Alphabet_Sub_360
{
    /// <summary>
    /// Plays the game's XACT cues. Initialize loads the banks and adds the manager to the game's
    /// components, so the audio engine is updated every frame.
    /// </summary>
    class AudioManager : GameComponent
    {
        #region Fields

        static AudioManager audioManager = null;

        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;

        #endregion

        #region Initialization

        private AudioManager(Game game, string settingsFile, string waveBankFile,
                             string soundBankFile)
            : base(game)
        {
            audioEngine = new AudioEngine(settingsFile);
            waveBank = new WaveBank(audioEngine, waveBankFile);
            soundBank = new SoundBank(audioEngine, soundBankFile);
        }

        public static void Initialize(Game game, string settingsFile, string waveBankFile,
                                      string soundBankFile)
        {
            audioManager = new AudioManager(game, settingsFile, waveBankFile, soundBankFile);
            game.Components.Add(audioManager);
        }

        #endregion

        #region Cues

        /// <summary>
        /// A new cue, not yet playing.
        /// </summary>
        public static Cue GetCue(string cueName)
        {
            return audioManager.soundBank.GetCue(cueName);
        }

        /// <summary>
        /// Plays a cue to its end.
        /// </summary>
        public static void PlayCue(string cueName)
        {
            audioManager.soundBank.PlayCue(cueName);
        }

        #endregion

        #region Update

        public override void Update(GameTime gameTime)
        {
            audioEngine.Update();

            base.Update(gameTime);
        }

        #endregion
    }
}
