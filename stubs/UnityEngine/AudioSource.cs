// Stand-in for Unity's AudioSource: starting a clip prints "sound: NAME" instead of playing it.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        [NonSerialized] private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
            Engine.Print("sound: " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
