// Stand-in for the Unity engine: components kept as plain state (audio source, rect transform), or with
// nothing to draw (animator, particle system).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Animator : Behaviour
    {
        public void StopPlayback() { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
    }
}
