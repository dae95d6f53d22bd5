// Stand-in for the engine's audio: clips and sources. No sound is played; a source records what it plays
// (clip and isPlaying for Play, lastOneShot and oneShotCount for PlayOneShot).
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public AudioClip lastOneShot;
        public int oneShotCount;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            lastOneShot = clip;
            oneShotCount++;
        }
    }
}
