/*
 * Holds the player's sound setting in a single instance made on first use, and raises
 * SoundChangedListeners whenever it is set; SoundController reads SoundEnabled before each clip
 * plays.
 */
namespace torreNo
{
    /// <summary>
    /// The player's settings; a change of SoundEnabled is told to SoundChangedListeners.
    /// </summary>
    public class Settings
    {
        public delegate void SoundChanged(bool enabled);

        public static event SoundChanged SoundChangedListeners;

        private static Settings instance;
        /// <summary>
        /// Sound starts on, so a fresh instance lets clips play until it is set to false.
        /// </summary>
        private bool soundEnabled = true;

        public static Settings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Settings();
                }
                return instance;
            }
        }

        public bool SoundEnabled
        {
            get { return soundEnabled; }
            set
            {
                // Raised on every set, even when the value is unchanged.
                soundEnabled = value;
                if (SoundChangedListeners != null)
                {
                    SoundChangedListeners(soundEnabled);
                }
            }
        }
    }
}
