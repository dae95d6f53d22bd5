// Stand-in for the engine's audio: clips and sources. No sound is played.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() { }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }
}
