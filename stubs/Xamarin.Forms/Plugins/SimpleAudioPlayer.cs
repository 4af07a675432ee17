// Stand-in for Plugin.SimpleAudioPlayer (not served here): no audio device; the player keeps the sound file
// it loaded and records the last one played.
namespace Plugin.SimpleAudioPlayer
{
    /// <summary>
    /// The plugin's interface also has Stop, Pause and Volume.
    /// </summary>
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);
        void Play();
    }

    public class SimpleAudioPlayerImplementation : ISimpleAudioPlayer
    {
        string loaded;

        /// <summary>The sound file played last, or null.</summary>
        public string LastPlayed { get; private set; }

        public bool Load(string fileName)
        {
            loaded = string.IsNullOrEmpty(fileName) ? null : fileName;
            return loaded != null;
        }

        public void Play()
        {
            if (loaded != null)
                LastPlayed = loaded;
        }
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SimpleAudioPlayerImplementation();
    }
}
