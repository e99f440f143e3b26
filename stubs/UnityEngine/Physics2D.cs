// Stand-in for the Unity engine: 2D and 3D box colliders and Physics2D.OverlapPoint.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        /// <summary>The box's offset from the object (Unity 4's name for it).</summary>
        public Vector2 center;

        Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(center, scale);
                Vector3 s = Vector3.Scale(size, scale);
                return new Bounds(new Vector3(c.x, c.y, 0f), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0f));
            }
        }

        internal bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, 0f)); }
    }

    public class BoxCollider : Behaviour
    {
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider on an active object that holds the point; of several, the one nearest the camera (lowest z).</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            BoxCollider2D best = null;
            foreach (BoxCollider2D c in Object.FindObjectsOfType<BoxCollider2D>())
                if (c.enabled && c.OverlapPoint(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
            return best;
        }
    }
}
