// Stand-in for Unity's audio: AudioClip, AudioSource and AudioListener keep their values; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object { public AudioClip() { } }

    public class AudioBehaviour : Behaviour { }

    public sealed class AudioSource : AudioBehaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>Stand-in record: the clips played with PlayOneShot, in order.</summary>
        public readonly System.Collections.Generic.List<AudioClip> OneShots = new System.Collections.Generic.List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => OneShots.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => OneShots.Add(clip);
    }

    public sealed class AudioListener : AudioBehaviour
    {
        public static float volume { get; set; } = 1;
    }
}
