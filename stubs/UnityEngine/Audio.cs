// Stand-in for UnityEngine's AudioSource and AudioClip: state only, nothing is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        // Every clip given to PlayOneShot, in order, so that a run can tell which sounds were asked for.
        public List<AudioClip> oneShots = new List<AudioClip>();
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
    }
}
