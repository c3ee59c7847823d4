// Stand-in for Unity's AudioSource: starting a clip prints "sound: NAME" instead of playing it.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play()
        {
            Engine.Print("sound: " + clip.name);
        }

        public void Stop()
        {
        }
    }
}
