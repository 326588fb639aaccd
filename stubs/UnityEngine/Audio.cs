// Stand-in for the Unity engine's AudioSource: plays silently for the clip's length. Not Unity:
// just enough to run the project.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        private float end = -1f;

        public bool isPlaying
        {
            get { return end >= 0f && (loop || Time.time < end); }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            end = Time.time + delay + (clip != null ? clip.length : 0f);
        }

        public void Pause()
        {
            end = -1f;
        }

        public void Stop()
        {
            end = -1f;
        }
    }
}
