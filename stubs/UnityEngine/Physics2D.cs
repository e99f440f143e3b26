// Stand-in for the Unity engine: 2D and 3D box colliders and Physics2D.OverlapPoint.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        /// <summary>The Unity 4 name of offset.</summary>
        public Vector2 center { get { return offset; } set { offset = value; } }

        Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(offset, scale);
                Vector3 s = Vector3.Scale(size, scale);
                return new Bounds(new Vector3(c.x, c.y, 0f), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0f));
            }
        }

        public override bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, 0f)); }
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider on an active object that holds the point; of several, the one nearest the camera (lowest z).</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled && c.OverlapPoint(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;
            return best;
        }
    }
}
