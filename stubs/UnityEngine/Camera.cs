// Stand-in for the Unity engine: Camera, mapping screen points to world points 1:1.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect = 16f / 9f;
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera, else the first camera.</summary>
        public static Camera main
        {
            get
            {
                Camera[] all = FindObjectsOfType<Camera>();
                foreach (Camera c in all) if (c.enabled && c.CompareTag("MainCamera")) return c;
                return all.Length > 0 ? all[0] : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x, p.y, transform.position.z + p.z); }
    }
}
