// Stand-in for the Unity engine: components kept as plain state (audio source, animator, particle system, rect transform).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Animator : Behaviour
    {
        public bool playing = true;

        public void StopPlayback() { playing = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }
}
